/*
 * Init reads the house level from the last two characters of the object type's name. It points
 * every unit already in workers at this house. It then creates hidden units at the house's path
 * point until there are as many units as the level, and registers each one in
 * ObjectsManager.units.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
    // A house and its units, one for each level of the house (01 to 03), of its worker type.
    public class House : BaseBuilding
    {
        public List<Unit> workers = new List<Unit>();
        public ResourceType workerType;
        public GameObject unitPrefab;

        public override void Init(ObjectType objType)
        {
            base.Init(objType);
            string name = objType.ToString();
            // For example, Obj_House02 gives "02", so level 2; a type name that doesn't end in two
            // digits makes int.Parse throw.
            int level = int.Parse(name.Substring(name.Length - 2));
            foreach (Unit unit in workers)
            {
                unit.home = this;
            }
            while (workers.Count < level)
            {
                GameObject go = Instantiate(unitPrefab, ObjectPathPoint.PointPosition + BaseMoveableObject.WorkersLayer, Quaternion.identity);
                Unit unit = go.GetComponent<Unit>();
                unit.home = this;
                unit.unitType = workerType;
                unit.ObjectPathPoint = ObjectPathPoint;
                unit.SetVisibleCharacterModel(false);
                workers.Add(unit);
                ObjectsManager.I.units.Add(unit);
            }
        }
    }
}
