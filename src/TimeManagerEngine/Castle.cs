namespace TimeManagerEngine
{
    public class Castle : BaseMapObject
    {
        public bool isRestore;
    }
}
