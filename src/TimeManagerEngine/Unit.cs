/*
 * Each trip reports to ActionsQueueManager in turn: UnitArrived when the work object is reached,
 * UnitWorkDone when the countdown ends, and UnitLeft when the unit heads home.
 * StartRunToWorkObject resets the flags isFree, needToReturnHomeAfterWork, needToStopWork and
 * objectToWorkHaveAnimation, and the work and return steps read them later. workRoutine holds the
 * running countdown so that OnWorkComplete can stop it. Subclasses change the route and the work
 * through the virtual RunToWorkObject, AnimateWork and OnWorkComplete.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
    // A unit of a house. Sent by the actions queue, it leaves the house, runs along the path graph
    // to its work object, works there the action's time with the work panel counting down, then
    // runs home, where it waits out of sight. A free unit can be sent again on its way home.
    public class Unit : BaseMoveableObject
    {
        /// <summary>
        /// Raised once the unit has reached home and been hidden.
        /// </summary>
        public event System.Action unitReturnedHome_event;

        public House home;
        public ResourceType unitType;

        /// <summary>
        /// False from the moment the unit sets off to work; true again when the work ends or the
        /// unit heads home.
        /// </summary>
        protected bool isFree = true;
        protected bool needToReturnHomeAfterWork;
        protected bool needToStopWork;
        protected bool objectToWorkHaveAnimation;

        protected List<GameObject> animationRelatedObjects = new List<GameObject>();
        protected WorkPanel currWorkPanel;

        private ActionType workAction;
        private IEnumerator workRoutine;

        public bool IsFree
        {
            get { return isFree; }
        }

        public void StartRunToWorkObject(BaseObject obj)
        {
            // Every per-trip flag is reset here, so nothing carries over from an earlier trip.
            target = obj;
            isFree = false;
            needToReturnHomeAfterWork = true;
            needToStopWork = false;
            objectToWorkHaveAnimation = false;
            SetVisibleCharacterModel(true);
            curPath = GetPathToObject(target);
            RunToWorkObject(OnWorkObjectReached);
        }

        public void RunToHouse()
        {
            isFree = true;
            // The queue is told before the home check, so a unit without a home still leaves the
            // action; no return trip starts then.
            ActionsQueueManager.I.UnitLeft(this);
            if (home == null)
            {
                return;
            }
            SetVisibleCharacterModel(true);
            curPath = GetPathToObject(home);
            StartRunToObject(OnHouseReached, curPath, home);
        }

        private void OnHouseReached()
        {
            // The unit is hidden at home rather than destroyed, so the same unit can be sent
            // again.
            SetVisibleCharacterModel(false);
            PlayAnimation(ActionType.Act_None, "idle");
            if (unitReturnedHome_event != null)
            {
                unitReturnedHome_event();
            }
        }

        protected void OnWorkObjectReached()
        {
            // Only reports arrival; the unit waits here until StartWork is called.
            ActionsQueueManager.I.UnitArrived(this);
        }

        // Sent by the actions queue once every unit of the action has arrived.
        public void StartWork(ActionType action, float duration, WorkPanel panel)
        {
            workAction = action;
            currWorkPanel = panel;
            workRoutine = AnimateWork(duration, OnWorkComplete);
            // A subclass override of AnimateWork may return null; then no countdown runs and
            // nothing here calls OnWorkComplete.
            if (workRoutine != null)
            {
                StartCoroutine(workRoutine);
            }
        }

        protected void AddWorkPointToPath(PathInfo path, WorkPoint workPoint)
        {
            PathPoint point = new PathPoint();
            point.PointID = -1;
            Vector3 pos = workPoint.visualPoint.position;
            // Takes z from the path's last point, or 0 on an empty path, so the final step does
            // not change z. For example, a last point with z 5 and a visual point at (2, 3, 9)
            // give (2, 3, 5).
            pos.z = path.Count > 0 ? path[path.Count - 1].PointPosition.z : 0f;
            point.PointPosition = pos;
            path.Add(point);
        }

        protected virtual void RunToWorkObject(System.Action callback)
        {
            isFree = false;
            StartRunToObject(callback, curPath, target);
        }

        protected virtual IEnumerator AnimateWork(float duration, System.Action callback)
        {
            PlayAnimation(workAction);
            BaseBuilding building = target as BaseBuilding;
            if (objectToWorkHaveAnimation && building != null && building.workAnim != null)
            {
                building.workAnim.Play();
            }
            float timeLeft = duration;
            // Ends early when needToStopWork is set; the callback still runs then.
            while (timeLeft > 0f && !needToStopWork)
            {
                if (currWorkPanel != null)
                {
                    // Shows slightly less than the true time and never below zero. For example, 3
                    // s left shows as 2.999 s.
                    currWorkPanel.UpdateTimer(TimeSpan.FromSeconds(Mathf.Max(0f, timeLeft - 0.001f)));
                }
                yield return null;
                // Counts game time scaled by the work-speed boost, so a coefficient of 2 finishes
                // a 10 s job in 5 s of game time. While game time is stopped, the countdown waits.
                timeLeft -= AppTimer.I.gameDTime * BoostsManager.I.WorkSpeedCoeff;
            }
            if (callback != null)
            {
                callback();
            }
        }

        protected virtual void OnWorkComplete()
        {
            if (workRoutine != null)
            {
                StopCoroutine(workRoutine);
                // Clearing workRoutine means a later call finds no countdown left to stop.
                workRoutine = null;
            }
            isFree = true;
            ActionsQueueManager.I.UnitWorkDone(this);
            // Going home also tells the queue UnitLeft through RunToHouse.
            if (needToReturnHomeAfterWork)
            {
                RunToHouse();
            }
        }

        // Each animation shows only the objects it enables (a fireman's bucket or horn).
        protected override void ResetAnimationRelatedObjects()
        {
            animationRelatedObjects.ForEach(o => o.SetActive(false));
        }

        protected override string GetAnimationNameAndEnableObjects(ActionType action, string animName = null)
        {
            // An explicit name or Act_None goes to the base mapping; every other action plays the
            // single "work" animation.
            if (!string.IsNullOrEmpty(animName) || action == ActionType.Act_None)
            {
                return base.GetAnimationNameAndEnableObjects(action, animName);
            }
            return "work";
        }
    }
}
