using System.Linq;
using Play;
using TimeManagerEngine;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class LevelRuleTests
    {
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
                Assert.Equal(ActionType.Act_Obj_Build, logic.GetAvailableAction(Make(ObjectType.Obj_Farm02, 13, 1)));
                Farm farm = (Farm)Make(ObjectType.Obj_Farm03, 4);
                Assert.Equal(ActionType.Act_Obj_Work, logic.GetAvailableAction(farm));
                farm.Plant();
                Assert.Equal(ActionType.Act_None, logic.GetAvailableAction(farm));
                Assert.Equal(ActionType.Act_None, logic.GetAvailableAction(Make(ObjectType.Obj_Mill02, 5)));

                game.Do("click Obj_House01");
                BaseObject house = Driver.Find("Obj_House01").GetComponent<BaseObject>();
                Assert.Equal(ActionType.Act_None, logic.GetAvailableAction(house));
                Assert.Equal(ActionType.Act_Obj_Upgrade, logic.GetAvailableAction(house, true));
            }
        }

        [Fact]
        public void CostsAndRewardsComeFromTheTable()
        {
            using (TestGame game = LevelTests.Level(8))
            {
                ObjectsDataManager data = ObjectsDataManager.I;
                ResourcesAmount upgrade = GameLogicManager.I.GetResourcesAmountForAction(ActionType.Act_Obj_Upgrade, Driver.Find("Obj_House01").GetComponent<BaseMapObject>());
                Assert.Equal(10, upgrade.wood);
                Assert.Equal(3, upgrade.stone);
                Assert.Equal(1, upgrade.worker);
                Assert.Equal(1, data.GetReward(ObjectType.Obj_FiremanHouse01, ActionType.Act_Obj_Build).fireman);
                Assert.Equal(2, data.GetReward(ObjectType.Obj_Quarry01, ActionType.Act_Res_Product).stone);
                Assert.Equal(6, data.GetAltarReward(ObjectType.Res_Wood).wood);
                Assert.Equal(10, data.GetProductionTime(ObjectType.Obj_Mill01));
                Assert.Equal(3f, GameLogicManager.I.GetActionTime(ActionType.Act_Obst_Remove, Driver.Find("Obst_Wood02").GetComponent<BaseMapObject>()));

                // A two-worker obstacle gives its reward once for each worker.
                game.Do("click Obj_House01", "wait 12", "click Obst_Wood02", "wait 10");
                Assert.Equal(3 + 4, Player.I.ResourcesHave.wood);
            }
        }

        [Fact]
        public void StarsAreLostAtEachTimeLimit()
        {
            using (TestGame game = LevelTests.Level(1))
            {
                int[] limits = { TaskManager.I.endCodtitionAmount03, TaskManager.I.endCodtitionAmount02, TaskManager.I.endCodtitionAmount01 };
                float started = Time.time;
                for (int i = 0; i < 3; i++)
                {
                    Engine.RunUntil(() => Time.time - started > limits[i] - 2, 400);
                    Assert.Equal(3 - i, Player.I.currStarsAmount);
                    game.Do("wait 3");
                    Assert.Equal(2 - i, Player.I.currStarsAmount);
                }
                Assert.DoesNotContain("TimerPanel/TimeFill", game.Show());
            }
        }

        [Fact]
        public void TasksCountEveryVariantOfTheirObjects()
        {
            using (TestGame game = LevelTests.Level(12))
            {
                TaskManager tasks = TaskManager.I;
                GameLogicManager.I.RaiseObjectDestroyed(Make(ObjectType.Obst_Stone03, 15));
                Assert.Equal(1, tasks.taskHaveAmount[0]);
                GameLogicManager.I.RaiseObjectDestroyed(Make(ObjectType.Obst_Stone01, 14));
                Assert.Equal(2, tasks.taskHaveAmount[0]);
                Player.I.AddResources(new ResourcesAmount { food = 4 }, Vector3.zero);
                Assert.Equal(4, tasks.taskHaveAmount[2]);
                Player.I.DecreaseResources(new ResourcesAmount { food = 1 }, Vector3.zero);
                Assert.Equal(3, tasks.taskHaveAmount[2]);
                Assert.Equal(0, tasks.taskHaveAmount[1]);
            }
            using (TestGame game = LevelTests.Level(10))
            {
                game.Do("click Obj_Farm02", "wait 10");
                Assert.Equal(1, TaskManager.I.taskHaveAmount[0]);
                Assert.False(Driver.Find("Obj_Farm02").GetComponent<Farm>().isDestroyed);
            }
        }
    }
}
