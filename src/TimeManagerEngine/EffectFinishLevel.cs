/*
 * Starts all of its particle systems and waits until none is playing. It holds a further three
 * seconds and then calls Stop, which lets EffectManager remove it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
    public class EffectFinishLevel : EffectBase
    {
        public ParticleSystem[] particleSystems;


        public override void Play()
        {
            base.Play();

            foreach (ParticleSystem particleSys in particleSystems)
            {
                particleSys.Play();
            }

            StartCoroutine(EI_Playing());
        }

        private IEnumerator EI_Playing()
        {
            bool isFinish = false;
            while (!isFinish)
            {
                isFinish = true;

                foreach (ParticleSystem ps in particleSystems)
                    if (ps.isPlaying)
                    {
                        isFinish = false;
                        break;
                    }

                // With an empty array the loop exits after one frame, and only the three-second
                // wait remains.
                yield return 0;
            }

            yield return new WaitForSeconds(3);

            Stop();
        }
    }
}
