namespace TimeManagerEngine
{
    public class Beehives : BaseMapObject
    {
        public bool isRestore;
    }
}
