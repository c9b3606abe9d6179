namespace TimeManagerEngine
{
    public class DeadTree : BaseMapObject
    {
        public bool isRestored;
    }
}
