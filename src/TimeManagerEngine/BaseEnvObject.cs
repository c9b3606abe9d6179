/*
 * Displays one environment decoration from an atlas, chosen by its EnvironmentType. Init records
 * the type and either hides the renderer for Env_BEGIN_ or shows the sprite named after the enum
 * member. ObjectID is plain storage and is not set by Init.
 */
using UnityEngine;
using System;

namespace TimeManagerEngine
{
    public class BaseEnvObject : MonoBehaviour
    {
        public tk2dSpriteCollectionData objectsEnvAtlas;
        public tk2dBaseSprite spriteEnvObject;

        private int objectID;

        public int ObjectID
        {
            get { return objectID; }
            set { objectID = value; }
        }

        private EnvironmentType objectType;

        public EnvironmentType ObjectType
        {
            get { return objectType; }
            set { objectType = value; }
        }

        public void Init(EnvironmentType objType)
        {
            objectType = objType;

            if (objType == EnvironmentType.Env_BEGIN_)
            {
                // Needs a Renderer on the same GameObject; GetComponent returning none would throw
                // here.
                GetComponent<Renderer>().enabled = false;	
            }
            else
            {
                spriteEnvObject.SetSprite(objectsEnvAtlas, GetSpriteName(objType));
                GetComponent<Renderer>().enabled = true;
            }
        }

        /// <summary>
        /// The sprite name is the enum member's name with every "Env_" removed, so Env_X maps to
        /// sprite "X".
        /// </summary>
        private string GetSpriteName(EnvironmentType objType)
        {
            return objType.ToString().Replace("Env_", string.Empty);
        }
    }
}
