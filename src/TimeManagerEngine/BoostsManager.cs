using System;
using System.Collections.Generic;

namespace TimeManagerEngine
{
    public class BoostsManager : wqLocalSingletonBehaviour<BoostsManager>
    {
        public enum BoostType
        {
            None,
            FreezeTime,
            MovementSpeed,
            WorkSpeed
        }

        public class Boost
        {
            public bool isAvailable;
            public bool isReadyToUse;
            public bool isWorking;
            public float RemainingCooldownTime;
            public float remainingWorkTime;
        }

        public static Dictionary<BoostType, float> BoostCooldownTime = new Dictionary<BoostType, float>();
        public static Dictionary<BoostType, float> BoostWorkTime = new Dictionary<BoostType, float>();

        public event Action<BoostType> event_boostUsed;

        public Dictionary<BoostType, Boost> boosts = new Dictionary<BoostType, Boost>();

        private float movementSpeedCoeff = 1f;
        private float workSpeedCoeff = 1f;

        public float MovementSpeedCoeff
        {
            get { return movementSpeedCoeff; }
        }

        public float WorkSpeedCoeff
        {
            get { return workSpeedCoeff; }
        }

        public void UseBoost(BoostType type)
        {
            throw new NotImplementedException("issue #7: start the boost if it is ready, then run its work time and cooldown");
        }

        public void LoadData(List<int> availableBoosts)
        {
            throw new NotImplementedException("issue #7: set up the boosts of the level, the listed ones available");
        }
    }
}
