/*
 * Turns a Unit into a fireman that fetches water for garden trees and honks at trolls, gremlins,
 * sleepyheads, ferns and waterlilies. RunToWorkObject decides whether to queue first at a
 * reachable water column. The column coroutines wait for his turn, fill the bucket and send him
 * back to the target. For enemies and obstacles the work is not timed in code. The animation
 * chosen by GetAnimationNameAndEnableObjects plays clips whose events, relayed by
 * FiremanAnimationEvents, call HonkStart, HonkOnEnemyDone, HonkFinished and WaterHitFinished.
 * Bucket, pipe and axe props are toggled to match each chosen animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;



namespace TimeManagerEngine {

	public class Fireman : Unit  {

		[Header ("Fireman Fields")]
		public GameObject bucket;
		public GameObject bucket_idle;
		public GameObject pipe;
		public GameObject BackaAxe;
		public GameObject HandAxe;

		/// <summary>
		/// Set after filling at a column and cleared by OnWorkComplete. A garden tree target skips
		/// the column trip only while this is true.
		/// </summary>
		public bool haveWater;
		public WaterColumn targetWaterColumn;
		/// <summary>
		/// The column queue point or water point this fireman holds; it is released whenever he
		/// stops work or is rerouted.
		/// </summary>
		public WorkPoint waterColumnWorkPoint;

		ActionType _actionType;

		bool _canPlayHonkSong;

		/// <summary>
		/// Gremlin stored by OnGremlinReached. HonkOnEnemyDone sends it back to spawn, and
		/// HonkFinished completes the work while it is still the target.
		/// </summary>
		Gremlin currentEnemy;

		#region MonoBehaviour
		protected override void Start ()
		{

			base.Start ();
			// Registration lets OnTrollDead and OnGremlinReached find other firemen chasing the
			// same enemy.
			ObjectsManager.I.firemans.Add (this);
			// Props start hidden; GetAnimationNameAndEnableObjects shows them for each animation.
			bucket.gameObject.SetActive (false);
			pipe.gameObject.SetActive (false);
			bucket_idle.gameObject.SetActive (false);
			animationRelatedObjects.Add (bucket);
			animationRelatedObjects.Add (bucket_idle);
			animationRelatedObjects.Add (pipe);
		
		}
		#endregion

		protected override void RunToWorkObject (System.Action callback)
		{

			print ("RunToWorkObject " + this);
			isFree = false;

			if (target && target is Gremlin) {  
				(target as Gremlin).PrepareForFireman();
			
			}


			// A garden tree needs water first, so without it the fireman detours to a column
			// instead of going straight to the target.
			bool curBuildingIsTree = target.IsGardenTree;
			waterColumnWorkPoint = null;
			if (curBuildingIsTree && !haveWater) {
			
				List<WaterColumn> columns = ObjectsManager.I.waterColumnsList.Where(a=>!a.isDestroyed).SortBy(
					(a, b) => a.queue.Count < b.queue.Count, false).ToList();
			
				// Keeps only columns whose queue length matches the first one's, then the loop
				// picks the shortest path among them that exists. If every column is destroyed or
				// unreachable, the fireman goes home.
				columns = columns.Where(a=>a.queue.Count == columns[0].queue.Count).ToList();
			
				PathInfo selectedPath = null;
				targetWaterColumn = null;

			
				foreach (var column in columns) {

					PathInfo columnPath = PathGraph.I.CalculatePath(ObjectPathPoint, column.ObjectPathPoint);

					if (columnPath.length != PathPointToFind.PNT_NO_WAY) {
					
						if (selectedPath == null || columnPath.length < selectedPath.length) {

							targetWaterColumn = column;
							selectedPath = columnPath;
						
						}
					
					}
				
				}

				if (targetWaterColumn != null) {
				


					// Reserves a queue point and joins the column queue before running, so
					// WaterColumn_waitQueue can later see when he is first.
					waterColumnWorkPoint = targetWaterColumn.GetFreeQueuePoint();
					waterColumnWorkPoint.CurrentWorker = this;
					targetWaterColumn.queue.Add (this);
				
					curPath = GetPathToPoint(targetWaterColumn.ObjectPathPoint);
					AddWorkPointToPath(curPath, waterColumnWorkPoint);
					StartRunToObject(WaterColumnReached, curPath, targetWaterColumn);
				
				} else {
					RunToHouse();
				}
			
			} else {
			
				curPath = GetPathToObject(target);
			
				base.RunToWorkObject(callback);
			
			}

		}

		protected void WaterColumnReached () {
			StartCoroutine(WaterColumn_waitQueue(WaterColumn_StartGetWater));
			print("WaterColumnReached()");
		}

		protected IEnumerator WaterColumn_waitQueue (System.Action callback) {
		
			print("WaterColumn_waitQueue");
			PlayAnimation(ActionType.Act_None, "idle");
			// Polls every 0.1 s until this fireman heads the column queue.
			while (targetWaterColumn.queue[0] != this) {
				yield return new WaitForSeconds(0.1f);
			}
			yield return new WaitForSeconds(0.1f);
			if (callback != null) {
				callback();
			}
		}

		protected void WaterColumn_StartGetWater () {

			print("WaterColumn_StartGetWater()");
			StartCoroutine(WaterColumn_GetWater());
		
		}

		protected IEnumerator WaterColumn_GetWater () {

			print("WaterColumn_GetWater()");
			// Swaps the queue point reservation for the column's water point.
			waterColumnWorkPoint.CurrentWorker = null;
			waterColumnWorkPoint = targetWaterColumn.waterPoint;
			waterColumnWorkPoint.CurrentWorker = this;
		
			// Builds a two-point path from the current position to the water point, both at the
			// depth of the fireman's path point.
			PathInfo path = new PathInfo();
			PathPoint startPoint = new PathPoint();
			startPoint.PointID = -1;
			Vector3 startPos = transform.position;
			startPos.z = ObjectPathPoint.PointPosition.z;
			startPoint.PointPosition = startPos;
			path.Add(startPoint);
			PathPoint endPoint = new PathPoint();
			endPoint.PointID = -2;
			Vector3 endPos = waterColumnWorkPoint.visualPoint.position;
			endPos.z = ObjectPathPoint.PointPosition.z;
			endPoint.PointPosition = endPos;
			path.Add(endPoint);

			yield return StartCoroutine(RunToObject(null, path, targetWaterColumn));

			PlayAnimation(ActionType.Act_None, "idle");
			targetWaterColumn.bucket.SetActive(true);

			AudioManager.I.PlaySound(AudioClipId.sound_well);

			// Filling lasts 2 s divided by the work boost, so a WorkSpeedCoeff of 2 gives 1 s. Any
			// stopped game time is then waited out.
			yield return new WaitForSeconds(2f / BoostsManager.I.WorkSpeedCoeff);

			while (AppTimer.I.gameTimeScale == 0) {
				yield return 0;
			}

			targetWaterColumn.bucket.SetActive(false);

			waterColumnWorkPoint.CurrentWorker = null;
			targetWaterColumn.queue.Remove(this);
			haveWater = true;

			// With haveWater now true, this restart goes straight to the target.
			StartRunToWorkObject (target);

		}

		protected override IEnumerator AnimateWork (float duration, System.Action callback)
		{
			
			print("AnimateWork Gnome   - " + target);
			// Trolls and gremlins get no timed work: EmptyAnimateWork ends at once and the honk
			// clip's events finish the job. A gremlin is also told that the fireman reached it.
			if (target.IsTroll) {
				PlayAnimation(ActionType.Act_None, "honk");

				return EmptyAnimateWork (duration, callback);
			}

			if (target.IsGremlin || target.IsTroll) {		
			
				if (target == null) {
					OnWorkComplete();
					return null;	
				}
			

				if (target.IsTroll)
				{
					PlayAnimation(ActionType.Act_None, "honk");

				}
				if (target.IsGremlin)  {
					(target as Gremlin).FiremanReached(this);
				}

				return EmptyAnimateWork(duration, callback);
			
			} else if (target.IsPortal  || target.IsMine|| target.IsFiremanHouse || target.IsBuildingPlace || target.IsWaterlily) {
				PlayAnimation (ActionType.Act_None, "hit");
				return base.AnimateWork (duration, callback);
			} else {
			
				objectToWorkHaveAnimation = true;
				return base.AnimateWork (duration, callback);
			
			}

		}

		/// <summary>
		/// Clears the troll's demolish action and sends every other fireman targeting it home. It
		/// then stops this fireman's run, honks at the troll, frees any held water point and
		/// completes the work.
		/// </summary>
		public void OnTrollDead(Troll enemy) {

			needToReturnHomeAfterWork = true;

			ActionsQueueManager.I.RemoveAction(ActionType.Act_Obj_Demolish, enemy);

			foreach (var fireman in ObjectsManager.I.firemans) {

				if (fireman == this) continue;

				if (fireman.target == enemy) {

					fireman.RunToHouse();

				}

			}

			if (curRunCoroutine != null) {

				StopCoroutine(curRunCoroutine);
			
			}

			PlayAnimation(ActionType.Act_None, "honk");

			LookAt(enemy.transform.position);

			if (waterColumnWorkPoint != null && waterColumnWorkPoint.CurrentWorker == this)
			{
				waterColumnWorkPoint.CurrentWorker = null;

			}

			base.OnWorkComplete();


		}

		/// <summary>
		/// Ends immediately, ignoring duration and callback.
		/// </summary>
		public IEnumerator EmptyAnimateWork (float duration, System.Action callback) {
					
			print("EmptyAnimateWork");

			yield break;
		}

		
		public void WaterHitFinished () {
			print("WaterHitFinished()");

			needToStopWork = true;

		}

		protected override void OnWorkComplete () {
			print("OnWorkComplete()");
			// Finishing any job empties the bucket and marks the fireman free and due home.
			needToReturnHomeAfterWork = true;
			haveWater = false;
			isFree = true;

			base.OnWorkComplete();

		}

		/// <summary>
		/// Same cleanup as OnTrollDead, but keeps the gremlin in currentEnemy and leaves completion
		/// to the honk events.
		/// </summary>
		public void OnGremlinReached(Gremlin enemy) {

			print("OnGremlinReached");

			ActionsQueueManager.I.RemoveAction(ActionType.Act_Obj_Demolish, enemy);

			foreach (var fireman in ObjectsManager.I.firemans) {

				if (fireman == this) continue;

				if (fireman.target == enemy) {

					fireman.RunToHouse();

				}

			}

			if (curRunCoroutine != null) {

				StopCoroutine(curRunCoroutine);

			}

			PlayAnimation(ActionType.Act_None, "honk");


			currentEnemy = enemy;
			LookAt(enemy.transform.position);

			if (waterColumnWorkPoint != null && waterColumnWorkPoint.CurrentWorker == this)
			{
				waterColumnWorkPoint.CurrentWorker = null;

			}

		}
		public void HonkOnEnemyDone() {

			print("HonkOnEnemyDone()");

			// A troll plays its death. A gremlin is sent back to its spawn unless the target is a
			// waterlily or no gremlin was reached.
			if (target.IsTroll)
			{
				( target as Troll ).PlayDeathAnim(this);

			} 

			if (target.IsWaterlily ||  currentEnemy == null) {
				return;
			}
			currentEnemy.RunToSpawnPoint ();

		}
		public void HonkStart() {
			// The horn sounds 1 s after the honk starts.
			StartCoroutine(WaitForHonk());

			// A sleepyhead's death is handed to Schedule.Action rather than played right here.
			if (target.IsSleepyhead) {
				
				Schedule.Action (()=>{
					( target as Sleepyhead ).PlayDeathAnim();
				}, 0, true);
			} 

		}


		public void HonkFinished() {

			print("HonkFinished(");
			// Checks run in order: a troll ends through OnTrollDead. The current gremlin, a
			// waterlily, a fern, a fireman house and a sleepyhead complete the work; a fern is
			// opened first, and a sleepyhead also starts shrinking. Any other target is chased
			// again while the fireman is busy; otherwise he goes home.
			if (target.IsTroll) {

				needToReturnHomeAfterWork = true;
				OnTrollDead(target as Troll);

				return;
			}

			if (target == currentEnemy || target.IsWaterlily || target.IsFern) {
				if (target.IsFern) {
				
					(target as Obstacle).FernOpened();

				}
				OnWorkComplete ();
				return;
			}

			if (target.IsFiremanHouse) {
				OnWorkComplete ();
				return;
			}

			if (target.IsSleepyhead) {
				OnWorkComplete ();

				_needDecline = true;

				return;
			}

			if (!isFree) {

				RunToWorkObject (OnWorkObjectReached);

			} else {

				RunToHouse ();

			}

		


		}

		protected override void CallSoundAccordingToAnimation (string animName)
		{
			print("CallSoundAccordingToAnimation(");

			// Does not call the base, so no animation-driven sound plays for the fireman.
			_canPlayHonkSong = false;
		}

		IEnumerator WaitForHonk () {
		Debug.Log ("HONK HONK");
			float timeToHonk = 1.0f;
			yield return new WaitForSeconds(timeToHonk);
			AudioManager.I.PlaySound(AudioClipId.sound_fireman_horn);
		}


		protected override string GetAnimationNameAndEnableObjects (ActionType action, string animName = null)
		{

			print("GetAnimationNameAndEnableObjects - " + action + " ; " + animName);
		
		
			print(action + "             !!!!");
			string ret = null;
			_actionType = action;
			// Later checks override earlier ones: an upgrade with water is first set to honk and
			// shows the bucket, then becomes hit. Because && binds tighter than ||, the waterlily
			// condition only qualifies Act_Obst_Remove.
			if (action == ActionType.Act_Obj_Upgrade && haveWater) {

				bucket.SetActive(true);

				ret = "honk";
			}


			if (action == ActionType.Act_Obj_Upgrade || action == ActionType.Act_Obj_Build || action == ActionType.Act_Obst_Remove && target.IsWaterlily) {
				ret = "hit";
				print("action == ActionType.Act_Obj_Upgrade");

			}

			if (action == ActionType.Act_Obst_Remove) {
			
				if (target.IsFern || target.IsTroll) {
					print("ActionType.Act_Obst_Remove".ToUpper ());
					ret = "honk";
					
				}
			
			}

			// A sleepyhead starts Growing and idles; Growing later switches to honk.
			if (action == ActionType.Act_Obst_Remove && target.IsSleepyhead) {
				StartCoroutine(Growing());
				ret = "idle";

			}


		
			// Falls back to the base name only when no fireman case matched.
			if (string.IsNullOrEmpty(ret)) {
				ret = base.GetAnimationNameAndEnableObjects(action, animName);
			}

			// Props follow the final name: with Run the axe rides on the back, with hit it is held
			// in hand.
			if (ret == "Run") {
				BackaAxe.SetActive(true);
				HandAxe.SetActive(false);
			}
			if (ret == "hit") {
				BackaAxe.SetActive(false);
				HandAxe.SetActive(true);
			}

			// Running with water swaps to the bucket-carrying clip.
			if (ret == "Run" && haveWater) {
				bucket.SetActive(true);
				ret = "runVedro";
			}

			if (ret == "idle" && haveWater) {
				bucket.SetActive(false);
				bucket_idle.SetActive(true);
			}

			// Honk shows the pipe and moves a carried bucket to the idle prop.
			if (ret == "honk") {

				pipe.SetActive(true);
				bucket.SetActive(false);
				if (haveWater) {
					bucket_idle.SetActive(true);
				}
				
			}	

			return ret;
		}

		Vector3 _growingWorkPanelPos;
		bool _needGrowing;
		bool _needDecline;

		IEnumerator Growing () {
			
			// Target for the work panel, 120 units above its current spot; Update moves it there.
			_growingWorkPanelPos = new Vector3 (currWorkPanel.transform.position.x, currWorkPanel.transform.position.y + 120, currWorkPanel.transform.position.z);
			
			_needGrowing = true;
			yield return new WaitForSeconds (3.0f);

			PlayAnimation (ActionType.Act_None, "honk");
		}

		void Update () {
			if (_needGrowing) {
				// Growing scales toward 2.5 at 1 unit per second, about 1.5 s from scale 1, and
				// moves the panel at 50 units per second. It honks once full size is reached.
				transform.localScale = Vector3.MoveTowards (transform.localScale, Vector3.one * 2.5f, Time.deltaTime);
				currWorkPanel.transform.position = Vector3.MoveTowards (currWorkPanel.transform.position, _growingWorkPanelPos, Time.deltaTime * 50.0f);
				print(currWorkPanel.transform.position);

				if (transform.localScale.x >= 2.5f) {
					_needGrowing = false;
					PlayAnimation (ActionType.Act_None, "honk");
				}
			}

			if (_needDecline) {
				// Declining shrinks back to 1 at 4 units per second, about 0.375 s from 2.5.
				transform.localScale = Vector3.MoveTowards (transform.localScale, Vector3.one, Time.deltaTime * 4);
				if (transform.localScale.x <= 1.0f) {
					_needDecline = false;
				}
			}
		}

	}
}
