/*
 * A building site whose Build action makes the object that objToBuild names.
 */
namespace TimeManagerEngine
{
    public class BuildingArea : BaseMapObject
    {
        public ObjectType objToBuild;
    }
}
