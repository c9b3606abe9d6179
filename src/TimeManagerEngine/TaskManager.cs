/*
 * Tracks up to six level tasks and raises event_tasksCompleted when every slot's progress reaches
 * its target. LoadData copies end-condition numbers and task rows and maps each slot to a resource
 * type or an object type through AddToDictionaries. It then subscribes to Player's resource event
 * and GameLogicManager's object-created and object-destroyed events. Those handlers update
 * taskHaveAmount, raise event_taskChanged and pass CheckIfTasksCompleted to Schedule.Action.
 * ClearAll resets slots and maps and unsubscribes; it must run before LoadData is called again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Schema;
using UnityEngine;

namespace TimeManagerEngine
{
    public class TaskManager : wqLocalSingletonBehaviour<TaskManager>
    {
        /// <summary>
        /// event_tasksCompleted comes from CheckIfTasksCompleted and Edt_ForceWin.
        /// event_taskChanged comes after LoadData and after each slot update.
        /// </summary>
        public event Action event_tasksCompleted;
        public event Action event_taskChanged;

        /// <summary>
        /// LoadData copies these four values from the end condition, and ClearAll zeroes them.
        /// </summary>
        [HideInInspector]
        public int endConditionAmountTotal;
        [HideInInspector]
        public int endCodtitionAmount03;
        [HideInInspector]
        public int endCodtitionAmount02;
        [HideInInspector]
        public int endCodtitionAmount01;

        /// <summary>
        /// Fixed slot count: task rows beyond the sixth are dropped by LoadData.
        /// </summary>
        private static readonly int maxNumTasks = 6;
        /// <summary>
        /// Holds TaskType values as ints. ClearAll writes 0, and AddToDictionaries skips an
        /// unmatched 0 without logging.
        /// </summary>
        [HideInInspector]
        public int[] taskType = new int[maxNumTasks];
        /// <summary>
        /// Target per slot. An unused slot keeps 0, so it always counts as met.
        /// </summary>
        [HideInInspector]
        public int[] taskAmount = new int[maxNumTasks];
        /// <summary>
        /// Progress per slot. For resource tasks it is the player's current total; for object tasks
        /// it is an event count.
        /// </summary>
        [HideInInspector]
        public int[] taskHaveAmount = new int[maxNumTasks];

        /// <summary>
        /// Slot index to tracked resource. Dictionary.Add throws on a repeated key, so a slot must
        /// be cleared before it is mapped again.
        /// </summary>
        private Dictionary<int, ResourceType> resourcesIndexes = new Dictionary<int, ResourceType>();
        /// <summary>
        /// Slot index to the object type counted by both the created and destroyed handlers. Farm
        /// and obstacle variants are folded to one canonical type before lookup.
        /// </summary>
        private Dictionary<int, ObjectType> objectsIndexes = new Dictionary<int, ObjectType>();

        /// <summary>
        /// Loop counter shared by LoadData and the resource handler.
        /// </summary>
        private int i;

        /// <summary>
        /// GameLogicManager is only touched when Inited, but Player.I is used unconditionally.
        /// </summary>
        public override void DoDestroy()
        {
            Player.I.event_resourcesAmountChanged -= Handleevent_resourcesAmountChanged;
            if (wqLocalSingletonBehaviour<GameLogicManager>.Inited)
            {
                wqLocalSingletonBehaviour<GameLogicManager>.I.event_afterObjectCreated -= Handleevent_afterObjectCreated;
                wqLocalSingletonBehaviour<GameLogicManager>.I.event_beforeObjectDestroyed -= Handleevent_beforeObjectDestroyed;
            }
            base.DoDestroy();
        }

        /// <summary>
        /// Removing a handler that was never added is a no-op for C# events, so ClearAll can run
        /// before any LoadData. It does dereference GameLogicManager.I, though.
        /// </summary>
        public void ClearAll()
        {
            endConditionAmountTotal = 0;
            endCodtitionAmount03 = 0;
            endCodtitionAmount02 = 0;
            endCodtitionAmount01 = 0;

            //empty tasks
            for (int i = 0; i < maxNumTasks; i++)
            {
                taskType[i] = 0;
                taskAmount[i] = 0;
                taskHaveAmount[i] = 0;
            }

            objectsIndexes.Clear();
            resourcesIndexes.Clear();

            Player.I.event_resourcesAmountChanged -= Handleevent_resourcesAmountChanged;
            wqLocalSingletonBehaviour<GameLogicManager>.I.event_afterObjectCreated -= Handleevent_afterObjectCreated;
            wqLocalSingletonBehaviour<GameLogicManager>.I.event_beforeObjectDestroyed -= Handleevent_beforeObjectDestroyed;
        }

        /// <summary>
        /// Must follow ClearAll when reloading, because the dictionaries throw on repeated slot
        /// keys and += would add the handlers a second time.
        /// </summary>
        public void LoadData(LDStartCondition start_condition, LDEndCondition end_condition, List<LDTask> level_tasks)
        {
            endConditionAmountTotal = end_condition.end_condition_total;
            endCodtitionAmount03 = end_condition.end_condition_amount03;
            endCodtitionAmount02 = end_condition.end_condition_amount02;
            // The level-1 threshold is raised to at least the total. For example, amount01 50 with
            // total 80 gives 80, while amount01 90 gives 90.
            endCodtitionAmount01 = Mathf.Max(end_condition.end_condition_amount01, endConditionAmountTotal);

            //fill tasks
            for (i = 0; i < level_tasks.Count; i++)
            {
                if (i >= maxNumTasks)
                    break;

                taskType[i] = level_tasks[i].task_type;
                taskAmount[i] = level_tasks[i].task_amount;
                // Resource slots start at 0 here and take the player's actual total only on the
                // next resource-change event.
                taskHaveAmount[i] = 0;

                AddToDictionaries(i);
            }

            // Subscribing after the maps are filled means the handlers never see a half-built
            // state.
            Player.I.event_resourcesAmountChanged += Handleevent_resourcesAmountChanged;
            wqLocalSingletonBehaviour<GameLogicManager>.I.event_afterObjectCreated += Handleevent_afterObjectCreated;
            wqLocalSingletonBehaviour<GameLogicManager>.I.event_beforeObjectDestroyed += Handleevent_beforeObjectDestroyed;

            // Lets listeners draw the freshly loaded tasks.
            if (event_taskChanged != null)
                event_taskChanged();
        }

        /// <summary>
        /// Routes one slot either to resourcesIndexes for gather tasks or to objectsIndexes for
        /// build, remove and restore tasks. Each slot goes into at most one map. Obstacle tasks use
        /// the 01 variant and restore_farm uses Obj_Farm01, because the event handlers fold
        /// variants and all farms to those types.
        /// </summary>
        private void AddToDictionaries(int index)
        {
            switch ((TaskType)taskType[index])
            {
                case TaskType.build_fireman_house01:
                    objectsIndexes.Add(index, ObjectType.Obj_FiremanHouse01);
                    break;
                case TaskType.build_fireman_house02:
                    objectsIndexes.Add(index, ObjectType.Obj_FiremanHouse02);
                    break;
                case TaskType.build_fireman_house03:
                    objectsIndexes.Add(index, ObjectType.Obj_FiremanHouse03);
                    break;

                case TaskType.build_mill01:
                    objectsIndexes.Add(index, ObjectType.Obj_Mill01);
                    break;
                case TaskType.build_mill02:
                    objectsIndexes.Add(index, ObjectType.Obj_Mill02);
                    break;
                case TaskType.build_mill03:
                    objectsIndexes.Add(index, ObjectType.Obj_Mill03);
                    break;

                case TaskType.build_mine01:
                    objectsIndexes.Add(index, ObjectType.Obj_Mine01);
                    break;
                case TaskType.build_mine02:
                    objectsIndexes.Add(index, ObjectType.Obj_Mine02);
                    break;
                case TaskType.build_mine03:
                    objectsIndexes.Add(index, ObjectType.Obj_Mine03);
                    break;

                case TaskType.build_quarry01:
                    objectsIndexes.Add(index, ObjectType.Obj_Quarry01);
                    break;
                case TaskType.build_quarry02:
                    objectsIndexes.Add(index, ObjectType.Obj_Quarry02);
                    break;
                case TaskType.build_quarry03:
                    objectsIndexes.Add(index, ObjectType.Obj_Quarry03);
                    break;

                case TaskType.build_sawmill01:
                    objectsIndexes.Add(index, ObjectType.Obj_Sawmill01);
                    break;
                case TaskType.build_sawmill02:
                    objectsIndexes.Add(index, ObjectType.Obj_Sawmill02);
                    break;
                case TaskType.build_sawmill03:
                    objectsIndexes.Add(index, ObjectType.Obj_Sawmill03);
                    break;

                case TaskType.build_wizard_house01:
                    objectsIndexes.Add(index, ObjectType.Obj_WizardHouse01);
                    break;
                case TaskType.build_wizard_house02:
                    objectsIndexes.Add(index, ObjectType.Obj_WizardHouse02);
                    break;
                case TaskType.build_wizard_house03:
                    objectsIndexes.Add(index, ObjectType.Obj_WizardHouse03);
                    break;

                case TaskType.build_worker_house01:
                    objectsIndexes.Add(index, ObjectType.Obj_House01);
                    break;
                case TaskType.build_worker_house02:
                    objectsIndexes.Add(index, ObjectType.Obj_House02);
                    break;
                case TaskType.build_worker_house03:
                    objectsIndexes.Add(index, ObjectType.Obj_House03);
                    break;

                case TaskType.build_humorist_house01:
                    objectsIndexes.Add(index, ObjectType.Obj_HumoristHouse01);
                    break;
                case TaskType.build_humorist_house02:
                    objectsIndexes.Add(index, ObjectType.Obj_HumoristHouse02);
                    break;
                case TaskType.build_humorist_house03:
                    objectsIndexes.Add(index, ObjectType.Obj_HumoristHouse03);
                    break;

                // Gather tasks read the player's running total rather than counting events.
                case TaskType.gather_food:
                    resourcesIndexes.Add(index, ResourceType.Res_Food);
                    break;
                case TaskType.gather_gem:
                    resourcesIndexes.Add(index, ResourceType.Res_Gem);
                    break;
                case TaskType.gather_stone:
                    resourcesIndexes.Add(index, ResourceType.Res_Stone);
                    break;
                case TaskType.gather_wood:
                    resourcesIndexes.Add(index, ResourceType.Res_Wood);
                    break;

                case TaskType.build_bridge:
                    objectsIndexes.Add(index, ObjectType.Obst_Bridge01);
                    break;

                case TaskType.remove_pit:
                    objectsIndexes.Add(index, ObjectType.Obst_Pit01);
                    break;
                case TaskType.remove_wood:
                    objectsIndexes.Add(index, ObjectType.Obst_Wood01);
                    break;
                case TaskType.remove_stone:
                    objectsIndexes.Add(index, ObjectType.Obst_Stone01);
                    break;
                case TaskType.remove_swamp:
                    objectsIndexes.Add(index, ObjectType.Obst_Swamp01);
                    break;

                case TaskType.restore_tree:
                    objectsIndexes.Add(index, ObjectType.Obj_DeadTree);
                    break;
                case TaskType.restore_farm:
                    objectsIndexes.Add(index, ObjectType.Obj_Farm01);
                    break;
                case TaskType.burn_signal_fire:
                    objectsIndexes.Add(index, ObjectType.Obj_Tower);
                    break;
                case TaskType.build_megalith:
                    objectsIndexes.Add(index, ObjectType.Obj_Stoneheadge);
                    break;
                case TaskType.take_seed:
                    objectsIndexes.Add(index, ObjectType.Obj_MagicTree);
                    break;
                case TaskType.plant_tree:
                    objectsIndexes.Add(index, ObjectType.Obj_GardenTree);
                    break;
                case TaskType.restore_wharf:
                    objectsIndexes.Add(index, ObjectType.Obj_Wharf);
                    break;
                case TaskType.plant_waterlily:
                    objectsIndexes.Add(index, ObjectType.Obst_Waterlily);
                    break;
                case TaskType.enable_portal:
                    objectsIndexes.Add(index, ObjectType.Obj_Portal);
                    break;
                case TaskType.restore_altar:
                    objectsIndexes.Add(index, ObjectType.Obj_Altar);
                    break;
                case TaskType.restore_beehive:
                    objectsIndexes.Add(index, ObjectType.Obj_Behives);
                    break;
                case TaskType.restore_well:
                    objectsIndexes.Add(index, ObjectType.Obj_WaterColumn);
                    break;
                case TaskType.restore_net:
                    objectsIndexes.Add(index, ObjectType.Obj_FishNet);
                    break;
                case TaskType.build_statue:
                    objectsIndexes.Add(index, ObjectType.Obj_Statue);
                    break;
                case TaskType.build_cableway:
                    objectsIndexes.Add(index, ObjectType.Obj_Cableway);
                    break;
                case TaskType.remove_troll:
                    objectsIndexes.Add(index, ObjectType.Obst_Troll);
                    break;
                case TaskType.restore_castle:
                    objectsIndexes.Add(index, ObjectType.Obj_Castle);
                    break;
                case TaskType.build_new_house:
                    objectsIndexes.Add(index, ObjectType.NewBuilding);
                    break;
                case TaskType.kick_dragon:
                    objectsIndexes.Add(index, ObjectType.Obst_Slepyhead);
                    break;
                case TaskType.build_griffin_nest:
                    objectsIndexes.Add(index, ObjectType.Obst_Waterlily);
                    break;

                // An unrecognised non-zero type is logged and left in neither map, so that slot's
                // progress stays 0.
                default:
                    if (taskType[index] != 0)
                        Debug.LogError("Case for " + (TaskType)taskType[index] + " undefined");
                    break;
            }
        }

        /// <summary>
        /// The argument is ignored; each mapped slot is set to Player.I.ResourcesHave for its
        /// resource. The value can therefore drop when resources are spent. For example, a wood
        /// task slot becomes 40 when the player holds 40 wood.
        /// </summary>
        private void Handleevent_resourcesAmountChanged(ResourcesAmount obj)
        {
            for (i = 0; i < maxNumTasks; i++)
            {
                if (!resourcesIndexes.ContainsKey(i))
                {
                    continue;
                }

                taskHaveAmount[i] = Player.I.ResourcesHave[(int)resourcesIndexes[i]];

                // Raised once per resource slot, so listeners may be notified several times per
                // change.
                if (event_taskChanged != null)
                    event_taskChanged();
            }
            // The completion check is passed to Schedule.Action with 0.1f rather than run inline.
            Schedule.Action(() =>
                {
                    CheckIfTasksCompleted();
                }, 0.1f);
        }

        /// <summary>
        /// Counts a created object toward every slot mapped to its type. Any farm is counted as
        /// Obj_Farm01.
        /// </summary>
        private void Handleevent_afterObjectCreated(BaseObject obj)
        {
            ObjectType createdObjectType = obj.ObjectType;
            if (obj.IsFarm)
            {
                createdObjectType = ObjectType.Obj_Farm01;
            }
            // A garden tree counts only once it is in the tree state; creations in other states
            // are ignored entirely. This cast assumes IsGardenTree objects are GardenTree
            // instances.
            if (obj.IsGardenTree)
            {
                GardenTree gardenTreeObj = obj as GardenTree;
                if (gardenTreeObj.state != GardenTree.State.tree)
                {
                    return;
                }
            }

            // Two slots mapped to the same type both advance for one creation.
            foreach (var objectIndex in objectsIndexes.Keys)
            {
                if (objectsIndexes[objectIndex] == createdObjectType)
                {
                    taskHaveAmount[objectIndex]++;

                    if (event_taskChanged != null)
                        event_taskChanged();
                }
            }
            Schedule.Action(() =>
            {
                CheckIfTasksCompleted();
            }, 0.1f);
        }

        /// <summary>
        /// Counts a destroyed object toward matching slots after folding variants 02 to 04 onto 01.
        /// For example, destroying Obst_Wood03 advances a remove_wood slot mapped to Obst_Wood01.
        /// </summary>
        private void Handleevent_beforeObjectDestroyed(BaseObject obj)
        {
            ObjectType objectTypeDestroyed = obj.ObjectType;
            if (obj.ObjectType == ObjectType.Obst_Pit02 || obj.ObjectType == ObjectType.Obst_Pit03)
            {
                objectTypeDestroyed = ObjectType.Obst_Pit01;
            }
            else
                if (obj.ObjectType == ObjectType.Obst_Wood02 || obj.ObjectType == ObjectType.Obst_Wood03)
            {
                objectTypeDestroyed = ObjectType.Obst_Wood01;
            }
            else
                if (obj.ObjectType == ObjectType.Obst_Stone02 || obj.ObjectType == ObjectType.Obst_Stone03)
            {
                objectTypeDestroyed = ObjectType.Obst_Stone01;
            }
            else
                    if (obj.ObjectType == ObjectType.Obst_Swamp02 || obj.ObjectType == ObjectType.Obst_Swamp03)
            {
                objectTypeDestroyed = ObjectType.Obst_Swamp01;
            }
            else
                if (obj.ObjectType == ObjectType.Obst_Bridge02 || obj.ObjectType == ObjectType.Obst_Bridge03 || obj.ObjectType == ObjectType.Obst_Bridge04)
            {
                objectTypeDestroyed = ObjectType.Obst_Bridge01;
            }

            foreach (var objectIndex in objectsIndexes.Keys)
            {
                if (objectsIndexes[objectIndex] == objectTypeDestroyed)
                {
                    taskHaveAmount[objectIndex]++;

                    if (event_taskChanged != null)
                        event_taskChanged();
                }
            }
            Schedule.Action(() =>
            {
                CheckIfTasksCompleted();
            }, 0.1f);
        }

        /// <summary>
        /// Scans all six slots, including empty ones, where 0 meets 0. Each call that finds
        /// everything met raises event_tasksCompleted, so listeners can receive it on more than one
        /// progress event.
        /// </summary>
        bool CheckIfTasksCompleted()
        {
            for (int i = 0; i < taskAmount.Length; i++)
            {
                if (taskHaveAmount[i] < taskAmount[i])
                    return false;
            }

            if (event_tasksCompleted != null)
            {
                event_tasksCompleted();
            }

            return true;
        }

        /// <summary>
        /// Raises event_tasksCompleted without checking any slot.
        /// </summary>
        public void Edt_ForceWin()
        {
            if (event_tasksCompleted != null)
            {
                event_tasksCompleted();
            }
        }
    }
}
