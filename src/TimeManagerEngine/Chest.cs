/*
 * Drives a clickable chest that walks a path taken from its EnemyInfo and can be broken by clicks.
 * Start copies the path points, places the chest on the first one and starts RunToNextPoint.
 * RunToNextPoint passes itself as the arrival callback of each run, so one coroutine at a time
 * steps along the path. After the walk turns back more than kPassCount times, the chest runs to
 * its spawn point and deinitialises. Reaching the click limit instead fires the Dead trigger, and
 * OnDead, reached through ChestAnimationEvents, awards resources. Its looping sound follows the
 * player's volume, and its animation shows idle while game time is stopped.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{

	public class Chest : BaseMoveableObject
	{
		private const string kDeadTriggerName = "Dead";
		private const string kBlinkBoolName = "Blink";
		private const int kPassCount = 1;

		[SerializeField][Header("Chest Fields")]
		private uint m_DeadClickCount = 3;

		private int m_ClickCount;
		private Coroutine m_CurrentBlinkRoutine;

		public EnemyManager.EnemyInfo info;
		public int curPathPointInd;
		/// <summary>
		/// Step direction along pathPoints, +1 forward or -1 back; it flips each time the walk
		/// reaches either end.
		/// </summary>
		private int pathDeltaInd = 1;

		/// <summary>
		/// Working copy of the path; one-shot points are removed from it as the chest walks.
		/// </summary>
		private List<EnemyManager.EnemyPathPoint> pathPoints;
		private int m_CurrentPassCount;

		private AudioSource m_ChestSource;

		protected float prevAnimTime;
		/// <summary>
		/// -1 means no animator state was saved by a pause.
		/// </summary>
		protected int prevAnimNameHash = -1;


		IEnumerator coroutine_RunToNextPoint;

		#region BaseMoveableObject implementation


		protected override void Start ()
		{
		
			m_ChestSource = GetComponent<AudioSource> ();
			base.Start ();
			// Copying the list keeps RemoveAt of one-shot points from changing info.path.points,
			// which RunToSpawnPoint still reads.
			pathPoints = new List<EnemyManager.EnemyPathPoint>(info.path.points);
			curPathPointInd = 0;

			if (pathPoints.Count > 0)
			{
				Vector3 startPos = pathPoints[0].point.PointPosition;
				startPos.z = WorkersLayer.z;
				SetPosition(startPos);
			}

			RunToNextPoint_StartCoroutine ();

			
		}

		void Update()
		{
			// Restarts the chest sound whenever it stops, applying the current volume first.
			if (m_ChestSource.isPlaying) return;
			HandleOnSoundsVolumeChanged();
			m_ChestSource.Play ();
		}

		void OnEnable()
		{
		
			uiItem.OnClick += HandleOnClick;
			Player.I.event_sound_volume_changed += HandleOnSoundsVolumeChanged;
			AppTimer.I.event_GameTimeScaleChanged += HandleGameTimeScaleChanged;

		}

		void OnDisable()
		{
			uiItem.OnClick -= HandleOnClick;
			Player.I.event_sound_volume_changed -= HandleOnSoundsVolumeChanged;
			AppTimer.I.event_GameTimeScaleChanged -= HandleGameTimeScaleChanged;

			// EnemyManager is told the chest is gone only after it has been initialised.
			if (EnemyManager.Inited)
			{
				EnemyManager.I.HandleEnemyDestroyed (this, false);
			}

		}

		public void HandleOnSoundsVolumeChanged()
		{
			m_ChestSource.volume = Player.I.SoundVolume / 100.0f;
		}

		public void HandleOnTimeScale (float scale) {
			if (scale == 0) {
				m_ChestSource.Pause ();
			} else {
				m_ChestSource.UnPause ();
			}

		}

		void RunToNextPoint_StartCoroutine () {
			// Stopping the previous run keeps a single RunToNextPoint coroutine alive, since this
			// method is also the arrival callback.
			if (coroutine_RunToNextPoint != null) {

				StopCoroutine (coroutine_RunToNextPoint);
			}

			coroutine_RunToNextPoint = RunToNextPoint ();
			StartCoroutine (coroutine_RunToNextPoint);

		}

		protected override void OnPathPointChanged ()
		{
			base.OnPathPointChanged ();
		}

		IEnumerator RunToNextPoint () {
			if (pathPoints.Count <= 0) {
				yield break;
			}
			// A single point leaves nowhere to go, so the chest just idles there.
			if (pathPoints.Count == 1) {
				PlayAnimation(ActionType.Act_None);
				yield break;
			}

			if (pathPoints [curPathPointInd].delay != 0) {
				PlayAnimation(ActionType.Act_None);
				yield return new WaitForSeconds (pathPoints [curPathPointInd].delay);

			}

			// Holds the chest at its point while runs are paused, checking every fixed step.
			while (isRunPaused)
			{
				yield return new WaitForFixedUpdate ();
			}

			PathPoint curPoint = pathPoints[curPathPointInd].point;
			// Removing a one-shot point leaves curPathPointInd on the point that followed it, so
			// the index is not advanced.
			if ( pathPoints [curPathPointInd].isOneShot ) {
				pathPoints.RemoveAt (curPathPointInd);


			} else {
				curPathPointInd += pathDeltaInd;
			}

			// A closed path whose last point repeats the first wraps to index 1, skipping the
			// duplicate. The turn-around check below then never matches, so no passes are counted.
			if (curPathPointInd == pathPoints.Count && pathPoints[pathPoints.Count-1].point == pathPoints[0].point) {
				curPathPointInd = 1;
			}

			// At an end the walk turns back by two steps. With 3 points, index 3 becomes 1 going
			// backwards, and later index -1 becomes 1 going forwards. That second turn makes
			// m_CurrentPassCount 2, above kPassCount, and sends the chest home.
			if ((curPathPointInd == pathPoints.Count && pathDeltaInd == 1) || (curPathPointInd == -1 && pathDeltaInd == -1))
			{
				pathDeltaInd *= -1;
				curPathPointInd += pathDeltaInd * 2;
				m_CurrentPassCount += 1;
				if (m_CurrentPassCount > kPassCount)
				{
					if (coroutine_RunToNextPoint != null) {
						StopCoroutine (coroutine_RunToNextPoint);
					}
					RunToSpawnPoint ();
					yield break;
				}
			}

			PathPoint nextPoint = pathPoints[curPathPointInd].point;
			ObjectPathPoint = curPoint;
			curPath = GetPathToPoint(nextPoint);
			// On arrival, RunToNextPoint_StartCoroutine continues the walk from the new index.
			StartRunToObject(RunToNextPoint_StartCoroutine, curPath);

		}

		public void RunToSpawnPoint () {
			isRunPaused = false;
			// Hiding uiItem stops further clicks. The run targets the first point of the original
			// path, not of the trimmed list, and deinitialises on arrival.
			uiItem.gameObject.SetActive (false);
			curPath = GetPathToPoint(info.path.points[0].point);
			StartRunToObject(
				() =>
			{
				DeInit(true, 0.1f);
			},
			curPath);

		}

		void HandleGameTimeScaleChanged(float scale)
		{
			if (animator == null)
				return;

			// On pause, saves the current state and its progress and shows idle. On the next
			// non-zero scale, the saved state is replayed from that point and the -1 marker is
			// restored.
			if (Mathf.Approximately(scale, 0.0f))
			{
				prevAnimNameHash = animator.GetCurrentAnimatorStateInfo(0).fullPathHash;
				prevAnimTime = animator.GetCurrentAnimatorStateInfo(0).normalizedTime;
				animator.Play("idle");
			}
			else if (prevAnimNameHash != -1)
			{
				animator.Play(prevAnimNameHash, 0, prevAnimTime);
				prevAnimNameHash = -1;
				prevAnimTime = 0;
			}
		}

		#endregion

		void HandleOnClick()
		{
			m_ClickCount += 1;

			// Restarts the one-frame blink so each click flashes even if the last blink is still
			// running.
			if (m_CurrentBlinkRoutine != null) StopCoroutine(m_CurrentBlinkRoutine);
			m_CurrentBlinkRoutine = StartCoroutine(BlinkRoutine());

			if (m_ClickCount > m_DeadClickCount - 1)
			{
				animator.SetTrigger(kDeadTriggerName);
			}
			else
			{
				AudioManager.I.PlaySound(AudioClipId.sound_chest_click);
			}
		}

		IEnumerator BlinkRoutine()
		{
			// Holds Blink true for a single frame so the animator sees one pulse.
			animator.SetBool(kBlinkBoolName, true);
			yield return null;
			animator.SetBool(kBlinkBoolName, false);
		}

		public void OnDead()
		{
			AudioManager.I.PlaySound(AudioClipId.sound_chest_die);
			ResourcesAmount resources = new ResourcesAmount();
			// Random.Range with ints excludes the upper bound, so each resource is 3 to 6.
			resources.food = Random.Range(3, 7);
			resources.gem = Random.Range(3, 7);
			resources.stone = Random.Range(3, 7);
			resources.wood = Random.Range(3, 7);

			Player.I.AddResources(resources,gameObject.transform.position);

			DeInit();

		}
	}

	
}
