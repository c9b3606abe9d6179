/*
 * Awards achievements by listening to gameplay events from other managers. It marks each
 * achievement as earned in Player.I.achievements, saves, and queues it for the on-screen panel.
 * DoAwake subscribes only when trophies are enabled in ProjectSettings, and DoDestroy removes the
 * same subscriptions, checking first that each local manager still exists. The handlers all lead
 * into EarnAchievement, which also grants the Hero trophy in slot 22 once enough others are
 * earned. Update takes items off the queue one at a time whenever the panel is idle.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
	public class AchievementManager : wqLocalSingletonBehaviour<AchievementManager>
	{
		public GameAchievementPanel panel;
		int i;
		int j;
		int n;
		int threeStarCount;
		int earnedCount;


		/// <summary>
		/// Achievements waiting to be shown, oldest first; earnedList records the same awards but
		/// is never consumed.
		/// </summary>
		List<AchievementType> showList = new List<AchievementType>();
		[HideInInspector]
		public List<AchievementType> earnedList = new List<AchievementType>();

		public override void DoAwake ()
		{
			if (!wqGlobalSingletonBehaviour<ProjectSettings>.I.isTrophiesEnabled)
				return;

			Player.I.event_resourcesAmountChanged += Handleevent_resourcesAmountChanged;
			wqLocalSingletonBehaviour<GameLogicManager>.I.event_afterObjectCreated += Handleevent_afterObjectCreated;
			wqLocalSingletonBehaviour<GameLogicManager>.I.event_beforeObjectDestroyed += Handleevent_beforeObjectDestroyed;
			wqLocalSingletonBehaviour<TaskManager>.I.event_taskChanged += Handleevent_taskChanged;
			wqLocalSingletonBehaviour<TaskManager>.I.event_tasksCompleted += Handleevent_tasksCompleted;
			wqLocalSingletonBehaviour<BoostsManager>.I.event_boostUsed += Handleevent_boostUsed;
			wqLocalSingletonBehaviour<EnemyManager>.I.gremlinAchievement += Handleevent_gremlinWasDestroied;
		}

		public override void DoDestroy ()
		{
			if (wqGlobalSingletonBehaviour<ProjectSettings>.I.isTrophiesEnabled)
			{
				Player.I.event_resourcesAmountChanged -= Handleevent_resourcesAmountChanged;

				// Other local singletons may already be gone during teardown, so each one is
				// checked with Inited before unsubscribing from it.
				if (wqLocalSingletonBehaviour<GameLogicManager>.Inited)
				{
					wqLocalSingletonBehaviour<GameLogicManager>.I.event_afterObjectCreated -= Handleevent_afterObjectCreated;
					wqLocalSingletonBehaviour<GameLogicManager>.I.event_beforeObjectDestroyed -= Handleevent_beforeObjectDestroyed;
				}

				if (wqLocalSingletonBehaviour<TaskManager>.Inited)
				{
					wqLocalSingletonBehaviour<TaskManager>.I.event_taskChanged -= Handleevent_taskChanged;
					wqLocalSingletonBehaviour<TaskManager>.I.event_tasksCompleted -= Handleevent_tasksCompleted;
				}

				if (wqLocalSingletonBehaviour<BoostsManager>.Inited)
				{
					wqLocalSingletonBehaviour<BoostsManager>.I.event_boostUsed -= Handleevent_boostUsed;
				}

				if (wqLocalSingletonBehaviour<EnemyManager>.Inited)
				{
					wqLocalSingletonBehaviour<EnemyManager>.I.gremlinAchievement -= Handleevent_gremlinWasDestroied;
				}
			}
			base.DoDestroy ();
		}

		void Update()
		{
			// Shows at most one queued achievement per frame, and only once the panel has finished
			// animating, so several awards from one event appear one after another.
			if (showList.Count > 0 && !panel.IsAnimate)
			{
				panel.Show(showList[0]);
				showList.RemoveAt(0);
			}
		}


		void EarnAchievement(AchievementType type)
		{
			// Only a value below 1 counts as unearned. A repeat award skips the queue but still
			// rechecks Hero and saves.
			if (Player.I.achievements[(int)type] < 1)
			{
				Player.I.achievements[(int)type] = 1;
				showList.Add(type);
				earnedList.Add(type);
			}
			CheckAllTrophieEarned();
			Player.I.Save();
		}

		void CheckAllTrophieEarned()
		{
			// Slot 22 is still below 1 inside this branch, so the count covers only the other
			// slots. Reaching 22 earned entries grants Hero, which is queued after the award that
			// triggered it.
			if (Player.I.achievements [(int)AchievementType.Hero] < 1)
			{
				earnedCount = 0;
				for (j = 0; j < Player.I.achievements.Length; j++)
				{
					if (Player.I.achievements [j] >= 1)
						earnedCount++;
				}
				if (earnedCount >= 22)
				{
					Player.I.achievements [(int)AchievementType.Hero] = 1;
					showList.Add (AchievementType.Hero);
					earnedList.Add (AchievementType.Hero);
				}
			}
		}

		void Handleevent_gremlinWasDestroied ()
		{
			EarnAchievement (AchievementType.Fighter);
		}

		void Handleevent_resourcesAmountChanged (ResourcesAmount obj)
		{

		}

		void Handleevent_afterObjectCreated (BaseObject obj)
		{

		}

		void Handleevent_beforeObjectDestroyed (BaseObject obj)
		{

		}

		void Handleevent_taskChanged ()
		{
			for (i = 0; i < wqLocalSingletonBehaviour<TaskManager>.I.taskType.Length; i++)
			{
			}
		}

		void Handleevent_tasksCompleted ()
		{
			threeStarCount = 0;
			for (n = 0; n < Player.I.levelStars.Length; n++)
			{
				if (Player.I.levelStars [n] >= 3)
					threeStarCount++;
			}
			// CurrentLevel is treated as 1-based here. A three-star run on a level whose stored
			// stars are under 3 adds one, so that level counts once either way. For example, 9
			// stored three-star levels plus a first three-star finish give 10, which reaches
			// Expert5 and Expert10.
			if (Player.I.levelStars [Player.I.CurrentLevel - 1] < 3)
			{
				if (Player.I.currStarsAmount >= 3)
					threeStarCount++;
			}

			// Every threshold that is met calls EarnAchievement, so lower tiers already held are
			// awarded again as no-ops.
			if (threeStarCount >= 5)
				EarnAchievement (AchievementType.Expert5);
			
			if (threeStarCount >= 10)
				EarnAchievement (AchievementType.Expert10);
			
			if (threeStarCount >= 20)
				EarnAchievement (AchievementType.Expert20);
			
			if (threeStarCount >= 40)
				EarnAchievement (AchievementType.Expert40);
			
			if (threeStarCount >= 60)
				EarnAchievement (AchievementType.Expert60);
			
			if (threeStarCount >= 80)
				EarnAchievement (AchievementType.Expert80);
			
			if (threeStarCount >= 100)
				EarnAchievement (AchievementType.Expert100);


			// Finishing certain level numbers grants story achievements; level 80 grants two.
			switch (Player.I.CurrentLevel)
			{
			case 19:
				EarnAchievement (AchievementType.Reenactor);
				break;
			case 20:
				EarnAchievement (AchievementType.Architect);
				break;
			case 35:
				EarnAchievement (AchievementType.Pilgrim);
				break;
			case 40:
				EarnAchievement (AchievementType.KeyKeeper);
				break;
			case 58:
				EarnAchievement (AchievementType.Accelerator);
				break;
			case 60:
				EarnAchievement (AchievementType.Miner);
				break;
			case 80:
				EarnAchievement (AchievementType.Protector);
				EarnAchievement (AchievementType.Navigator);
				break;
			case 97:
				EarnAchievement (AchievementType.GriffinsFriend);
				break;
			case 99:
				EarnAchievement (AchievementType.Suppressor);
				break;
			case 100:
				EarnAchievement (AchievementType.WorthyRuler);
				break;
			}
		}

		void Handleevent_boostUsed (BoostsManager.BoostType boostType)
		{
			// Each boost type grants its achievement on first use; None and unlisted types grant
			// nothing.
			switch (boostType)
			{
			case BoostsManager.BoostType.None:
				break;
			case BoostsManager.BoostType.FreezeTime:
				EarnAchievement (AchievementType.Wizard);
				break;
			case BoostsManager.BoostType.MovementSpeed:
				EarnAchievement (AchievementType.Rider);
				break;
			case BoostsManager.BoostType.WorkSpeed:
				EarnAchievement (AchievementType.Leader);
				break;
			default:
				break;
			}
		}
	}
}
