using UnityEngine;

namespace TimeManagerEngine
{
    // An altar: restored, it makes a resource beside it (additionalInfo_2: 0 food, 1 wood, 2 stone,
    // 3 gem) whose reward is the altar's (ObjectsDataManager.GetAltarReward).
    public class Altar : BaseMapObject
    {
        public bool isRestored;

        public void Restore()
        {
            isRestored = true;
            spriteObject.SetSprite(objectsAtlas, "altar_restored");
            ObjectType type = ObjectType.Res_Food + additionalInfo_2;
            GameObject go = Instantiate(ObjectsManager.I.GetPrefab(type), transform.position + new Vector3(70, -40, -10), Quaternion.identity);
            go.transform.parent = transform.parent;
            Obstacle resource = go.GetComponent<Obstacle>();
            resource.ObjectID = Mathf.Abs(go.GetHashCode());
            resource.ObjectPathPoint = ObjectPathPoint;
            resource.Init(type);
            resource.creator = ObjectType.Obj_Altar;
            ObjectsManager.I.objectsList.Add(resource);
        }
    }
}
