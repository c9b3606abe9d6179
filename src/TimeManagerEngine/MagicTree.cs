namespace TimeManagerEngine
{
    public class MagicTree : BaseMapObject
    {
        public bool isRestore;
    }
}
