namespace TimeManagerEngine
{
    public class GardenTree : BaseMapObject
    {
        public enum State
        {
            dry,
            watered,
            tree
        }

        public State state;
    }
}
