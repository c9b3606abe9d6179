// Stand-in for 2D Toolkit: an animation clip. Art is a blank placeholder, so a clip is a name,
// a length in seconds, whether it loops, and its frame rate (for SetFrame).
public class tk2dSpriteAnimationClip
{
    public string name;
    public float length;
    public bool loop;
    public float fps = 30;

    public tk2dSpriteAnimationClip()
    {
    }

    public tk2dSpriteAnimationClip(string name, float length, bool loop)
    {
        this.name = name;
        this.length = length;
        this.loop = loop;
    }
}
