/*
 * Plays levels of the Game_temp scene from a new profile. Level writes the level number, mode and
 * tutorial setting into the Player singleton, starts the scene and, unless told not to, clicks
 * through the start panel and the start message. The tests then follow the level's flow: the
 * opening panel and dialog, workers sent to obstacles and building places, the panels for missing
 * resources and blocked ways, production, finishing with stars, the star timer and the pause menu.
 */
using System.Linq;
using Play;
using TimeManagerEngine;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class LevelTests
    {
        // Opens level n on a new profile and starts it as the player does.
        public static TestGame Level(int n, GameMode mode = GameMode.classicMode, bool start = true)
        {
            // The profile is set up after the TestGame is created and before Start, so all of it
            // is in place when the scene loads. The current level and the highest open level are
            // both n.
            var game = new TestGame();
            Player.I.AddPlayer("Ann");
            Player.I.MaxAvailableLevel = n;
            Player.I.CurrentLevel = n;
            Player.I.TutorialEnabled = false;
            Player.I.ChangeGameMode(mode);
            game.Start("Game_temp");
            // Each panel gets 1.5 s before its OK is clicked. The final 0.1 s moves the running
            // level on a little before the caller's own commands.
            if (start) game.Do("wait 1.5", "click StartPanel/OK", "wait 1.5", "click StartMessage/OK", "wait 0.1");
            return game;
        }

        /// <summary>
        /// Returns a component of an object found by name through Driver.Find.
        /// </summary>
        public static T Obj<T>(string name) where T : Component
        {
            return Driver.Find(name).GetComponent<T>();
        }

        [Fact]
        public void J15_LevelOpensWithItsTasksAndStartsOnOk()
        {
            // start is false, so the start panel stays up, and while it is up the game time scale
            // is 0.
            using (TestGame game = Level(3, start: false))
            {
                game.Do("wait 1.5");
                string shown = game.Show();
                Assert.Contains("StartPanel/Title: text \"Level 3\"", shown);
                Assert.Contains("StartPanel/StartText: text \"Level 3 in the green valley", shown);
                Assert.Contains("StartPanel/Picture: sprite sp_world01", shown);
                Assert.Contains("StartPanel/Task1/Text: text \"Build workers' hut (level 1) (1)\"", shown);
                Assert.Contains("StartPanel/Task2/Text: text \"Remove stone (2)\"", shown);
                Assert.Equal(0f, AppTimer.I.gameTimeScale);
                game.Do("click StartPanel/OK", "wait 1.5");
                Assert.Contains("StartMessage/Text", game.Show());
                // Elapsed time reads 2 after the 2 s wait, although 3 s of waits came before it
                // while the panels were open. The game clock counts only once the start message is
                // closed and the time scale is 1.
                game.Do("click StartMessage/OK", "wait 2");
                Assert.Equal(1f, AppTimer.I.gameTimeScale);
                Assert.Contains("ElapsedTime: text \"2\"", game.Show());
                Assert.Contains("playing music_game_3", game.Show());
            }
        }

        [Fact]
        public void J15_ALevelsDialogComesBeforeTheStartMessage()
        {
            // On level 7 a dialog opens after the start panel in place of the start message. While
            // the dialog is up, map objects refuse clicks, and the message appears only after both
            // pages.
            using (TestGame game = Level(7, start: false))
            {
                game.Do("wait 1.5", "click StartPanel/OK", "wait 1.5");
                Assert.Contains("DialogLevel7(Clone)/Page1/Text: text \"The old mill", game.Show());
                Assert.DoesNotContain("StartMessage", game.Show());
                Assert.Contains("Obj_BuildingPlace takes no input", game.Do("click Obj_BuildingPlace"));
                game.Do("click Page1/Next", "click Page2/Next", "wait 0.5");
                Assert.Contains("StartMessage/Text", game.Show());
            }
        }

        [Fact]
        public void J16_ClickedObjectsAreRemovedAndBuiltByWalkingWorkers()
        {
            // Hovering over the building place shows its info panel with a need of 6.
            using (TestGame game = Level(3))
            {
                game.Do("hover Obj_BuildingPlace");
                Assert.Contains("InfoPanel2/Title: text \"Place for a workers' hut\"", game.Show());
                Assert.Contains("Need/Icon2/Value2: text \"6\"", game.Show());
                game.Do("click Obst_Stone01", "wait 1");
                // One second after the click a worker exists. The x bound only checks where it is,
                // not how far it has walked.
                Worker worker = Object.FindObjectOfType<Worker>();
                Assert.True(worker.transform.position.x > -600);
                Assert.Contains("Worker(Clone)/Model: sprite unit_worker", game.Show());
                game.Do("wait 1.5");
                Assert.Contains("WorkPanel(Clone)/Time: text \"00:0", game.Show());
                game.Do("wait 4");
                Assert.Equal(2, Player.I.ResourcesHave.stone);
                // Resources are Obstacle components too (the mine's gem below is found that way),
                // so the count filters by IsObstacle to leave the one real obstacle.
                Assert.Single(Object.FindObjectsOfType<Obstacle>(), o => o.IsObstacle);
                game.Do("click Obj_BuildingPlace", "wait 15");
                // The built house is the second Obj_House01 in the scene. It replaces the building
                // place and brings a second worker.
                Assert.NotNull(Driver.Find("Obj_House01#2"));
                Assert.Null(Driver.Find("Obj_BuildingPlace"));
                Assert.Equal(2, Object.FindObjectsOfType<Worker>().Length);
                Assert.Equal(2, Player.I.ResourcesHave.worker);
            }
        }

        [Fact]
        public void J16_MissingResourcesAndBlockedWaysShowTheirPanels()
        {
            using (TestGame game = Level(50))
            {
                // On level 50 the stone cannot be reached, so clicking it shows the no-way panel.
                game.Do("click Obst_Stone01");
                Assert.Contains("NoWayPanel: text \"There is no way there\"", game.Show());
                // Subtracts a copy of everything the player holds, passed through ResetWorkers, so
                // the pit can no longer be paid for. Its panel then shows the 4 it needs, and no
                // worker gets it as a target.
                Player.I.DecreaseResources(new ResourcesAmount(Player.I.ResourcesHave).ResetWorkers(), Vector3.zero);
                game.Do("wait 3", "click Obst_Pit01");
                Assert.Contains("NoResourcesPanel1/Icon1/Value1: text \"4\"", game.Show());
                Assert.Null(Object.FindObjectOfType<Worker>().target);
            }
        }

        [Fact]
        public void J17_ProductionBuildingsProduceGoodsToCollect()
        {
            using (TestGame game = Level(9))
            {
                game.Do("wait 12");
                // The gem is found as the Obstacle whose creator is the mine. First throws if the
                // mine has made none in the 12 s.
                Obstacle gem = Object.FindObjectsOfType<Obstacle>().First(o => o.creator == ObjectType.Obj_Mine01);
                Assert.Equal(ObjectType.Res_Gem, gem.ObjectType);
                game.Do("click Res_Gem", "wait 5");
                Assert.Equal(1, Player.I.ResourcesHave.gem);
                Assert.Contains("ResourcesPanel/Gem: text \"1\"", game.Show());
            }
            using (TestGame game = Level(11))
            {
                // The place is clicked first, then the mill; 12.5 s later the mill stands as
                // Obj_Mill02 with the humorist icon.
                game.Do("click Obj_BuildingPlace#2", "click Obj_Mill01", "wait 12.5");
                Assert.Contains("Obj_Mill02(Clone)/HumoristIcon: sprite humorist_icon", game.Show());
                // A level 2 mill takes 8 s for its food; its humorist halves the time.
                game.Do("click Obj_Mill02", "wait 5");
                // Four seconds of work fit into the 5 s wait with 1 s to spare.
                Assert.Contains("Obj_Mill02(Clone)/Res_Food", game.Show());
            }
        }

        [Fact]
        public void J18_FinishedTasksShowTheFinishPanelAndSaveTheStars()
        {
            using (TestGame game = Level(2))
            {
                // Removing both woods takes the removal task off the list, but the gathering task
                // stays until the wood resource is collected.
                game.Do("click Obst_Wood01", "click Obst_Wood01#2", "wait 12");
                Assert.DoesNotContain("Remove wood (2)", game.Show());
                Assert.Contains("Gather wood (1)", game.Show());
                game.Do("click Res_Wood", "wait 8");
                string shown = game.Show();
                Assert.Contains("FinishPanel/Star3: sprite finish_star", shown);
                Assert.Contains("FinishPanel/Expert/Continue", shown);
                // levelStars is indexed from zero, so level 2's three stars are at index 1.
                // Finishing the level also opens level 3.
                Assert.Equal(3, Player.I.levelStars[1]);
                Assert.Equal(3, Player.I.MaxAvailableLevel);
                // Restart reloads Game_temp on the same level, which the start panel's title
                // shows.
                game.Do("click Expert/Restart", "wait 2");
                Assert.Equal("Game_temp", Engine.ActiveScene);
                Assert.Contains("StartPanel/Title: text \"Level 2\"", game.Show());
            }
        }

        [Fact]
        public void J19_TheTimerTakesStarsInClassicModeOnly()
        {
            using (TestGame game = Level(1))
            {
                // The limits run from the third condition amount to the first, the order in which
                // the stars are checked below.
                int[] limits = { TaskManager.I.endCodtitionAmount03, TaskManager.I.endCodtitionAmount02, TaskManager.I.endCodtitionAmount01 };
                int waited = 0;
                for (int i = 0; i < 3; i++)
                {
                    // Each pass waits until 2 s before the limit and checks the stars, then waits
                    // 3 s more to reach 1 s past the limit; waited holds the total time so far.
                    // With limits of 60, 90 and 120: waits of 58 and 3 reach 61, then 90 - 2 - 61
                    // = 27 reaches 88, and 3 more reach 91.
                    game.Do("wait " + (limits[i] - 2 - waited));
                    Assert.Equal(3 - i, Player.I.currStarsAmount);
                    game.Do("wait 3");
                    Assert.Equal(2 - i, Player.I.currStarsAmount);
                    waited = limits[i] + 1;
                }
                // With every star gone, the timer's stars and fill are no longer shown.
                Assert.DoesNotContain("TimerPanel/Star1", game.Show());
                Assert.DoesNotContain("TimerPanel/TimeFill", game.Show());
            }
            using (TestGame game = Level(1, GameMode.easyMode))
            {
                // In easy mode, 121 s later the player still has three stars and the timer still
                // shows them.
                game.Do("wait 121");
                Assert.Equal(3, Player.I.currStarsAmount);
                Assert.Contains("TimerPanel/Star1", game.Show());
            }
        }

        [Fact]
        public void J20_PauseStopsTheGameAndItsExitsAskFirst()
        {
            using (TestGame game = Level(1))
            {
                // Pause sets the game time scale to 0, and Continue puts it back to 1.
                game.Do("click Pause", "wait 0.5");
                Assert.Equal(0f, AppTimer.I.gameTimeScale);
                game.Do("click PausePanel/Continue", "wait 0.5");
                Assert.Equal(1f, AppTimer.I.gameTimeScale);
                game.Do("click Pause", "wait 0.5", "click PausePanel/Menu", "wait 0.5");
                Assert.Contains("ConfirmPanel/Title: text \"Menu\"", game.Show());
                // The mode is changed through the pause menu's settings. Confirming restarts the
                // level in easy mode at its start panel.
                game.Do("click ConfirmPanel/No", "wait 0.5", "click PausePanel/Settings", "wait 0.5", "click Mode", "wait 0.5", "click Easy", "click ModePanel/OK", "wait 0.5");
                Assert.Contains("ConfirmPanel/Title: text \"Change mode\"", game.Show());
                game.Do("click ConfirmPanel/Yes", "wait 2");
                Assert.Equal(GameMode.easyMode, Player.I.SelectedGameMode);
                Assert.Contains("StartPanel/Title", game.Show());
                // The restarted level's music replaces the first one's: no fade until its clip ends.
                AudioSource music = AudioManager.I.GetComponent<AudioSource>();
                float lowest = 1;
                // The loop makes 230 half-second waits, which sample 115 s of the restarted
                // level's music and keep the lowest volume seen. That volume must be 0.4 to two
                // decimals.
                for (int i = 0; i < 230; i++)
                {
                    game.Do("wait 0.5");
                    lowest = Mathf.Min(lowest, music.volume);
                }
                Assert.Equal(0.4f, lowest, 2);
                // Restart and Menu each ask for confirmation first. Yes on Menu leads to the main
                // menu within the 5 s wait.
                game.Do("click StartPanel/OK", "wait 1.5", "click StartMessage/OK", "click Pause", "wait 0.5", "click PausePanel/Restart", "wait 0.5", "click ConfirmPanel/Yes", "wait 2");
                Assert.Contains("StartPanel/Title", game.Show());
                game.Do("click StartPanel/OK", "wait 1.5", "click StartMessage/OK", "click Pause", "wait 0.5", "click PausePanel/Menu", "wait 0.5", "click ConfirmPanel/Yes", "wait 5");
                Assert.Equal("MainMenu", Engine.ActiveScene);
            }
        }
    }
}
