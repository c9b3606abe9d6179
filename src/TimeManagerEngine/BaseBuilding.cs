using System;

namespace TimeManagerEngine
{
    public class BaseBuilding : BaseMapObject
    {
        public WorkAnimation workAnim;

        public bool IsAllWorkersArrived
        {
            get { throw new NotImplementedException("issue #5: whether every worker of the building has reached its work point"); }
        }
    }
}
