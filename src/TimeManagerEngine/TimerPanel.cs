/*
 * Runs the level clock and its three-star countdown. A coroutine adds 0.2-second steps of level
 * time, in classic mode only, and not while the freeze-time boost works or PauseTimer is set. It
 * plays a warning animation when a deadline is less than five seconds away, removes a star and
 * lowers the player's star count when a deadline passes, and drains a fill bar in stages between
 * the deadlines. The deadlines are endCodtitionAmount03, 02 and 01 in that order. The fill math
 * divides by their differences, so each must be later than the one before.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
    public class TimerPanel : wqLocalSingletonBehaviour<TimerPanel>
    {
        public tk2dTextMesh levelNumber;

        public tk2dFilledSprite TimeProgresFill;
        public GameObject timeProgressFiller;
        public ParticleSystem hideEffect;
        public GameObject[] stars;
        public Animation[] starsAnims;

        private float levelTime;
        private int currIndex;
        /// <summary>
        /// Fill value reached at each deadline: the bar starts full at 1, drops to 0.5 at the first
        /// deadline, 0.2 at the second and 0 at the third.
        /// </summary>
        private float[] progressValue = new float[]{0.5f, 0.2f, 0f};
        /// <summary>
        /// One flag per deadline, with index 0 for the first deadline, so each hide, animation and
        /// alert happens only once.
        /// </summary>
        private bool[] isNeedHiding = new bool[]{true, true, true};
        private bool[] isNeedAnimating = new bool[]{true, true, true};
        private bool[] isNeedAlert = new bool[]{true, true, true};

        private Vector3 hideEffectPos = Vector3.zero;
        public bool PauseTimer = false;

        /// <summary>
        /// Seconds before a deadline at which its warning animation and sound start.
        /// </summary>
        private float offLevelTimeToAnim = 5;
        private float alertDelaySeconds = 10;

        void Start()
        {
            // The star count starts at 3, and each passed deadline lowers it by one.
            Player.Instance.currStarsAmount = 3;

            if (Player.I.SelectedLevelsMode == LevelsModeEnum.mainLevels)
            {
                levelNumber.text = string.Format(LocalizationManager.GetLocalizedString("game_txt_level"), Player.Instance.CurrentLevel);
            }
            else
            {
                levelNumber.text = string.Format(LocalizationManager.GetLocalizedString("game_txt_level"), Player.Instance.CurrentLevelBonus + 100);
            }
            levelNumber.Commit();

            StartCoroutine(IE_UpdateTimer());
        }

        private IEnumerator IE_UpdateTimer()
        {
            // currIndex counts the deadlines passed. The loop ends once the third has passed,
            // which stops the clock.
            while (currIndex < 3)
            {               
                yield return new WaitForSeconds(0.2f);

                float curDTime;

                if (Player.Instance.SelectedGameMode == GameMode.classicMode)
                {
                    // Each tick adds a fixed 0.2 s scaled by gameTimeScale, not the time that was
                    // actually measured. With a time scale of 2, each tick adds 0.4 s of level
                    // time, and a scale of 0 freezes the clock.
                    curDTime = 0.2f * AppTimer.Instance.gameTimeScale;
                }
                else
                {
                    curDTime = 0;
                }
                    
                if (BoostsManager.I.boosts[BoostsManager.BoostType.FreezeTime].isWorking == true)
                    curDTime = 0;

                if (PauseTimer)
                    curDTime = 0;

                levelTime += curDTime;
                // The else-if chain plays at most one warning per tick, checked in deadline order.
                if (isNeedAnimating[0] == true && TaskManager.Instance.endCodtitionAmount03 - levelTime < offLevelTimeToAnim)
                {
                    starsAnims[0].Play();
                    isNeedAnimating[0] = false;
                    AudioManager.I.PlaySound(AudioClipId.sound_clocking);
                }
                else if (isNeedAnimating[1] == true && TaskManager.Instance.endCodtitionAmount02 - levelTime < offLevelTimeToAnim)
                {
                    starsAnims[1].Play();
                    isNeedAnimating[1] = false;
                    AudioManager.I.PlaySound(AudioClipId.sound_clocking);
                }
                else if (isNeedAnimating[2] == true && TaskManager.Instance.endCodtitionAmount01 - levelTime < offLevelTimeToAnim)
                {
                    starsAnims[2].Play();
                    isNeedAnimating[2] = false;
                    AudioManager.I.PlaySound(AudioClipId.sound_clocking);
                }


                if (isNeedAlert[0] == true && levelTime + alertDelaySeconds >= TaskManager.I.endCodtitionAmount03)
                {
                    isNeedAlert[0] = false;
                }
                if (isNeedAlert[1] == true && levelTime + alertDelaySeconds >= TaskManager.I.endCodtitionAmount02)
                {
                    isNeedAlert[1] = false;
                }
                if (isNeedAlert[2] == true && levelTime + alertDelaySeconds >= TaskManager.I.endCodtitionAmount01)
                {
                    isNeedAlert[2] = false;
                }

                // At most one star is removed per tick. If level time passes two deadlines at
                // once, the second is handled on the next tick.
                if (isNeedHiding[0] == true && levelTime >= TaskManager.Instance.endCodtitionAmount03)
                {
                    Player.Instance.currStarsAmount = 2;

                    isNeedHiding[0] = false;
                    StartCoroutine(IE_HideStar(0));
                    currIndex = 1;
                }
                else if (isNeedHiding[1] == true && levelTime >= TaskManager.Instance.endCodtitionAmount02)
                {
                    Player.Instance.currStarsAmount = 1;

                    isNeedHiding[1] = false;
                    StartCoroutine(IE_HideStar(1));
                    currIndex = 2;
                }

                else if (isNeedHiding[2] == true && levelTime >= TaskManager.Instance.endCodtitionAmount01)
                {
                    Player.Instance.currStarsAmount = 0;

                    isNeedHiding[2] = false;
                    StartCoroutine(IE_HideStar(2));
                    currIndex = 3;
                }

                // Fill example with deadlines 60, 90 and 120. At time 30 the fill is 1 - 0.5 *
                // 30/60 = 0.75. At time 75 (index 1) it is 0.5 - 0.3 * (75-60)/30 = 0.35.
                if (currIndex == 0)
                {
                    TimeProgresFill.fillValue = 1f - (1f - progressValue[0]) * (levelTime / TaskManager.Instance.endCodtitionAmount03);

                }
                else if (currIndex == 1)
                {
                    TimeProgresFill.fillValue = progressValue[0] - (progressValue[0] - progressValue[1]) * (levelTime - TaskManager.Instance.endCodtitionAmount03) / (TaskManager.Instance.endCodtitionAmount02 - TaskManager.Instance.endCodtitionAmount03);

                }
                else if (currIndex == 2)
                {
                    TimeProgresFill.fillValue = progressValue[1] - (progressValue[1] - progressValue[2]) * (levelTime - TaskManager.Instance.endCodtitionAmount02) / (TaskManager.Instance.endCodtitionAmount01 - TaskManager.Instance.endCodtitionAmount02);

                }
                else if (currIndex == 3)
                {
                    TimeProgresFill.fillValue = 0;
                }
                

                // ForceBuild rebuilds the filled sprite so the new value shows on this tick.
                TimeProgresFill.ForceBuild();
            }
        }

        /// <summary>
        /// Hides the star and plays the shared hide effect at the star's position, keeping the
        /// effect's z. It waits for the effect to end and another 0.2 s, then switches the effect
        /// off. After the last star it also hides the filler and the fill sprite. Every star uses
        /// the same effect object, so hides that overlap move one effect.
        /// </summary>
        IEnumerator IE_HideStar(Int32 index)
        {
            stars[index].SetActive(false);

            hideEffectPos = stars[index].transform.localPosition;
            hideEffectPos.z = hideEffect.transform.localPosition.z;
            hideEffect.transform.localPosition = hideEffectPos;

            hideEffect.gameObject.SetActive(true);
            hideEffect.Play();

            if (index == 2)
            {
                timeProgressFiller.SetActive(false);
            }
            
            while (hideEffect.isPlaying)
            {
                yield return null;
            }

            yield return new WaitForSeconds(0.2f);
            hideEffect.gameObject.SetActive(false);

            if (index == 2)
            {
                TimeProgresFill.gameObject.SetActive(false);
            }
        }
    }
}
