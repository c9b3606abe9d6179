using UnityEngine;

namespace TimeManagerEngine
{
    // A building's work animation, made of clips that play together.
    public class WorkAnimation : MonoBehaviour
    {
        public Animation[] cycleParts;

        public void Play()
        {
            foreach (Animation part in cycleParts)
            {
                part.Play();
            }
        }

        public void StopImmediately()
        {
            foreach (Animation part in cycleParts)
            {
                part.Stop();
            }
        }
    }
}
