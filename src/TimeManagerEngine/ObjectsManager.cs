/*
 * LoadData turns each level object into a CreateObject call. CreateObject instantiates the prefab
 * under this manager, copies the id and extra info, and registers the object with its path point
 * and the lists before calling Init, so Init finds its point set. ReplaceObject swaps in another
 * type at the same spot with the same id. GetPathesToPerformAction and CanReach ask PathGraph for
 * routes between units and an object. ClearAll destroys objects and units and empties four lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace TimeManagerEngine
{
    // Makes the level's objects from their prefabs, each at its path point and registered there, and
    // keeps them, the units and the firemen and wells among them.
    public class ObjectsManager : wqLocalSingletonBehaviour<ObjectsManager>
    {
        [Serializable]
        public class ObjectPrefab
        {
            public ObjectType type;
            public GameObject prefab;
        }

        /// <summary>
        /// Filled in the Inspector; GetPrefab searches it in order.
        /// </summary>
        public List<ObjectPrefab> prefabs = new List<ObjectPrefab>();

        public List<Fireman> firemans = new List<Fireman>();
        public List<WaterColumn> waterColumnsList = new List<WaterColumn>();
        public List<BaseObject> objectsList = new List<BaseObject>();
        public List<Unit> units = new List<Unit>();

        public BaseObject GetObjectById(int id)
        {
            return objectsList.FirstOrDefault(o => o != null && o.ObjectID == id);
        }

        public GameObject GetPrefab(ObjectType type)
        {
            // Linear search, so for a duplicated type the first entry wins; an unknown type logs
            // an error and returns null.
            ObjectPrefab entry = prefabs.FirstOrDefault(p => p.type == type);
            if (entry == null)
            {
                Debug.LogError("ObjectsManager: no prefab for " + type);
                return null;
            }
            return entry.prefab;
        }

        public void LoadData(List<LDObject> objects)
        {
            foreach (LDObject data in objects)
            {
                PathPoint point = PathGraph.I.GetPathPointById(data.pathPoint_id);
                // Depth follows height: pos_y 200 gives z -2, and pos_y 100 gives z -1.
                Vector3 pos = new Vector3(data.pos_x, data.pos_y, -data.pos_y * 0.01f);
                CreateObject((ObjectType)data.type, point, pos, data.id, data.additionalInfo_1, data.additionalInfo_2, (ObjectType)data.objToBuild, null);
            }
        }

        public BaseMapObject CreateObject(ObjectType type, PathPoint point, Vector3 pos, int id, int info1, int info2, ObjectType objToBuild, List<Unit> workers)
        {
            GameObject go = Instantiate(GetPrefab(type), pos, Quaternion.identity);
            go.transform.parent = transform;
            BaseMapObject obj = go.GetComponent<BaseMapObject>();
            obj.ObjectID = id;
            obj.additionalInfo_1 = info1;
            obj.additionalInfo_2 = info2;
            // Only a BuildingArea takes objToBuild. A House gets the passed units before Init, so
            // House.Init adopts them and creates only the units still missing.
            if (obj is BuildingArea)
            {
                (obj as BuildingArea).objToBuild = objToBuild;
            }
            if (obj is House && workers != null)
            {
                (obj as House).workers.AddRange(workers);
            }
            // Point and list registration happen before Init, because Init can use
            // ObjectPathPoint; House.Init places new units there.
            obj.ObjectPathPoint = point;
            point.PointObjects.Add(obj);
            objectsList.Add(obj);
            if (obj is WaterColumn)
            {
                waterColumnsList.Add(obj as WaterColumn);
            }
            obj.Init(type);
            return obj;
        }

        // Puts an object of the new type where the old one stands; a house keeps its units.
        public BaseMapObject ReplaceObject(BaseMapObject old, ObjectType type)
        {
            House oldHouse = old as House;
            // The new object keeps the id, position and extra info, but objToBuild is Undefined.
            // For example, replacing a House01 with one unit by a House02 passes that unit, and
            // Init adds one more. The old object is de-initialised only after the new one exists.
            BaseMapObject created = CreateObject(type, old.ObjectPathPoint, old.transform.position, old.ObjectID, old.additionalInfo_1, old.additionalInfo_2, ObjectType.Undefined,
                oldHouse != null ? oldHouse.workers : null);
            old.DeInit(true);
            return created;
        }

        public void ClearAll()
        {
            // Loops over a copy of objectsList, then clears the real list afterwards.
            foreach (BaseObject obj in objectsList.ToList())
            {
                if (obj != null)
                {
                    Destroy(obj.gameObject);
                }
            }
            // Units are destroyed separately because House.Init adds them only to units, not to
            // objectsList.
            foreach (Unit unit in units)
            {
                if (unit != null)
                {
                    Destroy(unit.gameObject);
                }
            }
            objectsList.Clear();
            units.Clear();
            firemans.Clear();
            waterColumnsList.Clear();
        }

        // The path each free unit of the given kinds would take to the object.
        public Dictionary<PathInfo, Unit> GetPathesToPerformAction(BaseObject obj, List<ResourceType> workersTypes, bool ignoreObstacles)
        {
            var pathes = new Dictionary<PathInfo, Unit>();
            foreach (Unit unit in units)
            {
                // Only free units whose type is in workersTypes are considered.
                if (unit == null || !unit.IsFree || !workersTypes.Contains(unit.unitType))
                {
                    continue;
                }
                PathInfo path = PathGraph.I.CalculatePath(unit.ObjectPathPoint, obj.ObjectPathPoint, ignoreObstacles);
                // A unit already standing on the object's point is kept whatever the path length
                // says; any other unit needs a route that isn't PNT_NO_WAY.
                if (unit.ObjectPathPoint == obj.ObjectPathPoint || path.length != PathPointToFind.PNT_NO_WAY)
                {
                    pathes.Add(path, unit);
                }
            }
            return pathes;
        }

        // Whether a unit of each kind could get from its house to the object.
        public bool CanReach(BaseObject obj, List<ResourceType> workersTypes)
        {
            foreach (ResourceType type in workersTypes)
            {
                // Routes are measured from each unit's home point, not from where the unit stands,
                // and whether the unit is free is not checked. Each listed type needs at least one
                // such unit, and an empty list returns true.
                bool reachable = units.Any(u => u != null && u.unitType == type && u.home != null &&
                    (u.home.ObjectPathPoint == obj.ObjectPathPoint || PathGraph.I.CalculatePath(u.home.ObjectPathPoint, obj.ObjectPathPoint).length != PathPointToFind.PNT_NO_WAY));
                if (!reachable)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
