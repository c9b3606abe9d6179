using System;

namespace TimeManagerEngine
{
    public class ObjectsDataManager : wqLocalSingletonBehaviour<ObjectsDataManager>
    {
        public ResourcesAmount GetReward(ObjectType type, ActionType action)
        {
            throw new NotImplementedException("issue #5: the reward of an action on an object type, from the config table");
        }

        public ResourcesAmount GetAltarReward(ObjectType type)
        {
            throw new NotImplementedException("issue #5: the reward of a resource made by the altar, from the config table");
        }

        public int GetProductionTime(ObjectType type)
        {
            throw new NotImplementedException("issue #5: a production building's production time in seconds, from the config table");
        }
    }
}
