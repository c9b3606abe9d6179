/*
 * End-to-end tests that open levels through LevelTests.Level, drive them with play's text commands
 * such as click, wait and pinch, and read the scene back from the text that Show returns. They
 * check boost timing and cooldowns, award popups and saving, the step-by-step tutorial and its
 * switch, world-specific looks and camera zoom, and which awards a finish earns. State lives in
 * singletons such as Player.I, BoostsManager.I and TimerPanel.I, so each using block disposes its
 * game before the next one opens.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using braneLio;
using Play;
using TimeManagerEngine;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class PlayExtrasTests
    {
        /// <summary>
        /// Opens a level without starting it and turns the tutorial on before the start panel is
        /// confirmed. The tutorial must not show while the start message is still up; it is
        /// expected only after that message is closed.
        /// </summary>
        private static TestGame Tutorial(int level)
        {
            TestGame game = LevelTests.Level(level, start: false);
            Player.I.TutorialEnabled = true;
            game.Do("wait 1.5", "click StartPanel/OK", "wait 1.5");
            Assert.DoesNotContain("TutorialLevel", game.Show());
            game.Do("click StartMessage/OK", "wait 0.5");
            return game;
        }

        [Fact]
        public void J23_BoostsWorkThenCoolDownAndFreezeStopsTheTimer()
        {
            using (TestGame game = LevelTests.Level(9))
            {
                // One second after use, the speed boost has doubled the movement coefficient,
                // shows its active sprite, and its work-time bar reads just under full.
                game.Do("click BoostMovementSpeed", "wait 1");
                Assert.Equal(2f, BoostsManager.I.MovementSpeedCoeff);
                Assert.Contains("BoostMovementSpeed/Active: sprite boost_active", game.Show());
                Assert.Matches("BoostMovementSpeed/WorkTime: .* progress 0\\.9", game.Show());
                // After 20 more seconds the boost has ended: the coefficient is back to 1 and the
                // cooldown line shows. A click during cooldown starts nothing, and 40 seconds
                // later the boost is ready again.
                game.Do("wait 20");
                Assert.Equal(1f, BoostsManager.I.MovementSpeedCoeff);
                Assert.Contains("BoostMovementSpeed/CooldownLine", game.Show());
                game.Do("click BoostMovementSpeed", "wait 1");
                Assert.False(BoostsManager.I.boosts[BoostsManager.BoostType.MovementSpeed].isWorking);
                game.Do("wait 40");
                Assert.True(BoostsManager.I.boosts[BoostsManager.BoostType.MovementSpeed].isReadyToUse);

                // The fill is sampled before the freeze. It must be unchanged 5 s into the freeze
                // and lower 12 s after that, so the fill drops while time runs.
                float fill = TimerPanel.I.TimeProgresFill.fillValue;
                game.Do("click BoostFreezeTime", "wait 5");
                Assert.Equal(fill, TimerPanel.I.TimeProgresFill.fillValue);
                game.Do("wait 12");
                Assert.True(TimerPanel.I.TimeProgresFill.fillValue < fill);
            }
            // In easy mode the freeze boost is not offered, but the work-speed boost is.
            using (TestGame game = LevelTests.Level(9, GameMode.easyMode))
            {
                Assert.DoesNotContain("BoostFreezeTime", game.Show());
                Assert.Contains("BoostWorkSpeed", game.Show());
            }
        }

        [Fact]
        public void J24_AwardsShowOneAtATimeAreListedAtTheFinishAndSaved()
        {
            using (TestGame game = LevelTests.Level(9))
            {
                // Using two boosts earns two awards. The popup shows Rider first and Leader only
                // 3.5 s later, never both at once.
                game.Do("click BoostMovementSpeed", "click BoostWorkSpeed", "wait 0.6");
                Assert.Contains("GameAchievementPanel/Trophy: sprite Rider button", game.Show());
                game.Do("wait 3.5");
                Assert.Contains("GameAchievementPanel/Trophy: sprite Leader button", game.Show());
                TaskManager.I.Edt_ForceWin();
                game.Do("wait 6");
                Assert.Contains("FinishPanel/Trophies/Trophy1: sprite Rider button", game.Show());
                Assert.Contains("FinishPanel/Trophies/Trophy2: sprite Leader button", game.Show());
                // Reloading the profile and still finding a Leader count of 1 is how the test
                // checks that the award was saved.
                PlayerProfile.I.Load();
                Assert.Equal(1, Player.I.achievements[(int)AchievementType.Leader]);
            }
        }

        [Fact]
        public void J25_TutorialRunsStepByStepPausingTheTimerAndCanBeTurnedOff()
        {
            using (TestGame game = Tutorial(1))
            {
                Assert.Contains("TutorialLevel1/Step1/Text: text \"Click the farm", game.Show());
                Assert.True(TimerPanel.I.PauseTimer);
                // Do returns only the output of its own commands. Clicking an object that the
                // current step does not allow produces a takes-no-input message.
                Assert.Contains("Obj_Farm01 takes no input", game.Do("click Obj_Farm01"));
                // Each step advances through its button plus about 8 s of play; by step 3, food
                // stands at 3.
                game.Do("click TutorialLevel1/Step1/Button", "wait 8");
                Assert.Contains("TutorialLevel1/Step2/Text", game.Show());
                game.Do("click TutorialLevel1/Step2/Button", "wait 8");
                Assert.Contains("TutorialLevel1/Step3/Text", game.Show());
                Assert.Equal(3, Player.I.ResourcesHave.food);
                game.Do("click TutorialButton", "wait 0.5");
                Assert.Contains("ConfirmPanel/Body: text \"Turn the tutorial off?\"", game.Show());
                // Confirming removes the tutorial overlay, unpauses the timer and relabels the
                // button to offer turning the tutorial back on.
                game.Do("click ConfirmPanel/Yes", "wait 0.5");
                Assert.False(Player.I.TutorialEnabled);
                Assert.DoesNotContain("TutorialLevel1", game.Show());
                Assert.False(TimerPanel.I.PauseTimer);
                Assert.Contains("TutorialButton/Label: text \"Tutorial on\"", game.Show());
                game.Do("click TutorialButton", "wait 0.5", "click ConfirmPanel/Yes", "wait 0.5");
                // Turning the tutorial back on shows exactly one step text, not a stack of steps.
                Assert.Single(Regex.Matches(game.Show(), "Step./Text"));
            }
            using (TestGame game = Tutorial(12))
            {
                game.Do("wait 4");
                Assert.Contains("TutorialLevel12/Step1/Tip", game.Show());
                // With the tutorial off the timer runs, so after 125 s Star1 is gone from the
                // timer panel.
                game.Do("click TutorialButton", "wait 0.5", "click ConfirmPanel/Yes", "wait 125");
                Assert.DoesNotContain("TimerPanel/Star1", game.Show());
            }
            using (TestGame game = LevelTests.Level(3))
            {
                // Level 3 has no tutorial button at all.
                Assert.DoesNotContain("TutorialButton", game.Show());
            }
        }

        [Fact]
        public void J26_TheLevelLooksLikeItsWorld()
        {
            using (TestGame game = LevelTests.Level(25))
            {
                string shown = game.Show();
                Assert.Contains("Game/Background: sprite bg_world_2", shown);
                Assert.Contains("Game/Background/Particles2: particles", shown);
                Assert.Contains("Game/Environment/EnvObject(Clone): sprite", shown);
                Vector3 cloud = Driver.Find("Cloud1").transform.position;
                game.Do("wait 2");
                // Over 2 s the cloud drifts to a larger x while the elapsed-time label reads 2.
                Assert.True(Driver.Find("Cloud1").transform.position.x > cloud.x);
                Assert.Contains("ElapsedTime: text \"2\"", game.Show());
                PinchToZoomCamera2DTK zoom = Object.FindObjectOfType<PinchToZoomCamera2DTK>();
                game.Do("pinch 200");
                Assert.Matches("LevelCamera: zoom 1\\.[1-9]", game.Show());
                bool done = false;
                // FullZoomOut takes a duration and a callback. Waiting 0.5 s covers the 0.27 s
                // zoom, after which the callback has run and zoom is back at 1.
                zoom.FullZoomOut(0.27f, () => done = true);
                game.Do("wait 0.5");
                Assert.True(done);
                Assert.Equal(1f, zoom.zoom);
            }
        }

        [Fact]
        public void BoostsAreUsedOnlyWhenReadyAndSpeedUnitsWhileWorking()
        {
            using (TestGame game = LevelTests.Level(1))
            {
                BoostsManager boosts = BoostsManager.I;
                // At level start the boost is not ready, so UseBoost does nothing. After LoadData
                // with the shown list, the same call starts the boost and doubles work speed.
                boosts.UseBoost(BoostsManager.BoostType.WorkSpeed);
                Assert.False(boosts.boosts[BoostsManager.BoostType.WorkSpeed].isWorking);
                boosts.LoadData(new System.Collections.Generic.List<int> { 3 });
                boosts.UseBoost(BoostsManager.BoostType.WorkSpeed);
                Assert.Equal(2f, boosts.WorkSpeedCoeff);
                // The boost is still working at 19.9 s and has entered a 40 s cooldown by 20.1 s;
                // the cooldown is compared to whole seconds.
                game.Do("wait 19.9");
                Assert.True(boosts.boosts[BoostsManager.BoostType.WorkSpeed].isWorking);
                game.Do("wait 0.2");
                Assert.Equal(40f, boosts.boosts[BoostsManager.BoostType.WorkSpeed].RemainingCooldownTime, 0);
                // Pausing for 5 s leaves the cooldown at 40, so the cooldown counts down only
                // while the game runs.
                game.Do("click Pause", "wait 5");
                Assert.Equal(40f, boosts.boosts[BoostsManager.BoostType.WorkSpeed].RemainingCooldownTime, 0);
            }
        }

        [Fact]
        public void AFinishEarnsTheExpertAndStoryAwardsItQualifiesFor()
        {
            using (TestGame game = LevelTests.Level(19))
            {
                // With 3 stars on each of the first four levels, the forced win earns Expert5 and
                // then Reenactor, in that order.
                for (int i = 0; i < 4; i++) Player.I.levelStars[i] = 3;
                TaskManager.I.Edt_ForceWin();
                Assert.Equal(new[] { AchievementType.Expert5, AchievementType.Reenactor }, AchievementManager.I.earnedList);
                // The wait lets the finish sequence play out before the game is disposed.
                game.Do("wait 6");
            }
            using (TestGame game = LevelTests.Level(20))
            {
                // Winning after 85 s of play earns Architect and nothing else.
                game.Do("wait 85");
                TaskManager.I.Edt_ForceWin();
                Assert.Equal(new[] { AchievementType.Architect }, AchievementManager.I.earnedList);
                game.Do("wait 6");
            }
        }
    }
}
