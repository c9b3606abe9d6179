/*
 * Updates a boost button each frame from its BoostsManager entry. An unavailable boost greys the
 * button and stops updates. A running boost shows the active sprite and a bar for its remaining
 * work time. A boost that is cooling down shows a partial foreground fill and a moving line. When
 * the line is visible and the boost becomes ready, one ready effect and sound play, because the
 * line is hidden on that same frame. A click asks the manager to use the boost.
 */
using UnityEngine;
using TimeManagerEngine;

namespace TimeManagerEngine
{
    public class UIBoostItem : MonoBehaviour
    {
        public BoostsManager.BoostType boostType;
        public tk2dFilledSprite sprite_foreground;
        public tk2dBaseSprite sprite_background;
        public tk2dBaseSprite sprite_active;
        public tk2dUIProgressBar workTimeProgressBar;
        public tk2dBaseSprite sprite_coolDownLine;

        public float fill_minVal = 0.092f;
        public float fill_maxVal = 0.94f;
        public Vector3 coolDownLine_minPos = new Vector3(0.0f, -69.6f, -0.7f);
        public Vector3 coolDownLine_maxPos = new Vector3(0.0f, 19.0f, -0.7f);

        public BoostsManager.Boost boost
        {
            get
            {
                // Returns null until the manager's boost table exists, and Update skips those
                // frames.
                if (BoostsManager.I.boosts == null)
                    return null;
                return BoostsManager.I.boosts[boostType];
            }
        }

        private Vector3 effectSpawnLocalPos = new Vector3(0.0f, 30.0f, -5.0f);

        void Update()
        {
            if (boost == null)
                return;

            if (!boost.isAvailable)
            {
                workTimeProgressBar.gameObject.SetActive(false);
                sprite_active.gameObject.SetActive(false);
                sprite_coolDownLine.gameObject.SetActive(false);
                sprite_background.gameObject.SetActive(true);
                sprite_background.color = new Color(0.5f, 0.5f, 0.5f);
                sprite_foreground.gameObject.SetActive(false);
                // Disabling this component stops Update, so the button stays grey even if the
                // boost becomes available later.
                this.enabled = false;
                return;
            }

            if (sprite_coolDownLine.gameObject.activeSelf && boost.isReadyToUse)
                OnBoostCooldownComplete();

            sprite_active.gameObject.SetActive(boost.isWorking);
            workTimeProgressBar.gameObject.SetActive(boost.isWorking);
            sprite_background.gameObject.SetActive(!boost.isWorking);
            sprite_foreground.gameObject.SetActive(!boost.isWorking);
            sprite_coolDownLine.gameObject.SetActive(!boost.isReadyToUse && !boost.isWorking);
            
            if (!boost.isReadyToUse && !boost.isWorking)
            {
                // Cooldown progress runs from 0 to 1 as the remaining time falls. The fill maps it
                // into the range 0.092 to 0.94. Half done gives 0.5 * 0.848 + 0.092 = 0.516.
                float cooldown = 1.0f - (boost.RemainingCooldownTime / BoostsManager.BoostCooldownTime[boostType]);
                sprite_foreground.fillValue = cooldown * (fill_maxVal - fill_minVal) + fill_minVal;
                // The fill snaps to full when the cooldown is done, because the mapped maximum
                // stays below 1.
                if (Mathf.Approximately(cooldown, 1.0f))
                    sprite_foreground.fillValue = 1.0f;
                sprite_foreground.Build();

                // The line moves between its two positions at the same rate. At half the cooldown
                // its y is -69.6 + 0.5 * 88.6 = -25.3.
                sprite_coolDownLine.transform.localPosition = cooldown * (coolDownLine_maxPos - coolDownLine_minPos) + coolDownLine_minPos;
            }
            
            if (boost.isWorking)
            {
                // Remaining work time divided by the full work time, so the bar drains from 1
                // toward 0 while the boost runs.
                float factor = boost.remainingWorkTime / BoostsManager.BoostWorkTime[boostType];
                workTimeProgressBar.Value = factor;
            }
        }

        void OnBoostCooldownComplete()
        {
            EffectManager.I.CreateEffect(EffectType.kEffect_BoostAvailable, transform.position + effectSpawnLocalPos);
            AudioManager.I.PlaySound(AudioClipId.sound_bonus_ready);
        }

        public void OnClick()
        {
            BoostsManager.I.UseBoost(boostType);
        }
    }
}
