/*
 * Background cloud that drifts right at a speed set by its index and, once past x 2000, restarts
 * further left. Start keeps the placed position and only sets the speed; later Init calls also
 * pick a random start x and a height band.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class SkyCloud : MonoBehaviour {
		public tk2dSpriteCollectionData cloudAtlas;
		public tk2dBaseSprite cloudSprite;
        private float speed = 0;
	    public int index = 1;
        Vector3 pos = Vector3.zero;

	    void Start()
	    {
            pos = transform.position;
	        Init(false);
	    }

		public void Init(bool isChangePos = true)
		{
		    // Index 2, 3 and 4 give speeds of 50, 70 and 90; index 1 or any other value gives 30,
		    // scaled each frame by AppTimer's guiDTime.
		    speed = 30;

            if (index == 2)
		        speed = 50;
            else if (index == 3)
                speed = 70;
            else if (index == 4)
                speed = 90;


		    if (!isChangePos) { return; }
		    pos.x = Random.Range(-1700f, -3700f);
            
            // Indices below 3 use the lower height band of 220 to 420, and all others use 450 to
            // 650.
            if (index < 3)
		        pos.y = Random.Range(220f, 420f);
            else
                pos.y = Random.Range(450f, 650f);
		}

        void Update()
        {
            pos.x += speed * wqGlobalSingletonBehaviour<AppTimer>.Instance.guiDTime;
            transform.position = pos;
            if (pos.x >= 2000)
            {
                Init();
            }
        }
	}
}
