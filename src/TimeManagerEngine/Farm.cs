namespace TimeManagerEngine
{
    public class Farm : BaseBuilding
    {
        public bool isDestroyed;
        public bool productionCompleted;
    }
}
