namespace TimeManagerEngine
{
    public class Altar : BaseMapObject
    {
        public bool isRestored;
    }
}
