/*
 * Map decoration tied to a level number. It listens to the map manager's button-update event, and
 * whenever the player has reached that level and an animation is assigned, it restarts the
 * animation after a random delay of up to two seconds, so the decorations do not start in sync.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
    public class MapEnvironmentObject : MonoBehaviour {
        public int levelNum;
        public GameObject envObject;
        public Animation anim;

        void Start()
        {
            wqLocalSingletonBehaviour<MetaMapManager>.Instance.OnMapButtonUpdate += HandleOnMapButtonUpdate;
            HandleOnMapButtonUpdate(); 
            envObject.SetActive(true);
        }

        private void HandleOnMapButtonUpdate()
        {
            if (Player.Instance.MaxAvailableLevel >= levelNum && anim != null)
            {
                StartCoroutine(EI_AnimDelay());
            }

        }

        IEnumerator EI_AnimDelay()
        {
            anim.Stop();
            yield return new WaitForSeconds(UnityEngine.Random.Range(0.0f, 2.0f));
            anim.Play();
            
        }
    }
}
