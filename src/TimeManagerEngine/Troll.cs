/*
 * Shows a troll that stands facing left or right, chosen by additionalInfo_2, and switches to a
 * yawn clip every so often. It carries a pirate model whose renderers share one copied material.
 * PlayDeathAnim disables the collider and UI item and triggers the pirate's run. OnPirateStartMove
 * starts a fade in LateUpdate, which ends with DeInit once the alpha reaches 1.
 */
using System;
using UnityEngine;
using System.Collections;

namespace TimeManagerEngine
{
    public class Troll : BaseMapObject
    {
        public tk2dSpriteAnimator animator;
        public Transform PiratTransform;
        public Transform Shadow;
        /// <summary>
        /// Pulls the sprite 50 units toward the camera from the walkers' layer.
        /// </summary>
        private readonly Vector3 spriteOffset = new Vector3(0f, 0f, -50f);

        private int yawn_time;
        public Renderer[] Pirate;
        public Material sourceMat;
        [SerializeField] private MeshRenderer render;

        /// <summary>
        /// Alpha on a 0–255 scale, written into Color32 as a byte.
        /// </summary>
        private float PirateAlpha = 255f;
        private bool _pirateDisappear;
        public float DisaapearSpeed;
        public Animator PirateAnimator; 

        public override void Init(ObjectType objType)
        {
            base.Init(objType);

            this.transform.position = objectPathPoint.PointPosition + BaseMoveableObject.WorkersLayer +
                                      spriteOffset;
            // Values other than 0 and 1 set no clip, rotation or shadow position.
            if (this.additionalInfo_2 == 0)
            {
                animator.Play("Troll_stand_left");
                var rot = Quaternion.identity;
                rot.eulerAngles = new Vector3(16, 220, 15);
                PiratTransform.localRotation = rot;
                Shadow.localPosition = new Vector3(-14, -50, 700);
            }
            else if (this.additionalInfo_2 == 1)
            {
                animator.Play("Troll_stand_right");
                var rot = Quaternion.identity;
                rot.eulerAngles = new Vector3(16, 130, -15);
                PiratTransform.localRotation = rot;
                Shadow.localPosition = new Vector3(14, -50, 700);
            }

            GetComponent<MeshRenderer>().enabled = false;

            animator.AnimationCompleted += PlayNextClip;

            // One copy is shared by all pirate renderers, so a single colour change in LateUpdate
            // fades them together.
            Material tempMat = new Material(sourceMat);

            foreach (var rend in Pirate)
            {
                rend.material = tempMat;
            }
        }

        private void LateUpdate()
        { 
            if (_pirateDisappear)
            {
                // Clamped at 1, so the byte cast never wraps. For example, a speed of 510 fades
                // from 255 in about half a second.
                PirateAlpha = Math.Max(PirateAlpha - Time.deltaTime * DisaapearSpeed, 1);
                foreach (var rend in Pirate)
                {
                    rend.material.color = new Color32(255, 255, 255, (byte) PirateAlpha);
                }
                if (PirateAlpha <= 1)
                {
                    _pirateDisappear = false;
                    DeInit(true,0.1f);
                }
            }
        }
         
        /// <summary>
        /// yawn_time counts clip completions from 0 to 5 and wraps. The yawn plays when the count
        /// is 5, so it appears on every sixth completion.
        /// </summary>
        private void PlayNextClip(tk2dSpriteAnimator _animator, tk2dSpriteAnimationClip _clip)
        {
            if (this.additionalInfo_2 == 0)
            {
                string name = yawn_time == 5 ? "Troll_yawn_left" : "Troll_stand_left";
                animator.Play(name);
            }
            else if (this.additionalInfo_2 == 1)
            {
                string name = yawn_time == 5 ? "Troll_yawn_right" : "Troll_stand_right";
                animator.Play(name);
            }
            yawn_time = yawn_time == 5 ? 0 : yawn_time + 1;

            // A fresh material copy on every completion resets the pirate's colour.
            Material tempMat = new Material(sourceMat);

            foreach (var rend in Pirate)
            {
                rend.material = tempMat;
            }
        }

        public void PlayDeathAnim(Fireman fireman)
        {
            GetComponent<Collider>().enabled = false;
            uiItem.enabled = false;
            PirateAnimator.SetTrigger("Run");
        }

        public override bool DeInit(bool destroy, float destroyDelay)
        {
            // Unsubscribes before teardown so that completions no longer reach this object.
            animator.AnimationCompleted -= PlayNextClip;
            return base.DeInit(destroy, destroyDelay);
        }

        private IEnumerator DeathEffect(float delay)
        {
            yield return new WaitForSeconds(delay);
            wqLocalSingletonBehaviour<EffectManager>.I.CreateEffect(EffectType.kEffect_Butterflies, transform.position, null, true);
            render.enabled = false;
        }

        public void OnPirateStartMove()
        {
            _pirateDisappear = true;
            Shadow.gameObject.SetActive(false);
        }
    }
}
