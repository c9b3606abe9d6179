// Stand-in for 2D Toolkit: the sprite animator. It plays the clips its builder gives it for their
// length, one frame step of game time each Update; a clip that does not loop stops at its end
// and raises AnimationCompleted. An unknown clip does not play.
using System;
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteAnimator : MonoBehaviour
{
    public List<tk2dSpriteAnimationClip> clips = new List<tk2dSpriteAnimationClip>();
    public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;

    private tk2dSpriteAnimationClip currentClip;
    private float clipTime;
    private bool playing;

    public bool Playing
    {
        get { return playing; }
    }

    // Plays the default (first) clip.
    public void Play()
    {
        Play(DefaultClip());
    }

    public void Play(string name)
    {
        Play(GetClipByName(name));
    }

    // A clip already playing goes on; a stopped current clip resumes where it stands (from a
    // SetFrame, or from the start once it has ended); another clip starts from its start.
    private void Play(tk2dSpriteAnimationClip clip)
    {
        if (clip == null)
        {
            return;
        }
        if (clip == currentClip)
        {
            if (playing)
            {
                return;
            }
            if (clipTime >= clip.length)
            {
                clipTime = 0;
            }
        }
        else
        {
            currentClip = clip;
            clipTime = 0;
        }
        playing = true;
    }

    public void Stop()
    {
        playing = false;
    }

    // Moves the current clip (the default one if none) to this frame without playing it.
    public void SetFrame(int frame)
    {
        if (currentClip == null)
        {
            currentClip = DefaultClip();
            clipTime = 0;
        }
        if (currentClip == null)
        {
            return;
        }
        float t = currentClip.fps > 0 ? frame / currentClip.fps : 0;
        if (t < 0)
        {
            t = 0;
        }
        clipTime = t < currentClip.length ? t : currentClip.length;
    }

    public bool IsPlaying(string name)
    {
        return playing && currentClip != null && currentClip.name == name;
    }

    void Update()
    {
        if (!playing || currentClip == null)
        {
            return;
        }
        clipTime += Time.deltaTime;
        if (clipTime < currentClip.length)
        {
            return;
        }
        if (currentClip.loop)
        {
            clipTime = currentClip.length > 0 ? clipTime % currentClip.length : 0;
            return;
        }
        clipTime = currentClip.length;
        playing = false;
        if (AnimationCompleted != null)
        {
            AnimationCompleted(this, currentClip);
        }
    }

    private tk2dSpriteAnimationClip DefaultClip()
    {
        return clips != null && clips.Count > 0 ? clips[0] : null;
    }

    private tk2dSpriteAnimationClip GetClipByName(string name)
    {
        if (clips == null)
        {
            return null;
        }
        foreach (tk2dSpriteAnimationClip clip in clips)
        {
            if (clip != null && clip.name == name)
            {
                return clip;
            }
        }
        return null;
    }
}
