/*
 * Runs an endless production cycle that yields one item at a time. Update starts playAnim whenever
 * no product exists, no cycle is running and game time is moving. The coroutine adds up game time
 * until the production time is reached. OnProductionFinished then plays a sound and launches an
 * item-fly effect, and when that effect finishes, OnItemFlyFinish creates the product as a child
 * and registers it with ObjectsManager. An attached Humorist doubles progress once all workers are
 * present and doubles the product's reward. The destroyed flag set by DeInit stops any later
 * spawning.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Linq;

namespace TimeManagerEngine
{
	public class ProductionBuilding : BaseBuilding
	{
        #region Actions

        public event Action productCreated_event;

        #endregion
        
		#region Service
		
		public BaseObject product;
		public ResourceType product_type;
		
		public GameObject m_HumoristIcon;
        public GameObject m_ActiveHumoristIcon;
		protected bool isProductionAnimationPlaying;

        private Humorist m_CurrentHumorist;
        /// <summary>
        /// The setter keeps the active-humorist icon in step with whether a Humorist is assigned.
        /// </summary>
        public Humorist CurrentHumorist
        {
            get
            {
                return m_CurrentHumorist;
            }
            set
            {
                m_CurrentHumorist = value;
                if (m_ActiveHumoristIcon)
                {
                    m_ActiveHumoristIcon.SetActive(m_CurrentHumorist != null);
                }
            }
        }

        public float HumoristBoostScale
        {
            get
            {
                return CurrentHumorist == null ? 1.0f : 2.0f;
            }
        }

        private bool destroyed = false;

		#endregion


        #region Initializing	
        public override void Init(ObjectType objType)
		{	
			base.Init(objType);
			
			isProductionAnimationPlaying = false;
		}
		
        public override bool DeInit(bool destroy = false, float destroyDelay = 0)
        {
            destroyed = true;
            return base.DeInit(destroy, destroyDelay);
        }
        #endregion

        #region Main
		/// <summary>
		/// Runs every frame. The icon shows when any Humorist house or Humorist building site
		/// exists in the scene and the building's available action is not an upgrade.
		/// </summary>
		private void UpdateHumoristIcon()
		{
			if (m_HumoristIcon)
			{
				ActionType buildingAction = GameLogicManager.I.GetAvailableAction(this, true);
                m_HumoristIcon.SetActive(buildingAction != ActionType.Act_Obj_Upgrade && HumoristExists());
			}
		}
		
		protected override void Update()
		{
			base.Update();
			UpdateHumoristIcon();
			
			// isProductionAnimationPlaying stays true from the start of playAnim until
			// OnItemFlyFinish. A product that is still present also blocks the next cycle, so only
			// one item exists at a time.
			if (ShouldProduce())
			{
				StartCoroutine(playAnim());
			}
		}
		
		protected virtual bool ShouldProduce()
		{
			return product == null && !isProductionAnimationPlaying && AppTimer.Instance.gameTimeScale > 0f;
		}
		
		protected virtual IEnumerator playAnim()
		{
			isProductionAnimationPlaying = true;

            // A production time of 0 from the data falls back to 12 seconds.
            int time = GetProductionTime();
            if (time == 0)
            {
                time = 12;
            }
			
			if (workAnim != null) 
				workAnim.Play ();

			float passedTime = 0.0f;
			// Game time is scaled by the Humorist boost only once all workers have arrived. For
			// example, a 12-second job with a Humorist and full staff takes 6 seconds.
			while (passedTime < time)
			{
                if (!IsAllWorkersArrived)
                {
                   passedTime += AppTimer.I.gameDTime;
                }
                else
                {
                    passedTime += AppTimer.I.gameDTime * HumoristBoostScale;
                }

				// Waits one frame, then restarts the looping work animation if none of its cycle
				// parts is still playing.
				yield return true;
				
				if (workAnim != null) 
				{
					if (!workAnim.cycleParts.Any(a => a.isPlaying))
						workAnim.Play ();
				} 
			}
			
			OnProductionFinished();
		}

		/// <summary>
		///   <para>Returns production time in seconds.</para>
		/// </summary>
		protected virtual int GetProductionTime()
		{			
			return ObjectsDataManager.I.GetProductionTime(ObjectType);
		}
		
		/// <summary>
		/// Main function - called when production simulation has finished
		/// </summary>
        [ContextMenu("PRODUCE")]
		protected virtual void OnProductionFinished()
		{			
			if (workAnim != null)
				workAnim.StopImmediately();
			
			ObjectType objType = GetResType();
		
			// play sound
			AudioManager.I.PlaySound(GetAudioClipId(), 0);
			
			// determine whether to use relative or absolute spawnPoint
			Vector3 resSpawnPnt;
			// A non-zero spawnPoint is an offset from the building; a zero one means a random work
			// point's visual position is used.
			if (!Mathf.Approximately(spawnPoint.x, 0f) || !Mathf.Approximately(spawnPoint.y, 0f) || !Mathf.Approximately(spawnPoint.z, 0f))
			{
				resSpawnPnt = transform.position + spawnPoint;
			}
			else
			{
				// else use random point

				resSpawnPnt = workPoints.RandomElement().visualPoint.position;
			}
			
			// The fly effect is placed 20 units toward the camera; the product itself later uses
			// 9.5.
			resSpawnPnt.z -= 20f;
			
			// After DeInit no effect is created, and the production flag stays set, so no further
			// cycle starts.
			if (destroyed)
			{
				return;
			}
			
			EffectItemFly itemFly = 
				wqLocalSingletonBehaviour<EffectManager>.I.CreateEffect(EffectType.kEffect_ItemFly, resSpawnPnt, null, false).gameObject
					.GetComponent<EffectItemFly>();

			// The product appears only when the fly effect finishes, not at the moment production
			// ends.
			itemFly.OnFinishEffect += () => OnItemFlyFinish( objType );
			itemFly.Play(transform.position, resSpawnPnt, objType);
			
			if (productCreated_event != null)
			   productCreated_event();
		}
		
		protected virtual ObjectType GetResType()
		{
			// Converts the resource by name, so ObjectType must contain a member with the same
			// name, or Enum.Parse throws.
			return (ObjectType)Enum.Parse(typeof(ObjectType), product_type.ToString() );
		}
		
		/// <summary>
		/// Function called when the product of the building is created and can be used in the city.
		/// </summary>
		protected virtual void OnItemFlyFinish(ObjectType type)
		{
			if (destroyed)
			{
				return;
			}

			 GameObject resPrefab = ObjectsManager.I.GetPrefab(type);
			
			Vector3 resSpawnPnt;
			// determine whether to use relative or absolute spawnPoint
			if (!Mathf.Approximately(spawnPoint.x, 0f) || !Mathf.Approximately(spawnPoint.y, 0f) || !Mathf.Approximately(spawnPoint.z, 0f))
			{
				resSpawnPnt = transform.position + spawnPoint;
			}
			else
			{
				// else use random point
				
				resSpawnPnt = workPoints.RandomElement().visualPoint.position;
			}

			resSpawnPnt.z -= 9.5f;
			
			var resGameObj = Instantiate( resPrefab, resSpawnPnt, Quaternion.identity );
			resGameObj.transform.parent = this.transform;
			
			product = resGameObj.GetComponent<BaseObject>();
	        // The ID is taken from the new object's hash code, made non-negative.
	        product.ObjectID     = Mathf.Abs(resGameObj.GetHashCode());
			product.ObjectPathPoint = ObjectPathPoint;
			product.Init(type);
			
			if (m_CurrentHumorist != null)
				product.RewardMultiplier = 2;

            (product as Obstacle).creator = ObjectType;
			
			ObjectsManager.I.objectsList.Add(product);
			
			isProductionAnimationPlaying = false;
		}
	
		protected virtual AudioClipId GetAudioClipId()
		{
			switch (product_type)
			{
				case (ResourceType.Res_Food):	
                    return AudioClipId.sound_produce_food;
				case (ResourceType.Res_Wood):	
                    return AudioClipId.sound_produce_wood;
				case (ResourceType.Res_Stone):	
                    return AudioClipId.sound_produce_stone;
				case (ResourceType.Res_Gem):	
                    return AudioClipId.sound_produce_crystal;
				default:						
                    return AudioClipId.music_main_menu;
			}
		}

        /// <summary>
        /// Scans the whole scene on every call, and UpdateHumoristIcon calls it every frame. Either
        /// a built Humorist house or a building site planned for one counts.
        /// </summary>
        private bool HumoristExists()
        {
            House[] houses = FindObjectsOfType<House>();

            for (int i = 0; i < houses.Length; i++)
            {
                if (houses[i].workerType == ResourceType.Res_Humorist)
                {
                    return true;
                }
            }

            var areas = FindObjectsOfType<BuildingArea>();

            for (int i = 0; i < areas.Length; i++)
            {
                if (areas[i].objToBuild == ObjectType.Obj_HumoristHouse01)
                {
                    return true;
                }
            }

            return false;
        }

		#endregion
	}
}
