/*
 * End-to-end tests for special level pieces: objects that must be restored, obstacles that only a
 * matching unit opens, gremlins and chests, path points that portals, cableways and obstacles
 * block, and units that travel by portal or cableway. Obj and Point look objects up by name and
 * path points up by id. LongestStep samples a unit's movement frame by frame so a test can tell a
 * jump from walking. Each level runs in its own using block, and some checks call CalculatePath on
 * PathGraph.I directly instead of clicking.
 */
using System.Collections.Generic;
using System.Linq;
using Play;
using TimeManagerEngine;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class SpecialTests
    {
        private static T Obj<T>(string name) where T : Component
        {
            return LevelTests.Obj<T>(name);
        }

        private static PathPoint Point(int id)
        {
            return PathGraph.I.GetPathPointById(id);
        }

        // The largest step a unit makes in one frame while the game runs for the given time.
        private static float LongestStep(TestGame game, Component unit, float seconds)
        {
            float longest = 0;
            // The loop takes about 30 samples per second of play, so 2.5 s gives about 75 samples
            // of 0.03 s each.
            for (float t = 0; t < seconds; t += 1f / 30)
            {
                Vector3 before = unit.transform.position;
                game.Do("wait 0.03");
                longest = Mathf.Max(longest, Vector3.Distance(before, unit.transform.position));
            }
            return longest;
        }

        [Fact]
        public void J21_SpecialObjectsAreRestoredAndObstaclesOpenedByTheirUnits()
        {
            using (TestGame game = LevelTests.Level(14))
            {
                // Before the well is restored, clicking the garden tree only shows the no-well
                // panel.
                game.Do("click Obj_GardenTree");
                Assert.Contains("NoWellPanel: text \"There is no working well\"", game.Show());
                // The water column and the cableway are restored within these 14 s. After that, a
                // tree click sends a fireman with a bucket, and 12 s later the tree is whole and
                // the first three tasks each count 1.
                game.Do("wait 2", "click Obj_WaterColumn", "click Obj_Cableway", "wait 14");
                Assert.False(Obj<WaterColumn>("Obj_WaterColumn").isDestroyed);
                Assert.True(Obj<Cableway>("Obj_Cableway#2").isRestore);
                game.Do("click Obj_GardenTree", "wait 5");
                Assert.Contains("Fireman(Clone)/Model/Bucket: sprite bucket", game.Show());
                game.Do("wait 7");
                Assert.Equal(GardenTree.State.tree, Obj<GardenTree>("Obj_GardenTree").state);
                Assert.Equal(new[] { 1, 1, 1 }, TaskManager.I.taskHaveAmount.Take(3));
            }
            using (TestGame game = LevelTests.Level(15))
            {
                // The fireman opens the fern with his pipe; 4 s later both the troll and the fern
                // are gone.
                game.Do("click Obst_Troll", "click Obst_Fern01", "wait 1.3");
                Assert.Contains("Fireman(Clone)/Model/Pipe: sprite pipe", game.Show());
                Assert.Contains("Obst_Fern01(Clone)/Sprite: sprite fern_opened", game.Show());
                game.Do("wait 4");
                Assert.Null(Driver.Find("Obst_Troll"));
                Assert.Null(Driver.Find("Obst_Fern01"));
                // Clicking Obst_Slepyhead ends with its dragon showing the flying sprite.
                game.Do("wait 3", "click Obst_Slepyhead", "wait 8");
                Assert.Contains("Obst_Slepyhead(Clone)/Pivot/FlyDragon: sprite dragon_fly", game.Show());
                Assert.Equal(new[] { 1, 1 }, TaskManager.I.taskHaveAmount.Take(2));
            }
            using (TestGame game = LevelTests.Level(17))
            {
                // Restoring the magic tree plays the seed effect. Once the altar is served, the
                // tower shows its signal fire and a food pickup appears whose creator is the
                // altar; collecting it brings food to 6.
                game.Do("click Obj_MagicTree", "click Obj_Tower", "wait 6.5");
                Assert.True(Obj<MagicTree>("Obj_MagicTree").isRestore);
                Assert.True(Object.FindObjectOfType<EffectSeed>().IsPlaying);
                game.Do("wait 2", "click Obj_Altar", "wait 9");
                Assert.Contains("Obj_Tower(Clone)/Signal: sprite signal_fire", game.Show());
                Assert.Equal(ObjectType.Obj_Altar, Obj<Obstacle>("Res_Food").creator);
                game.Do("click Res_Food", "wait 5");
                Assert.Contains("ResourcesPanel/Food: text \"6\"", game.Show());
                Assert.Equal(new[] { 1, 1, 1, 6 }, TaskManager.I.taskHaveAmount.Take(4));
            }
        }

        [Fact]
        public void J22_GremlinsAreChasedAwayAndChestsLooted()
        {
            using (TestGame game = LevelTests.Level(19))
            {
                // Clearing Obst_Wood01 does not bring a gremlin at once. None shows right after
                // the click or 2.5 s after the wood is gone, but one stands at point 9 a second
                // later.
                game.Do("wait 4", "click Obst_Wood01");
                Assert.Null(Driver.Find("Gremlin"));
                // RunUntil steps frame by frame, for up to 10 s of game time, until the wood is
                // gone.
                Assert.True(TestGame.RunUntil(() => Driver.Find("Obst_Wood01") == null, 10));
                game.Do("wait 2.5");
                Assert.Null(Driver.Find("Gremlin"));
                game.Do("wait 1");
                Gremlin gremlin = Obj<Gremlin>("Gremlin");
                Assert.Equal(9, gremlin.ObjectPathPoint.PointID);
                Vector3 seen = gremlin.transform.position;
                // Clicking the gremlin makes it move and makes it the fireman's target. Once it is
                // destroyed, the fireman is free and no enemy instance remains.
                game.Do("wait 1", "click Gremlin", "wait 1");
                Assert.NotEqual(seen, gremlin.transform.position);
                Fireman fireman = Object.FindObjectOfType<Fireman>();
                Assert.Same(gremlin, fireman.target);
                Assert.True(TestGame.RunUntil(() => gremlin == null, 10));
                Assert.True(fireman.IsFree);
                Assert.Empty(EnemyManager.I.enemyInstances);
            }
            using (TestGame game = LevelTests.Level(12))
            {
                // The chest is not there at 3.5 s. Two clicks later it has moved past x 500 but
                // still has its button, and no food has been given.
                game.Do("wait 3.5");
                Assert.Null(Driver.Find("Chest"));
                game.Do("wait 1.5", "click Chest/Body", "click Chest/Body", "wait 0.5");
                Assert.True(Driver.Find("Chest").transform.position.x > 500);
                Assert.Contains("Chest(Clone)/Body: button", game.Show());
                Assert.Equal(0, Player.I.ResourcesHave.food);
                // Its passes done, it hides its button at its spawn point and goes from there.
                Chest chest = Object.FindObjectOfType<Chest>();
                Assert.True(TestGame.RunUntil(() => !chest.uiItem.gameObject.activeSelf, 5));
                Vector3 leaving = chest.transform.position;
                game.Do("wait 0.05");
                Assert.Equal(leaving, chest.transform.position);
                game.Do("wait 0.1");
                Assert.Null(Driver.Find("Chest"));
            }
            using (TestGame game = LevelTests.Level(12))
            {
                // Three clicks loot the chest: it vanishes at once, leaves 3 to 6 gems and no
                // enemy entry.
                game.Do("wait 5", "click Chest/Body", "click Chest/Body", "click Chest/Body", "wait 0.1");
                Assert.Null(Driver.Find("Chest"));
                Assert.InRange(Player.I.ResourcesHave.gem, 3, 6);
                Assert.Empty(EnemyManager.I.enemies);
            }
        }

        [Fact]
        public void ClosedPortalsCablewaysTrollsAndBeesBlockPaths()
        {
            using (TestGame game = LevelTests.Level(13))
            {
                // Before the portal is restored, no route leads from 6 to 15. Restoring one portal
                // activates its partner and frees point 14, and the route then passes through 14.
                Assert.True(Point(2).IsObstaclePoint && Point(14).IsDeactivatedPortalPoint);
                Assert.Equal(PathPointToFind.PNT_NO_WAY, PathGraph.I.CalculatePath(Point(6), Point(15)).length);
                Obj<Portal>("Obj_Portal").Restore();
                Assert.True(Obj<Portal>("Obj_Portal#2").isActivated);
                Assert.False(Point(14).IsObstaclePoint);
                Assert.Equal(new[] { 6, 1, 2, 14, 15 }, PathGraph.I.CalculatePath(Point(6), Point(15)).Select(p => p.PointID));
            }
            using (TestGame game = LevelTests.Level(14))
            {
                // Restoring the second cableway repairs point 12 and frees point 14.
                Assert.True(Point(12).IsBrokenCablewayPoint && Point(14).IsObstaclePoint);
                Obj<Cableway>("Obj_Cableway#2").Restore();
                Assert.True(Point(12).IsRepairedCablewayPoint && !Point(14).IsObstaclePoint);
            }
            using (TestGame game = LevelTests.Level(20))
            {
                Assert.True(Point(8).IsObstaclePoint && Point(9).IsObstaclePoint);
                // Points 8 and 9 hold obstacles, so the route from 6 to 10 avoids both.
                Assert.DoesNotContain(PathGraph.I.CalculatePath(Point(6), Point(10)), p => p.PointID == 8 || p.PointID == 9);
            }
        }

        [Fact]
        public void UnitsTravelThroughPortalsAndCableways()
        {
            using (TestGame game = LevelTests.Level(13))
            {
                game.Do("click Obj_Portal", "wait 8.5");
                Unit wizard = Obj<Unit>("Wizard");
                game.Do("click Obj_DeadTree");
                // A single frame step over 400 can only be a jump, so the wizard crossed by portal
                // and ended at point 15.
                Assert.True(LongestStep(game, wizard, 2.5f) > 400);
                Assert.Equal(15, wizard.ObjectPathPoint.PointID);
            }
            using (TestGame game = LevelTests.Level(14))
            {
                Obj<Cableway>("Obj_Cableway").Restore();
                Obj<WaterColumn>("Obj_WaterColumn").Restore();
                game.Do("click Obj_GardenTree", "wait 3.5");
                Fireman fireman = Object.FindObjectOfType<Fireman>();
                // With the cableway and water column restored, the fireman has water by 3.5 s and
                // then jumps by cableway to a positive x.
                Assert.True(fireman.haveWater);
                Assert.True(LongestStep(game, fireman, 2f) > 400);
                Assert.True(fireman.transform.position.x > 0);
            }
        }
    }
}
