/*
 * Boost state lives in the boosts dictionary that LoadData builds. UseBoost starts a ready boost
 * and raises event_boostUsed. Update counts work and cooldown time down by game time each frame.
 * MovementSpeedCoeff and WorkSpeedCoeff read that state as 2 while the boost works and 1
 * otherwise.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
    // The level's boosts. A boost the level offers is ready at the start; used, it works for its
    // work time (freeze time stops the level timer, the speed boosts double the units' running or
    // working speed), then cools down for its cooldown time before it is ready again.
    public class BoostsManager : wqLocalSingletonBehaviour<BoostsManager>
    {
        public enum BoostType
        {
            /// <summary>
            /// None has no entry in the time tables, so LoadData never creates a boost for it.
            /// </summary>
            None,
            FreezeTime,
            MovementSpeed,
            WorkSpeed
        }

        public class Boost
        {
            public bool isAvailable;
            public bool isWorking;
            public float RemainingCooldownTime;
            public float remainingWorkTime;

            public bool isReadyToUse
            {
                get { return isAvailable && !isWorking && RemainingCooldownTime <= 0f; }
            }
        }

        /// <summary>
        /// The keys of this table decide which boosts LoadData creates.
        /// </summary>
        public static Dictionary<BoostType, float> BoostCooldownTime = new Dictionary<BoostType, float>
        {
            { BoostType.FreezeTime, 60f }, { BoostType.MovementSpeed, 40f }, { BoostType.WorkSpeed, 40f }
        };

        public static Dictionary<BoostType, float> BoostWorkTime = new Dictionary<BoostType, float>
        {
            { BoostType.FreezeTime, 15f }, { BoostType.MovementSpeed, 20f }, { BoostType.WorkSpeed, 20f }
        };

        public event Action<BoostType> event_boostUsed;

        public Dictionary<BoostType, Boost> boosts;

        public float MovementSpeedCoeff
        {
            get { return IsWorking(BoostType.MovementSpeed) ? 2f : 1f; }
        }

        public float WorkSpeedCoeff
        {
            get { return IsWorking(BoostType.WorkSpeed) ? 2f : 1f; }
        }

        private bool IsWorking(BoostType type)
        {
            // Returns false before LoadData has run and for a type with no entry.
            return boosts != null && boosts.ContainsKey(type) && boosts[type].isWorking;
        }

        public void LoadData(List<int> availableBoosts)
        {
            var loaded = new Dictionary<BoostType, Boost>();
            foreach (BoostType type in BoostCooldownTime.Keys)
            {
                // availableBoosts holds enum numbers: the list {1, 3} makes FreezeTime and
                // WorkSpeed available, and a null list makes none available.
                loaded[type] = new Boost { isAvailable = availableBoosts != null && availableBoosts.Contains((int)type) };
            }
            // Replacing the whole dictionary clears any work and cooldown left from before.
            boosts = loaded;
        }

        public void UseBoost(BoostType type)
        {
            // LoadData must have run first; a type with no entry, such as None, throws here.
            Boost boost = boosts[type];
            if (!boost.isReadyToUse)
            {
                return;
            }
            boost.isWorking = true;
            boost.remainingWorkTime = BoostWorkTime[type];
            if (event_boostUsed != null)
            {
                event_boostUsed(type);
            }
        }

        private void Update()
        {
            if (boosts == null)
            {
                return;
            }
            foreach (KeyValuePair<BoostType, Boost> pair in boosts)
            {
                Boost boost = pair.Value;
                if (boost.isWorking)
                {
                    // Using gameDTime means a time scale of 0 halts boosts; a FreezeTime used at
                    // game time 0 works until 15 and is ready again at 75.
                    boost.remainingWorkTime -= AppTimer.I.gameDTime;
                    if (boost.remainingWorkTime <= 0f)
                    {
                        boost.isWorking = false;
                        boost.remainingWorkTime = 0f;
                        // Cooldown starts only when the work ends; any time the work overshot in
                        // that frame is dropped.
                        boost.RemainingCooldownTime = BoostCooldownTime[pair.Key];
                    }
                }
                else if (boost.RemainingCooldownTime > 0f)
                {
                    // Clamped at 0 so that isReadyToUse turns true once the cooldown runs out.
                    boost.RemainingCooldownTime = Mathf.Max(0f, boost.RemainingCooldownTime - AppTimer.I.gameDTime);
                }
            }
        }
    }
}
