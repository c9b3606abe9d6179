using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
    public class Unit : BaseMoveableObject
    {
        public event System.Action unitReturnedHome_event;

        protected bool isFree;
        protected bool needToReturnHomeAfterWork;
        protected bool needToStopWork;
        protected bool objectToWorkHaveAnimation;

        protected List<GameObject> animationRelatedObjects = new List<GameObject>();
        protected WorkPanel currWorkPanel;

        public void StartRunToWorkObject(BaseObject obj)
        {
            throw new NotImplementedException("issue #5: take obj as the target, leave the house and run to it, then work");
        }

        public void RunToHouse()
        {
            throw new NotImplementedException("issue #5: leave the work and run back to the unit's house, then raise unitReturnedHome_event");
        }

        protected void OnWorkObjectReached()
        {
            throw new NotImplementedException("issue #5: start working once the target is reached");
        }

        protected void AddWorkPointToPath(PathInfo path, WorkPoint workPoint)
        {
            throw new NotImplementedException("issue #5: end the path at the work point's visual position");
        }

        protected virtual void RunToWorkObject(System.Action callback)
        {
            throw new NotImplementedException("issue #5: run along curPath to the target and call callback on arrival");
        }

        protected virtual IEnumerator AnimateWork(float duration, System.Action callback)
        {
            throw new NotImplementedException("issue #5: play the work animation with a WorkPanel countdown for duration (work speed boost applied), then call callback");
        }

        protected virtual void OnWorkComplete()
        {
            throw new NotImplementedException("issue #5: finish the work, free the work point and run home when needed");
        }
    }
}
