/*
 * Keeps one record per ordered action in a list and moves it through three steps: waiting with no
 * units, units sent and arriving, then working. Dispatch runs on AddAction and on every Update,
 * and hands units only to records that have none yet. Units report back through UnitArrived,
 * UnitWorkDone and UnitLeft, which each find their record by looking for the unit in its units
 * list. Finish removes a record that has run or been cut short, destroys its work panel and frees
 * a production building's humorist slot. GameLogicManager.CompleteAction runs only after every
 * unit of a record has finished.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace TimeManagerEngine
{
    // The actions the player has ordered, in order. An action waits until free units of every kind
    // it needs can reach its object, then they are sent; once all have arrived they work its time
    // together, and when all are done the game logic applies the result. A waiting action can be
    // taken back, which gives its cost back.
    public class ActionsQueueManager : wqLocalSingletonBehaviour<ActionsQueueManager>
    {
        /// <summary>
        /// An empty units list marks a record still waiting; arrived counts arrival reports, done
        /// holds the units that finished, and panel exists only once all units have arrived.
        /// </summary>
        private class QueuedAction
        {
            public ActionType action;
            public BaseObject obj;
            public ResourcesAmount need;
            public List<Unit> units = new List<Unit>();
            public int arrived;
            public List<Unit> done = new List<Unit>();
            public WorkPanel panel;
        }

        private List<QueuedAction> actions = new List<QueuedAction>();

        public void AddAction(ActionType action, BaseObject obj, ResourcesAmount need)
        {
            actions.Add(new QueuedAction { action = action, obj = obj, need = new ResourcesAmount(need) });
            // Dispatching at once lets free units leave in the same call instead of waiting for
            // the next Update.
            Dispatch();
        }

        public bool IsQueued(BaseObject obj)
        {
            // True for waiting records and for records whose units are already working.
            return actions.Any(a => a.obj == obj);
        }

        // Takes back the action on obj if no unit has been sent for it yet.
        public bool Dequeue(BaseObject obj)
        {
            // Only a record with no units sent can be taken back; once units are on their way, the
            // click goes on to GetAvailableAction, which returns Act_None for a queued object.
            QueuedAction queued = actions.FirstOrDefault(a => a.obj == obj && a.units.Count == 0);
            if (queued == null)
            {
                return false;
            }
            actions.Remove(queued);
            // The cost goes back with its worker counts reset, the same amount OnObjectClicked
            // took.
            Player.I.AddResources(new ResourcesAmount(queued.need).ResetWorkers(), queued.obj.transform.position);
            return true;
        }

        public void RemoveAction(ActionType action, BaseObject obj)
        {
            // The matches are copied to a list because Finish removes records from actions during
            // the loop.
            foreach (QueuedAction queued in actions.Where(a => a.action == action && a.obj == obj).ToList())
            {
                Finish(queued);
            }
        }

        public bool IsAllWorkersArrived(BaseObject obj)
        {
            // A record with no units has arrived 0 and a units count of 0, so the count check
            // keeps a waiting action from reading as arrived.
            return actions.Any(a => a.obj == obj && a.units.Count > 0 && a.arrived == a.units.Count);
        }

        private void Update()
        {
            // A waiting action is retried every frame until enough free units can reach its
            // object.
            Dispatch();
        }

        private void Dispatch()
        {
            // The filter is copied to a list because destroyed objects are removed from actions
            // inside the loop.
            foreach (QueuedAction queued in actions.Where(a => a.units.Count == 0).ToList())
            {
                // A record whose object was destroyed is dropped here without its cost being given
                // back.
                if (queued.obj == null)
                {
                    actions.Remove(queued);
                    continue;
                }
                List<Unit> units = PickUnits(queued);
                if (units == null)
                {
                    // When too few units can be picked, the record stays waiting and is tried
                    // again next frame.
                    continue;
                }
                queued.units = units;
                foreach (Unit unit in units)
                {
                    unit.StartRunToWorkObject(queued.obj);
                }
            }
        }

        // The nearest free units of each needed kind that can reach the object, or null when there
        // are not enough of them yet.
        private List<Unit> PickUnits(QueuedAction queued)
        {
            var picked = new List<Unit>();
            Dictionary<PathInfo, Unit> pathes = ObjectsManager.I.GetPathesToPerformAction(queued.obj, queued.need.WorkersTypes, false);
            foreach (ResourceType type in queued.need.WorkersTypes)
            {
                // For each kind, free units are sorted by path length; with two needed and free
                // units at lengths 5, 9 and 3, the units at 3 and 5 are picked.
                List<Unit> candidates = pathes.Where(p => p.Value.unitType == type && p.Value.IsFree).OrderBy(p => p.Key.length).Select(p => p.Value).ToList();
                if (candidates.Count < queued.need[type])
                {
                    // Picking is all or nothing: if any kind is short, no unit of any kind is
                    // sent.
                    return null;
                }
                picked.AddRange(candidates.Take(queued.need[type]));
            }
            return picked;
        }

        private QueuedAction ActionOf(Unit unit)
        {
            return actions.FirstOrDefault(a => a.units.Contains(unit));
        }

        public void UnitArrived(Unit unit)
        {
            QueuedAction queued = ActionOf(unit);
            if (queued == null)
            {
                return;
            }
            // The object went away while this unit was on its way, so the record ends and this
            // unit goes home.
            if (queued.obj == null)
            {
                Finish(queued);
                unit.RunToHouse();
                return;
            }
            queued.arrived++;
            // With three units sent, the first two arrivals return here and the third goes on to
            // start the work.
            if (queued.arrived < queued.units.Count)
            {
                return;
            }
            // One panel, placed at the object plus PanelOffset, is shared by all the units of the
            // action.
            GameObject panel = Instantiate(ActionPanelsManager.I.workPanel, queued.obj.transform.position + ActionPanelsManager.I.PanelOffset, Quaternion.identity);
            panel.SetActive(true);
            queued.panel = panel.GetComponent<WorkPanel>();
            ProductionBuilding production = queued.obj as ProductionBuilding;
            if (queued.action == ActionType.Act_Obj_SpeedUpProduction && production != null)
            {
                // The first Humorist among the units becomes CurrentHumorist, which stops
                // GetAvailableAction from offering the speed-up again on this building.
                production.CurrentHumorist = queued.units.OfType<Humorist>().FirstOrDefault();
            }
            // Every unit gets the same time, read once from the action's table row.
            float time = GameLogicManager.I.GetActionTime(queued.action, queued.obj);
            foreach (Unit worker in queued.units.ToList())
            {
                worker.StartWork(queued.action, time, queued.panel);
            }
        }

        public void UnitWorkDone(Unit unit)
        {
            QueuedAction queued = ActionOf(unit);
            if (queued == null)
            {
                return;
            }
            // A unit that reports twice is counted once.
            if (!queued.done.Contains(unit))
            {
                queued.done.Add(unit);
            }
            if (queued.done.Count < queued.units.Count)
            {
                return;
            }
            // The record is finished before the result is applied, and the result is skipped if
            // the object was destroyed during the work.
            Finish(queued);
            if (queued.obj != null)
            {
                GameLogicManager.I.CompleteAction(queued.action, queued.obj as BaseMapObject, queued.units.Count);
            }
        }

        // A unit sent home before its action is done leaves the action.
        public void UnitLeft(Unit unit)
        {
            QueuedAction queued = ActionOf(unit);
            // A unit leaving after it has finished does not cut the action short; otherwise the
            // whole record ends with no refund.
            if (queued != null && !queued.done.Contains(unit))
            {
                Finish(queued);
            }
        }

        private void Finish(QueuedAction queued)
        {
            actions.Remove(queued);
            if (queued.panel != null)
            {
                Destroy(queued.panel.gameObject);
            }
            ProductionBuilding production = queued.obj as ProductionBuilding;
            if (queued.action == ActionType.Act_Obj_SpeedUpProduction && production != null)
            {
                // Clearing the humorist lets GetAvailableAction offer the speed-up on this
                // building again.
                production.CurrentHumorist = null;
            }
        }
    }
}
