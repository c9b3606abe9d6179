// Stand-in for DOTween: the hidden object that plays the tweens. It is made by Init or with the first tween,
// survives scene loads, and each Update moves every live tween on by Time.deltaTime. A tween
// whose target was destroyed stops.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Core
{
    internal class TweenRunner : MonoBehaviour
    {
        private static TweenRunner instance;
        private static readonly List<Tween> live = new List<Tween>();

        internal static void Ensure()
        {
            if (instance == null)
            {
                // A runner gone means the world it played in is gone, and its tweens with it.
                live.Clear();
                var go = new GameObject("[DOTween]");
                go.hideFlags = HideFlags.HideAndDontSave;
                DontDestroyOnLoad(go);
                instance = go.AddComponent<TweenRunner>();
            }
        }

        internal static void Add(Tween tween)
        {
            Ensure();
            if (!live.Contains(tween))
            {
                live.Add(tween);
            }
        }

        internal static void Remove(Tween tween)
        {
            live.Remove(tween);
        }

        void Update()
        {
            float dt = Time.deltaTime;
            foreach (Tween tween in live.ToArray())
            {
                if (tween.killed || tween.parent != null)
                {
                    live.Remove(tween);
                    continue;
                }
                if (tween.TargetGone)
                {
                    tween.killed = true;
                    live.Remove(tween);
                    continue;
                }
                tween.elapsed += dt;
                try
                {
                    tween.Goto(tween.elapsed);
                }
                catch (Exception e)
                {
                    if (!DOTween.useSafeMode)
                    {
                        throw;
                    }
                    if (DOTween.logBehaviour != LogBehaviour.ErrorsOnly)
                    {
                        Debug.LogWarning("DOTween: a tween was killed because its target failed: " + e.Message);
                    }
                    tween.killed = true;
                    live.Remove(tween);
                    continue;
                }
                if (!tween.IsInfinite && tween.elapsed >= tween.FullDuration)
                {
                    live.Remove(tween);
                }
            }
        }
    }
}
