/*
 * Relays animation-event calls by name to the assigned Fireman, so clips drive its water, honk and
 * completion steps. BuildEfect only plays the fireman water sound.
 */
using UnityEngine;

namespace TimeManagerEngine {
    public class FiremanAnimationEvents : MonoBehaviour
    {
	    public Fireman target;
        public void WaterHitFinished () {
		    target.WaterHitFinished();
	    }
	    public void HonkOnEnemyDone() {
		
		    target.HonkOnEnemyDone();
	    }
	    public void HonkFinished() {
		
		    target.HonkFinished();
	    }

	    public void HonkStart() {
		
		    target.HonkStart();
	    }

	    public void BuildEfect() {

		    AudioManager.I.PlaySound(AudioClipId.sound_fireman_water);

	    }

		
    }
}
