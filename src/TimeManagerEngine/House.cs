using System.Collections.Generic;

namespace TimeManagerEngine
{
    public class House : BaseBuilding
    {
        public List<Unit> workers = new List<Unit>();
        public ResourceType workerType;
    }
}
