/*
 * Creates environment objects from level data as children of this transform and keeps them in a
 * list for ClearAll. LoadData appends without clearing, so loading twice without ClearAll keeps
 * both sets.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
    public class EnvironmentManager : wqLocalSingletonBehaviour<EnvironmentManager>
    {
        public GameObject baseEnvObjectPrefab;

        private GameObject tempGameObj;
        private BaseEnvObject tempEnvObj;
        private Vector3 tempPos = Vector3.zero;

        private List<BaseEnvObject> objectsList = new List<BaseEnvObject>();

        public void ClearAll()
        {
            foreach (var obj in objectsList)
            {
                // Destroys at once rather than at frame end, so a following LoadData never sees
                // the old objects still in the scene.
                DestroyImmediate(obj.gameObject);
            }

            objectsList.Clear();
        }

        public void LoadData(List<LDEnvObject> env_objects)
        {
            foreach (var obj in env_objects)
            {
                tempPos.x = obj.pos_x;
                tempPos.y = obj.pos_y;
                // z grows slightly with y, which orders overlapping objects by height. For
                // example, y 500 adds 0.05.
                tempPos.z = transform.position.z + tempPos.y * 0.0001f;

                if (obj.type == (int)EnvironmentType.Env_road_1 || obj.type == (int)EnvironmentType.Env_road_2)
                {
                    // Roads get a fixed +1.0, a larger z than any other object whose y is below
                    // 10000.
                    tempPos.z = transform.position.z + 1.0f;
                }

                tempGameObj = Instantiate(baseEnvObjectPrefab, tempPos, Quaternion.identity);
                tempGameObj.transform.parent = transform;
                tempEnvObj = tempGameObj.GetComponent<BaseEnvObject>();
                tempEnvObj.ObjectID = obj.id;
                tempEnvObj.Init((EnvironmentType)obj.type);

                objectsList.Add(tempEnvObj);
            }
        }
    }
}
