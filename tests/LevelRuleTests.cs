/*
 * Checks game rules on a running level: the action GetAvailableAction offers for an object of a
 * given kind and state, the reward from an obstacle that takes two workers, and how task counters
 * follow destroyed objects and resource changes. Most objects are made directly through Make
 * instead of by playing.
 */
using System.Linq;
using Play;
using TimeManagerEngine;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class LevelRuleTests
    {
        /// <summary>
        /// Creates an object of the given type at the path point with that id. Only the type, the
        /// point and info1 vary between calls; the other arguments are the same every time.
        /// </summary>
        private static BaseMapObject Make(ObjectType type, int point, int info1 = 0)
        {
            return ObjectsManager.I.CreateObject(type, PathGraph.I.GetPathPointById(point), Vector3.zero, 99, info1, 0, ObjectType.Obj_Mill01, null);
        }

        [Fact]
        public void AvailableActionFollowsTheObjectsKindAndState()
        {
            using (TestGame game = LevelTests.Level(8))
            {
                GameLogicManager logic = GameLogicManager.I;
                Assert.Equal(ActionType.Act_Obj_Build, logic.GetAvailableAction(Driver.Find("Obj_BuildingPlace").GetComponent<BaseObject>()));
                Assert.Equal(ActionType.Act_Obj_Upgrade, logic.GetAvailableAction(Driver.Find("Obj_House01").GetComponent<BaseObject>()));
                Assert.Equal(ActionType.Act_Obst_Remove, logic.GetAvailableAction(Make(ObjectType.Obst_Swamp02, 15)));
                Assert.Equal(ActionType.Act_Res_Take, logic.GetAvailableAction(Make(ObjectType.Res_Gem, 14)));
                // This farm is made with info1 = 1, and the rule gives Build for it.
                Assert.Equal(ActionType.Act_Obj_Build, logic.GetAvailableAction(Make(ObjectType.Obj_Farm02, 13, 1)));
                Farm farm = (Farm)Make(ObjectType.Obj_Farm03, 4);
                Assert.Equal(ActionType.Act_Obj_Work, logic.GetAvailableAction(farm));
                // Plant changes the farm's state, so the same object that offered Work now offers
                // no action.
                farm.Plant();
                Assert.Equal(ActionType.Act_None, logic.GetAvailableAction(farm));
                Assert.Equal(ActionType.Act_None, logic.GetAvailableAction(Make(ObjectType.Obj_Mill02, 5)));

                // Once the house has been clicked it offers no action, but passing true as the
                // second argument still returns Upgrade.
                game.Do("click Obj_House01");
                BaseObject house = Driver.Find("Obj_House01").GetComponent<BaseObject>();
                Assert.Equal(ActionType.Act_None, logic.GetAvailableAction(house));
                Assert.Equal(ActionType.Act_Obj_Upgrade, logic.GetAvailableAction(house, true));
            }
        }

        [Fact]
        public void ATwoWorkerObstacleGivesItsRewardForEachWorker()
        {
            using (TestGame game = LevelTests.Level(8))
            {
                // The clicks run in order with their waits: the house gets 12 s, then the obstacle
                // gets 10 s, before the wood is counted.
                game.Do("click Obj_House01", "wait 12", "click Obst_Wood02", "wait 10");
                Assert.Equal(3 + 4, Player.I.ResourcesHave.wood);
            }
        }

        [Fact]
        public void TasksCountEveryVariantOfTheirObjects()
        {
            using (TestGame game = LevelTests.Level(12))
            {
                TaskManager tasks = TaskManager.I;
                // Stone03 and Stone01 both count toward task 0, so each variant of the stone adds
                // one.
                GameLogicManager.I.RaiseObjectDestroyed(Make(ObjectType.Obst_Stone03, 15));
                Assert.Equal(1, tasks.taskHaveAmount[0]);
                GameLogicManager.I.RaiseObjectDestroyed(Make(ObjectType.Obst_Stone01, 14));
                Assert.Equal(2, tasks.taskHaveAmount[0]);
                Player.I.AddResources(new ResourcesAmount { food = 4 }, Vector3.zero);
                Assert.Equal(4, tasks.taskHaveAmount[2]);
                // Task 2 follows the food held: adding 4 gives 4, and taking away 1 gives 3.
                Player.I.DecreaseResources(new ResourcesAmount { food = 1 }, Vector3.zero);
                Assert.Equal(3, tasks.taskHaveAmount[2]);
                Assert.Equal(0, tasks.taskHaveAmount[1]);
            }
            using (TestGame game = LevelTests.Level(10))
            {
                // On level 10, working the farm counts toward task 0 without destroying the farm.
                game.Do("click Obj_Farm02", "wait 10");
                Assert.Equal(1, TaskManager.I.taskHaveAmount[0]);
                Assert.False(Driver.Find("Obj_Farm02").GetComponent<Farm>().isDestroyed);
            }
        }
    }
}
