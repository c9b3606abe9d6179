/*
 * Highlights the paths that the workers for a map object's next available action would take and
 * that contain an obstacle, or clears the highlight when no object is given or its UI item is
 * disabled.
 */
using System.Linq;
using TimeManagerEngine;
using UnityEngine;

namespace TimeManagerEngine
{
    public class PathesUtility : wqLocalSingletonBehaviour<PathesUtility>
    {
        public void HighlightPathesForObject(BaseObject obj)
        {
            if (obj == null || !obj.uiItem.enabled)
            {
                wqLocalSingletonBehaviour<PathesHighlighter>.I.HighlightPathes(null);
                return;
            }
            // Three lookups feed each other: the action available now, the workers that action
            // needs, then the paths for those worker types; only the paths' keys are kept,
            // filtered to those with an obstacle.
            ActionType availableAction = wqLocalSingletonBehaviour<GameLogicManager>.I.GetAvailableAction(obj, false);
            ResourcesAmount workersAmountForAction = wqLocalSingletonBehaviour<GameLogicManager>.I.GetWorkersAmountForAction(obj, availableAction);
            var pathesToPerformAction = wqLocalSingletonBehaviour<ObjectsManager>.I.GetPathesToPerformAction(obj, workersAmountForAction.WorkersTypes, true);
            var pathesWithObstacle = pathesToPerformAction.Keys.Where((PathInfo a) => a.ContainsObstacle).ToList<PathInfo>();
            wqLocalSingletonBehaviour<PathesHighlighter>.I.HighlightPathes(pathesWithObstacle);
        }
    }
}
