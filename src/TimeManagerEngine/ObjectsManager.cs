using System;
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
    public class ObjectsManager : wqLocalSingletonBehaviour<ObjectsManager>
    {
        public List<Fireman> firemans = new List<Fireman>();
        public List<WaterColumn> waterColumnsList = new List<WaterColumn>();
        public List<BaseObject> objectsList = new List<BaseObject>();

        public BaseObject GetObjectById(int id)
        {
            throw new NotImplementedException("issue #5: the level object with this id");
        }

        public GameObject GetPrefab(ObjectType type)
        {
            throw new NotImplementedException("issue #5: the prefab for an object type");
        }

        public void LoadData(List<LDObject> objects)
        {
            throw new NotImplementedException("issue #5: create the level's objects from their prefabs at their path points");
        }

        public void ClearAll()
        {
            throw new NotImplementedException("issue #5: remove every level object");
        }

        public Dictionary<PathInfo, Unit> GetPathesToPerformAction(BaseObject obj, List<ResourceType> workersTypes, bool ignoreObstacles)
        {
            throw new NotImplementedException("issue #5: the path each needed unit would take to the object");
        }
    }
}
