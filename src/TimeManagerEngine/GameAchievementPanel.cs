using System.Collections;
using TimeManagerEngine;
using UnityEngine;

namespace TimeManagerEngine
{
    /// <summary>
    /// Pops up an earned-achievement badge with a sound. It plays the show animation, waits 2 s and
    /// then waits while the achievement description panel is open. After that it plays the hide
    /// animation and pauses 0.5 s. IsAnimate stays true for the whole sequence, including the final
    /// pause.
    /// </summary>
    public class GameAchievementPanel : MonoBehaviour
    {
        public AchievementElement trophieIcon;
        public Animation anim;

        private bool isAnimate = false;
        public bool IsAnimate { get { return isAnimate; } }
        
        public void Show(AchievementType type)
        {
            wqGlobalSingletonBehaviour<AudioManager>.I.PlaySound(AudioClipId.sound_achievement_earn, 0);
            
            trophieIcon.Init(type);
            StartCoroutine(IE_Showing());
        }

        IEnumerator IE_Showing()
        {
            isAnimate = true;

            anim.Play("game_achievement_show");
            while (anim.isPlaying)
            {
                yield return 0;
            }

            yield return new WaitForSeconds(2.0f);

            while (AchievementDescription.I.panel.activeSelf)
            {
                yield return 0;
            }

            anim.Play("game_achievement_hide");
            while (anim.isPlaying)
            {
                yield return 0;
            }

            yield return new WaitForSeconds(0.5f);

            isAnimate = false;
        }
    }
}
