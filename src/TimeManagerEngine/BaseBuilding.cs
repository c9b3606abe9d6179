namespace TimeManagerEngine
{
    public class BaseBuilding : BaseMapObject
    {
        public WorkAnimation workAnim;

        // Whether the units sent to work at the building have all reached it.
        public bool IsAllWorkersArrived
        {
            get { return ActionsQueueManager.I.IsAllWorkersArrived(this); }
        }
    }
}
