using System;

namespace TimeManagerEngine
{
    public class GameLogicManager : wqLocalSingletonBehaviour<GameLogicManager>
    {
        public event Action<BaseObject> event_afterObjectCreated;
        public event Action<BaseObject> event_beforeObjectDestroyed;

        public ActionType GetAvailableAction(BaseObject obj, bool forInfo = false)
        {
            throw new NotImplementedException("issue #5: the action the object offers now, by its type and state");
        }

        public ResourcesAmount GetResourcesAmountForAction(ActionType action, BaseMapObject obj)
        {
            throw new NotImplementedException("issue #5: the resources the action on the object costs");
        }

        public ResourcesAmount GetReward(ActionType action, BaseMapObject obj)
        {
            throw new NotImplementedException("issue #5: the resources the action on the object gives");
        }

        public ResourcesAmount GetWorkersAmountForAction(BaseObject obj, ActionType action)
        {
            throw new NotImplementedException("issue #5: the workers of each kind the action on the object needs");
        }

        public bool CheckIfActionCanBeDone(ActionType action, BaseBuilding building)
        {
            throw new NotImplementedException("issue #5: whether the player has the resources and workers for the action on the building");
        }

        public void OnLevelStart()
        {
            throw new NotImplementedException("issue #5: finish loading the level and start the game logic");
        }
    }
}
