using System;

namespace TimeManagerEngine
{
    public class ActionsQueueManager : wqLocalSingletonBehaviour<ActionsQueueManager>
    {
        public void RemoveAction(ActionType action, BaseObject obj)
        {
            throw new NotImplementedException("issue #5: drop the queued action on the object");
        }
    }
}
