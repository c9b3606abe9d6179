/*
 * Tests the level map and the comics around it. Map writes the highest open level and the stars
 * for each level straight into the stored profile data, then starts MetaMap. State reads an
 * object's current Animator state, so the comic tests can follow panels and captions. The tests
 * cover where Play leads, how comics open and close, what the level spots show, the switch to the
 * bonus map, the cheat key, the rate window, and the scene each comic leads to.
 */
using System.Linq;
using Play;
using TimeManagerEngine;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class MapTests
    {
        // Starts on the map with a profile whose highest open level is maxLevel.
        public static TestGame Map(int maxLevel, params int[] stars)
        {
            var game = new TestGame();
            Player.I.AddPlayer("Ann");
            PlayerData data = PlayerProfile.I.data.ids["Ann"];
            data.maxAvailableLevel = maxLevel;
            // stars is copied from index 0, so stars[i] is the count for level i + 1; later levels
            // keep what the new profile has.
            stars.CopyTo(data.levelStars, 0);
            game.Start("MetaMap").Do("wait 1");
            return game;
        }

        public static string State(string name)
        {
            return Driver.Find(name).GetComponent<Animator>().CurrentStateName;
        }

        [Fact]
        public void J09_PlayOpensComics1TheFirstTimeAndTheMapLater()
        {
            using (TestGame game = MainMenuTests.Menu())
            {
                // The first Play goes through Loader to Comics1; once that comic has been shown,
                // Play leads to the map.
                game.Do("click Play", "wait 1.5");
                Assert.Contains("scene Loader", game.Show());
                game.Do("wait 3");
                Assert.Equal("Comics1", Engine.ActiveScene);
                Engine.LoadScene("MainMenu");
                game.Do("wait 1.5", "click Play", "wait 4.5");
                Assert.Equal("MetaMap", Engine.ActiveScene);
                // Even with comicsShowed[0] cleared, a profile whose highest open level is 2 still
                // goes to the map.
                Player.I.comicsShowed[0] = 0;
                Player.I.MaxAvailableLevel = 2;
                Engine.LoadScene("MainMenu");
                game.Do("wait 1.5", "click Play", "wait 4.5");
                Assert.Equal("MetaMap", Engine.ActiveScene);
            }
        }

        [Fact]
        public void J11_ComicsOpenPanelsInTurnShowCaptionsAndLeaveByTheirRules()
        {
            using (TestGame game = MainMenuTests.Menu())
            {
                game.Do("click Play", "wait 6");
                Assert.Contains("AudioManager: playing music_comics", game.Show());
                // A panel goes from Open to Opened, and on Next from Close to Closed. A Next while
                // the panels are moving takes no input.
                Assert.Equal("Opened", State("Panel1"));
                game.Do("click Next");
                Assert.Equal("Close", State("Panel1"));
                Assert.Equal("Open", State("Panel2"));
                Assert.Contains("Next takes no input", game.Do("click Next"));
                game.Do("wait 1.2");
                Assert.Equal("Closed", State("Panel1"));
                Assert.Equal("Opened", State("Panel2"));
                // With the second panel open, the strip sits at -1600 on X.
                Assert.Equal(-1600f, Driver.Find("Strip").transform.localPosition.x);
                game.Do("click Next", "wait 1.2");
                Assert.Contains("Strip/Panel3/End: text \"The story goes on...\"", game.Show());
                // Next on the last panel loads Loader with MetaMap as the next scene, after which
                // the main menu music plays again.
                game.Do("click Next", "wait 0.1");
                Assert.Equal("Loader", Engine.ActiveScene);
                Assert.Equal("MetaMap", Player.I.NextScene);
                game.Do("wait 5");
                Assert.Contains("AudioManager: playing music_main_menu", game.Show());

                // Comics4 is opened with level 61 as the current level. Its captions take turns,
                // one Shown while the other is Hidden.
                Player.I.CurrentLevel = 61;
                Engine.LoadScene("Comics4");
                game.Do("wait 1");
                Assert.Equal("Shown", State("Page1/Caption1"));
                Assert.Equal("Hidden", State("Page1/Caption2"));
                game.Do("click Next", "wait 0.6");
                Assert.Equal("Hidden", State("Page1/Caption1"));
                Assert.Equal("Shown", State("Page1/Caption2"));
                // The second Next turns to page 2, which takes no input until it has opened; after
                // that, page 1 is gone.
                game.Do("click Next", "wait 0.1");
                Assert.Equal("Show", State("Page2/Caption1"));
                Assert.Equal("Open", State("Page2"));
                Assert.Contains("Next takes no input", game.Do("click Next"));
                game.Do("wait 1.2");
                Assert.Contains("Page2/Caption1: text \"Comic 4, page 2, caption 1.\"", game.Show());
                Assert.DoesNotContain("Page1", game.Show());
                // Skip goes through Loader to the level scene.
                game.Do("click Skip", "wait 0.1");
                Assert.Equal("Loader", Engine.ActiveScene);
                Assert.Equal("Game_temp", Player.I.NextScene);
            }
        }

        [Fact]
        public void J12_SpotsShowLockStarsAndFlagAndOnlyOpenOnesBecomeCurrent()
        {
            using (TestGame game = Map(3, 3, 1, 2))
            {
                string shown = game.Show();
                // Open levels use spot_(stars + 2) and locked ones use spot_1. With stars of 3, 1
                // and 2 for levels 1 to 3, the spots show spot_5, spot_3 and spot_4, and level 4,
                // past the highest open level, shows spot_1.
                Assert.Contains("MainMap/Level1: sprite spot_5 button", shown);
                Assert.Contains("MainMap/Level2: sprite spot_3 button", shown);
                Assert.Contains("MainMap/Level3: sprite spot_4 button", shown);
                Assert.Contains("MainMap/Level4: sprite spot_1 button", shown);
                // The flag marks the current level, and the star children match the level's count.
                Assert.Contains("MainMap/Level3/Flag", shown);
                Assert.Contains("MainMap/Level3/Stars/Star2", shown);
                Assert.DoesNotContain("MainMap/Level3/Stars/Star3", shown);
                // Clicking an open level makes it current and moves the flag there; clicking the
                // locked level 4 leaves level 1 current.
                game.Do("click MainMap/Level1");
                Assert.Equal(1, Player.I.CurrentLevel);
                Assert.Contains("MainMap/Level1/Stars/Star3", game.Show());
                Assert.DoesNotContain("MainMap/Level3/Flag", game.Show());
                game.Do("click MainMap/Level4");
                Assert.Equal(1, Player.I.CurrentLevel);
                Assert.Contains("MainMap/Level1/Flag", game.Show());
                // After 2.2 s the mill decoration is animating and the castle is not.
                game.Do("wait 2.2");
                Assert.True(Driver.Find("Decorations/Mill").GetComponent<Animation>().isPlaying);
                Assert.False(Driver.Find("Decorations/Castle").GetComponent<Animation>().isPlaying);
            }
        }

        [Fact]
        public void J13_SwitchingMapsWaitsForLevel100()
        {
            using (TestGame game = Map(99))
            {
                // Below level 100 the switch only shows a message, and the main map stays
                // selected.
                game.Do("click SwitchMap", "wait 0.5");
                Assert.Contains("MessagePanel/Body: text \"Finish all 100 levels to open the bonus map.\"", game.Show());
                game.Do("click MessagePanel/OK", "wait 0.5");
                Assert.DoesNotContain("MessagePanel", game.Show());
                Assert.Equal(LevelsModeEnum.mainLevels, Player.I.SelectedLevelsMode);
                // At level 100 the switch goes to the bonus map and hides the main map. Its first
                // spot is spot_2, open with no stars, and switching back shows level 100 with
                // spot_2 as well.
                Player.I.MaxAvailableLevel = 100;
                game.Do("click SwitchMap", "wait 0.5");
                Assert.Equal(LevelsModeEnum.bonusLevels, Player.I.SelectedLevelsMode);
                Assert.Contains("BonuseMap/Bonus1: sprite spot_2 button", game.Show());
                Assert.DoesNotContain("MainMap/Level1", game.Show());
                game.Do("click SwitchMap", "wait 0.5");
                Assert.Equal(LevelsModeEnum.mainLevels, Player.I.SelectedLevelsMode);
                Assert.Contains("MainMap/Level100: sprite spot_2 button", game.Show());
            }
        }

        [Fact]
        public void J14_PlayOpensAComicOnceThenTheLevelAndMenuGoesBack()
        {
            using (TestGame game = Map(21))
            {
                game.Do("click Settings", "wait 0.5", "click SettingsPanel/Decline", "wait 0.5", "click Trophies", "wait 0.5");
                Assert.Contains("AchievementsPanel/OK", game.Show());
                game.Do("click AchievementsPanel/OK", "wait 0.5", "click Play", "wait 1");
                Assert.Equal("Loader", Engine.ActiveScene);
                Assert.Equal("Comics2", Player.I.NextScene);
                Engine.LoadScene("MetaMap");
                game.Do("wait 1", "click Play", "wait 1");
                Assert.Equal("Game_temp", Player.I.NextScene);
                Engine.LoadScene("MetaMap");
                game.Do("wait 1", "click Menu", "wait 4.5");
                Assert.Equal("MainMenu", Engine.ActiveScene);
            }
        }

        [Fact]
        public void J14_CheatKeyOOpensAllLevelsOnlyWithCheats()
        {
            // Without the cheat flag, the O key changes nothing.
            using (TestGame game = Map(2))
            {
                game.Do("key O", "wait 0.1");
                Assert.Equal(2, Player.I.MaxAvailableLevel);
            }
            // Globals.CheatsEnabled is static and shared with other tests, so finally sets it back
            // even when an assert fails.
            Globals.CheatsEnabled = true;
            try
            {
                using (TestGame game = Map(2))
                {
                    game.Do("key O", "wait 0.1");
                    Assert.Equal(100, Player.I.MaxAvailableLevel);
                    Assert.Contains("MainMap/Level48: sprite spot_5 button", game.Show());
                    Assert.Contains("MainMap/Level100: sprite spot_3 button", game.Show());
                }
            }
            finally
            {
                Globals.CheatsEnabled = false;
            }
        }

        [Fact]
        public void J14_RateWindowOpensAtTheRateLevelWithNowLaterAndNotNow()
        {
            // At the first rate level the window opens. Now opens the store link, closes the
            // window and sets the profile's rate index to 0.
            using (TestGame game = Map(Player.FIRST_RATE_SHOW))
            {
                PlayerData data = PlayerProfile.I.data.ids["Ann"];
                Assert.Contains("RateTheGame/Body: text \"Do you enjoy the game? Please rate it!\"", game.Show());
                string link = Driver.Find("RateTheGame").GetComponent<RateTheGame>().MacstoreLink;
                Assert.Contains("OpenURL " + link, game.Do("click RateTheGame/Now", "wait 0.5"));
                Assert.DoesNotContain("RateTheGame", game.Show());
                Assert.Equal(0, data.RatePanelLevelIndex);

                // With the index put back, the window shows again with Later, which sets
                // ShowRateLater. One level later, the window does not open again by itself.
                data.RatePanelLevelIndex = Player.FIRST_RATE_SHOW;
                Assert.Contains("RateTheGame/Later", Reload(game));
                game.Do("click RateTheGame/Later", "wait 0.5");
                Assert.True(data.ShowRateLater);
                data.maxAvailableLevel = Player.FIRST_RATE_SHOW + 1;
                Assert.DoesNotContain("RateTheGame", Reload(game));
                // Clearing the static IsShowed flag lets the same run show the window again, this
                // time with NotNow.
                RateTheGame.IsShowed = false;
                Assert.Contains("RateTheGame/NotNow", Reload(game));
                game.Do("click RateTheGame/NotNow", "wait 0.5");
                // NotNow moves the rate index five levels on and clears ShowRateLater. At the
                // first rate level + 1 the window stays shut, and at + 5 it shows NotNow again.
                Assert.Equal(Player.FIRST_RATE_SHOW + 5, data.RatePanelLevelIndex);
                Assert.False(data.ShowRateLater);
                Assert.DoesNotContain("RateTheGame", Reload(game));
                data.maxAvailableLevel = Player.FIRST_RATE_SHOW + 5;
                Assert.Contains("RateTheGame/NotNow", Reload(game));
            }
        }

        /// <summary>
        /// Reloads MetaMap and returns the dump after 1 s, so each check sees the map rebuilt from
        /// the current profile data.
        /// </summary>
        private static string Reload(TestGame game)
        {
            Engine.LoadScene("MetaMap");
            game.Do("wait 1");
            return game.Show();
        }

        [Fact]
        public void ComicsLeadToTheMapOrTheLevelByTheirRules()
        {
            using (TestGame game = Map(1))
            {
                PlayerData data = PlayerProfile.I.data.ids["Ann"];
                foreach (int n in new[] { 3, 6 })
                {
                    Engine.LoadScene("Comics" + n);
                    ComicsController controller = Object.FindObjectOfType<ComicsController>();
                    // Each case reads "highest open level, current level, scene after ChangeScene,
                    // scene after Skip". For example, "49 49 MetaMap Game_temp" means that
                    // ChangeScene leads to the map while Skip leads to the level.
                    var cases = new[] { "1 1 MetaMap MetaMap", "30 30 Game_temp Game_temp", "49 49 MetaMap Game_temp", "100 14 MetaMap Game_temp", "100 100 Game_temp MetaMap" };
                    foreach (string c in cases)
                    {
                        string[] p = c.Split(' ');
                        data.maxAvailableLevel = int.Parse(p[0]);
                        data.currentLevel = int.Parse(p[1]);
                        controller.ChangeScene();
                        Assert.Equal(p[2], Player.I.NextScene);
                        // Only Comics6 is also checked through Skip.
                        if (n != 6) continue;
                        // global:: names the top-level ComicsManager rather than a type of the
                        // same name in an imported namespace.
                        Object.FindObjectOfType<global::ComicsManager>().OnBtnSkipClick();
                        Assert.Equal(p[3], Player.I.NextScene);
                    }
                }
            }
        }
    }
}
