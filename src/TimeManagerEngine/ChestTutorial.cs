/*
 * A tutorial that points at a chest. It waits for EnemyManager to report a new chest, marks that
 * chest with an arrow and a tip, and advances when the chest is destroyed or the tip is clicked.
 */
using UnityEngine;


namespace TimeManagerEngine
{
	public class ChestTutorial : TutorialImplementation
	{
		public Transform 	arrow, tip;

		
		void OnEnable()
		{
			wqLocalSingletonBehaviour<EnemyManager>.I.chestCreated_event 	+= ChestCreatedHandler;
			wqLocalSingletonBehaviour<EnemyManager>.I.chestDestoyed			+= Next;
		}

		protected override void OnDisable()
		{
			base.OnDisable();
		    if (wqLocalSingletonBehaviour<EnemyManager>.Inited)
			{
                wqLocalSingletonBehaviour<EnemyManager>.I.chestCreated_event -= ChestCreatedHandler;
		        wqLocalSingletonBehaviour<EnemyManager>.I.chestDestoyed -= Next;
			}
		}

		//sets arrors, disables layer on start before first step.
		public override void Launch()
		{
			base.Launch();
			// base.Launch showed the first step and turned the blocker on; hiding the arrow and
			// tip and releasing the blocker leaves play free until a chest appears.
			arrow.gameObject.SetActive(false);

			wqLocalSingletonBehaviour<GameGUIManager>.I.UIBlockerSetActive(false);
			tip.gameObject.SetActive(false);
		}


		/// <summary>
		/// Reparents the arrow to our spawned chest.
		/// </summary>
		/// <param name="_chest">Chest.</param>
		public void ChestCreatedHandler(Chest _chest)
		{
			wqLocalSingletonBehaviour<GameGUIManager>.I.UIBlockerSetActive(true);
			arrow.gameObject.SetActive(true);
			tip.gameObject.SetActive(true);

			arrow.parent = _chest.transform;
			arrow.localPosition= new Vector3(0, 200, 90);
		}

		/// <summary>
		/// Reparents the arrow to tip. This sets arrow's parent to ChestTutorial's prefab child label object
		/// </summary>
		/// <param name="btn">Button.</param>
		public void OnTip_Clicked(tk2dUIItem btn)
		{
			// Unsubscribed first, so a chestDestoyed raised during the simulated clicks no longer
			// calls Next, and the explicit Next below advances only once.
			wqLocalSingletonBehaviour<EnemyManager>.I.chestDestoyed -= Next;
			arrow.parent = tip.transform;
			ObjButton_Clicked(btn);
			Next();
		}

	}
}
