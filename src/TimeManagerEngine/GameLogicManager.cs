/*
 * Cost, time and reward come from ObjectsDataManager tables, read through TableType and
 * TableAction so that building and upgrading read the row of the object they produce.
 * OnObjectClicked takes the cost when it queues an action. ActionsQueueManager later calls
 * CompleteAction with the unit count. The two events let other code follow objects as they are
 * made or removed.
 */
using System;
using UnityEngine;

namespace TimeManagerEngine
{
    // The rules of a level: which action an object offers, what it costs, needs and gives, and
    // what its result is. A click on a map object queues its action when the player can afford it
    // and its units can reach it; a click on an object whose action still waits takes it back.
    public class GameLogicManager : wqLocalSingletonBehaviour<GameLogicManager>
    {
        public event Action<BaseObject> event_afterObjectCreated;
        /// <summary>
        /// BaseObject.DeInit raises this through RaiseObjectDestroyed, before the object leaves its
        /// lists.
        /// </summary>
        public event Action<BaseObject> event_beforeObjectDestroyed;

        public void OnLevelStart()
        {
            ResourcesAmount units = new ResourcesAmount();
            foreach (Unit unit in ObjectsManager.I.units)
            {
                // Units on the map are counted by kind and added as player resources, so the
                // worker parts of a cost are checked against the units the player owns.
                units[unit.unitType]++;
            }
            Player.I.AddResources(units, Vector3.zero);
            int level = Player.I.SelectedLevelsMode == LevelsModeEnum.mainLevels ? Player.I.CurrentLevel : Player.I.CurrentLevelBonus;
            // Track index for level 1 is 0, level 3 is 2, and level 4 wraps back to 0.
            AudioManager.I.PlayGameMusic((level - 1) % 3);
        }

        public void OnObjectClicked(BaseObject obj)
        {
            // Dequeue runs first, so one click either takes an action back or queues one, never
            // both.
            if (ActionsQueueManager.I.Dequeue(obj))
            {
                return;
            }
            ActionType action = GetAvailableAction(obj);
            if (action == ActionType.Act_None)
            {
                return;
            }
            // The cost is read before the checks so that the not-enough-resources panel can show
            // it.
            ResourcesAmount need = GetResourcesAmountForAction(action, obj);
            if (!CheckIfActionCanBeDone(action, obj))
            {
                ActionPanelsManager.I.ShowPanel_NotEnoughResources(obj, need);
                return;
            }
            // A garden tree needs at least one well that exists and is not destroyed.
            if (obj.IsGardenTree && !ObjectsManager.I.waterColumnsList.Exists(w => w != null && !w.isDestroyed))
            {
                ActionPanelsManager.I.ShowPanel_NoWell(obj);
                return;
            }
            if (!ObjectsManager.I.CanReach(obj, need.WorkersTypes))
            {
                ActionPanelsManager.I.ShowPanel_NoWay(obj);
                return;
            }
            // Only the non-worker part of the cost is taken, the same amount Dequeue gives back.
            Player.I.DecreaseResources(new ResourcesAmount(need).ResetWorkers(), obj.transform.position);
            ActionsQueueManager.I.AddAction(action, obj, need);
        }

        public ActionType GetAvailableAction(BaseObject obj, bool forInfo = false)
        {
            // With forInfo true, a queued object still reports its action, for display.
            if (obj == null || (!forInfo && ActionsQueueManager.I.IsQueued(obj)))
            {
                return ActionType.Act_None;
            }
            ObjectType type = obj.ObjectType;
            // The tests run in order and the first match wins, so a building place always offers
            // Build.
            if (obj.IsBuildingPlace)
            {
                return ActionType.Act_Obj_Build;
            }
            if (obj.IsFarm)
            {
                Farm farm = obj as Farm;
                if (farm.isDestroyed)
                {
                    return ActionType.Act_Obj_Build;
                }
                // A growing farm offers nothing; an idle one offers Work, which plants it.
                return farm.IsGrowing ? ActionType.Act_None : ActionType.Act_Obj_Work;
            }
            if (GameConsts.IsHouse(type) || GameConsts.IsFiremanHouse(type) || GameConsts.IsWizardHouse(type) || GameConsts.IsHumoristHouse(type) || GameConsts.IsProductionBuilding(type))
            {
                ObjectType upgrade = GameConsts.GetUpgradeType(type);
                // An upgrade is offered only when the level data includes the upgraded building.
                if (upgrade != ObjectType.Obj_None && LevelDataManager.I.IsBuildingPresent(upgrade))
                {
                    return ActionType.Act_Obj_Upgrade;
                }
                bool humorists = ObjectsManager.I.units.Exists(u => u != null && u.unitType == ResourceType.Res_Humorist);
                // The speed-up needs at least one humorist on the map and none already assigned to
                // this building.
                if (GameConsts.IsProductionBuilding(type) && humorists && (obj as ProductionBuilding).CurrentHumorist == null)
                {
                    return ActionType.Act_Obj_SpeedUpProduction;
                }
                return ActionType.Act_None;
            }
            if (obj.IsResource)
            {
                return ActionType.Act_Res_Take;
            }
            if (obj.IsTroll || obj.IsGremlin)
            {
                return ActionType.Act_Obj_Demolish;
            }
            if (obj.IsObstacle || obj.IsObst_Bees)
            {
                return ActionType.Act_Obst_Remove;
            }
            // Goal objects offer Upgrade until IsRestored reports them restored.
            if (IsGoalObject(obj) && !IsRestored(obj))
            {
                return ActionType.Act_Obj_Upgrade;
            }
            return ActionType.Act_None;
        }

        private static bool IsGoalObject(BaseObject obj)
        {
            return obj is DeadTree || obj is Castle || obj is GardenTree || obj is MagicTree || obj is Beehives || obj is FishNet || obj is Altar
                || obj is Portal || obj is Cableway || obj is Tower || obj is Statue || obj is Wharf || obj is Stoneheadge || obj is WaterColumn;
        }

        private static bool IsRestored(BaseObject obj)
        {
            if (obj is DeadTree) return (obj as DeadTree).isRestored;
            if (obj is Castle) return (obj as Castle).isRestore;
            if (obj is GardenTree) return (obj as GardenTree).state == GardenTree.State.tree;
            if (obj is MagicTree) return (obj as MagicTree).isRestore;
            if (obj is Beehives) return (obj as Beehives).isRestore;
            if (obj is FishNet) return (obj as FishNet).isRestore;
            if (obj is Altar) return (obj as Altar).isRestored;
            if (obj is Portal) return (obj as Portal).isActivated;
            if (obj is Cableway) return (obj as Cableway).isRestore;
            if (obj is Tower) return (obj as Tower).isRestore;
            if (obj is Statue) return (obj as Statue).isRestore;
            if (obj is Wharf) return (obj as Wharf).isRestore;
            if (obj is Stoneheadge) return (obj as Stoneheadge).isRestore;
            if (obj is WaterColumn) return !(obj as WaterColumn).isDestroyed;
            // Unknown types count as restored, so they never offer Upgrade; a garden tree counts
            // as restored in its tree state, and a well once it is no longer destroyed.
            return true;
        }

        // The row of the table an action reads: building or upgrading reads the row of the building
        // it makes.
        private static ObjectType TableType(ActionType action, BaseObject obj)
        {
            if (action == ActionType.Act_Obj_Build && obj is BuildingArea)
            {
                // A BuildingArea whose objToBuild is X reads the Build row of X, not the row of
                // the area.
                return (obj as BuildingArea).objToBuild;
            }
            if (action == ActionType.Act_Obj_Upgrade && GameConsts.GetUpgradeType(obj.ObjectType) != ObjectType.Obj_None)
            {
                // An upgrade of a building that has an upgrade type reads that type's row.
                return GameConsts.GetUpgradeType(obj.ObjectType);
            }
            return obj.ObjectType;
        }

        private static ActionType TableAction(ActionType action, BaseObject obj)
        {
            // Paired with TableType: an upgrade with an upgrade type reads that type's Build row;
            // otherwise the object's own row with the action as given is read.
            return action == ActionType.Act_Obj_Upgrade && GameConsts.GetUpgradeType(obj.ObjectType) != ObjectType.Obj_None ? ActionType.Act_Obj_Build : action;
        }

        public ResourcesAmount GetResourcesAmountForAction(ActionType action, BaseObject obj)
        {
            if (action == ActionType.Act_None)
            {
                // Act_None costs nothing.
                return new ResourcesAmount();
            }
            return ObjectsDataManager.I.GetCost(TableType(action, obj), TableAction(action, obj));
        }

        public ResourcesAmount GetWorkersAmountForAction(BaseObject obj, ActionType action)
        {
            // Keeps only the worker counts of the full cost.
            return GetResourcesAmountForAction(action, obj).ResetAllButWorkers();
        }

        public float GetActionTime(ActionType action, BaseObject obj)
        {
            float time = ObjectsDataManager.I.GetActionTime(TableType(action, obj), TableAction(action, obj));
            // A table time of 0 or less falls back to the GameConsts default for the action.
            return time > 0 ? time : GameConsts.GetActionTime(action);
        }

        public ResourcesAmount GetReward(ActionType action, BaseObject obj)
        {
            Obstacle made = obj as Obstacle;
            ResourcesAmount reward;
            if (made != null && made.creator == ObjectType.Obj_Altar)
            {
                // A resource made by an altar reads the altar reward keyed by the resource's own
                // type.
                reward = ObjectsDataManager.I.GetAltarReward(obj.ObjectType);
            }
            else if (made != null && made.creator != ObjectType.Undefined)
            {
                // A resource from any other creator reads that creator's Act_Res_Product row.
                reward = ObjectsDataManager.I.GetReward(made.creator, ActionType.Act_Res_Product);
            }
            else
            {
                reward = ObjectsDataManager.I.GetReward(TableType(action, obj), TableAction(action, obj));
            }
            for (int i = 0; i < (int)ResourceType.Res_Count; i++)
            {
                // Every entry is scaled, so 3 food with a multiplier of 2 gives 6.
                reward[i] *= obj.RewardMultiplier;
            }
            return reward;
        }

        public bool CheckIfActionCanBeDone(ActionType action, BaseObject obj)
        {
            // The full cost, worker counts included, is compared, so enough resources alone is not
            // enough without the units as well.
            return Player.I.ResourcesHave.IsEnoughResources(GetResourcesAmountForAction(action, obj));
        }

        // Applies the result of an action its units have finished.
        public void CompleteAction(ActionType action, BaseMapObject obj, int unitsCount)
        {
            switch (action)
            {
                case ActionType.Act_Obj_Build:
                case ActionType.Act_Obj_Upgrade:
                    // A building site, or an upgrade with an upgrade type, replaces the object;
                    // every other Build or Upgrade restores it in place.
                    if (obj is BuildingArea || (action == ActionType.Act_Obj_Upgrade && GameConsts.GetUpgradeType(obj.ObjectType) != ObjectType.Obj_None))
                    {
                        ObjectType type = TableType(action, obj);
                        BaseMapObject created = ObjectsManager.I.ReplaceObject(obj, type);
                        RaiseObjectCreated(created);
                        // The reward comes from the new type's Build row directly, without
                        // RewardMultiplier.
                        Player.I.AddResources(ObjectsDataManager.I.GetReward(type, ActionType.Act_Obj_Build), created);
                    }
                    else
                    {
                        ResourcesAmount reward = GetReward(action, obj);
                        // The reward is read before SendMessage calls Restore on the object's
                        // components.
                        obj.SendMessage("Restore");
                        RaiseObjectCreated(obj);
                        Player.I.AddResources(reward, obj);
                    }
                    break;
                case ActionType.Act_Obj_Work:
                    (obj as Farm).Plant();
                    break;
                case ActionType.Act_Obst_Remove:
                    ResourcesAmount give = GetReward(action, obj);
                    for (int i = 0; i < (int)ResourceType.Res_Count; i++)
                    {
                        // The reward is multiplied by the number of units, with at least 1: 2 wood
                        // removed by 3 units gives 6.
                        give[i] *= Mathf.Max(1, unitsCount);
                    }
                    Player.I.AddResources(give, obj);
                    // DeInit(true) destroys the object; ActionsQueueManager has already finished
                    // its record.
                    obj.DeInit(true);
                    break;
                case ActionType.Act_Res_Take:
                    // Taking a resource gives its reward once, however many units took part.
                    Player.I.AddResources(GetReward(action, obj), obj);
                    obj.DeInit(true);
                    break;
            }
        }

        public void RaiseObjectCreated(BaseObject obj)
        {
            if (event_afterObjectCreated != null)
            {
                event_afterObjectCreated(obj);
            }
        }

        public void RaiseObjectDestroyed(BaseObject obj)
        {
            if (event_beforeObjectDestroyed != null)
            {
                event_beforeObjectDestroyed(obj);
            }
        }
    }
}
