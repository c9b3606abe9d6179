/*
 * Base of every object on the map: it holds the object's type, id, path point and reward
 * multiplier. Init sets the type, and the Is properties ask GameConsts about that type. DeInit
 * takes the object off the map only once, and it tells listeners before the path point and the
 * objects list forget the object.
 */
using System;
using UnityEngine;

namespace TimeManagerEngine
{
    public class BaseObject : MonoBehaviour
    {
        /// <summary>
        /// BaseMapObject subscribes to this item's click and hover events, and skips them when it
        /// is null.
        /// </summary>
        public tk2dUIItem uiItem;

        /// <summary>
        /// Writing this field directly skips OnPathPointChanged; only the ObjectPathPoint setter
        /// runs the hook.
        /// </summary>
        protected PathPoint objectPathPoint;

        private ObjectType objectType;
        private int objectID;
        /// <summary>
        /// GameLogicManager.GetReward multiplies every reward entry by this value, so a multiplier
        /// of 2 turns a reward of 5 wood into 10.
        /// </summary>
        private int rewardMultiplier = 1;
        /// <summary>
        /// Set by the first DeInit, so any later call returns false and does nothing.
        /// </summary>
        private bool deInited;

        public ObjectType ObjectType
        {
            get { return objectType; }
            set { objectType = value; }
        }

        public int ObjectID
        {
            get { return objectID; }
            set { objectID = value; }
        }

        public PathPoint ObjectPathPoint
        {
            get { return objectPathPoint; }
            set
            {
                objectPathPoint = value;
                // The hook runs after the field is set, so overrides already see the new point.
                OnPathPointChanged();
            }
        }

        public int RewardMultiplier
        {
            get { return rewardMultiplier; }
            set { rewardMultiplier = value; }
        }

        public virtual void Init(ObjectType objType)
        {
            objectType = objType;
        }

        // Takes the object off the map: listeners hear of it, its path point and the objects list
        // forget it, and it is destroyed after destroyDelay, or else switched off.
        public virtual bool DeInit(bool destroy = false, float destroyDelay = 0)
        {
            if (deInited)
            {
                return false;
            }
            deInited = true;
            // Each manager is used only when it exists, so DeInit still works while a level is
            // being torn down.
            if (GameLogicManager.Inited)
            {
                // Listeners hear of the object before it leaves its path point and the objects
                // list, while they can still find it there.
                GameLogicManager.I.RaiseObjectDestroyed(this);
            }
            if (objectPathPoint != null)
            {
                // PointObjects is the list that Cableway.Other searches for the other end of a
                // line.
                objectPathPoint.PointObjects.Remove(this);
            }
            if (ObjectsManager.Inited)
            {
                ObjectsManager.I.objectsList.Remove(this);
            }
            if (destroy)
            {
                Destroy(gameObject, destroyDelay);
            }
            else
            {
                // Without destroy the object is only switched off, and its GameObject remains in
                // the scene.
                gameObject.SetActive(false);
            }
            return true;
        }

        protected virtual void OnPathPointChanged()
        {
        }

        /// <summary>
        /// These properties read only objectType, so they show whatever type Init or the ObjectType
        /// setter last gave.
        /// </summary>
        public bool IsBuildingPlace
        {
            get { return GameConsts.IsBuildingPlace(objectType); }
        }

        public bool IsCableway
        {
            get { return GameConsts.IsCableway(objectType); }
        }

        public bool IsFarm
        {
            get { return GameConsts.IsFarm(objectType); }
        }

        public bool IsFern
        {
            get { return GameConsts.IsObst_Fern(objectType); }
        }

        public bool IsFiremanHouse
        {
            get { return GameConsts.IsFiremanHouse(objectType); }
        }

        public bool IsGardenTree
        {
            get { return GameConsts.IsGardenTree(objectType); }
        }

        public bool IsGremlin
        {
            get { return GameConsts.IsGremlin(objectType); }
        }

        public bool IsMine
        {
            get { return GameConsts.IsMine(objectType); }
        }

        public bool IsObst_Bees
        {
            get { return GameConsts.IsObst_Bees(objectType); }
        }

        public bool IsObstacle
        {
            get { return GameConsts.IsObstacle(objectType); }
        }

        public bool IsPortal
        {
            get { return GameConsts.IsPortal(objectType); }
        }

        public bool IsResource
        {
            get { return GameConsts.IsResource(objectType); }
        }

        public bool IsSleepyhead
        {
            get { return GameConsts.IsObst_Sleepyhead(objectType); }
        }

        public bool IsTroll
        {
            get { return GameConsts.IsObst_Troll(objectType); }
        }

        public bool IsWaterlily
        {
            get { return GameConsts.IsWaterlily(objectType); }
        }
    }
}
