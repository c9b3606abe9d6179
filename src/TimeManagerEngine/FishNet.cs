namespace TimeManagerEngine
{
    public class FishNet : BaseMapObject
    {
        public bool isRestore;
    }
}
