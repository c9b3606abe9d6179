using System;
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
    public class BaseMapObject : BaseObject
    {
        public int additionalInfo_1;
        public int additionalInfo_2;

        public tk2dSpriteCollectionData objectsAtlas;
        public tk2dSprite spriteObject;

        public Vector3 spawnPoint;
        public List<WorkPoint> workPoints = new List<WorkPoint>();

        protected virtual void Update()
        {
            throw new NotImplementedException("issue #5: a map object's per-frame work");
        }
    }
}
