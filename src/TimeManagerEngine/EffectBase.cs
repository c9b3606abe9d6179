/*
 * Base for one-shot visual effects that EffectManager keeps alive while IsPlaying is true. Play
 * and Stop raise the start and finish events and flip that flag. Subclasses call Stop from their
 * own coroutines when they finish.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class EffectBase : MonoBehaviour
    {
        public delegate void EffectAction();
        public event EffectAction OnStartEffect;
        public event EffectAction OnFinishEffect;



        private bool isPlaying;
        /// <summary>
        /// Starts true, and EffectManager.CanFinishLevel reads it.
        /// </summary>
        private bool isCanFinishLevel = true;



        public bool IsPlaying
        {
            get { return isPlaying; }
        }

        public bool IsCanFinishLevel
        {
            get { return isCanFinishLevel; }
        }



        public virtual void Play()
        {
            if (OnStartEffect != null)
            {
                OnStartEffect();
            }
            isPlaying = true;
        }

        /// <summary>
        /// OnFinishEffect runs before the flag clears, so handlers still see IsPlaying true.
        /// </summary>
        public virtual void Stop()
        {
            if (OnFinishEffect != null)
            {
                OnFinishEffect();
            }
            isPlaying = false;
        }


    }
}
