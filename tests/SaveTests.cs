/*
 * Checks that the name and the volume settings chosen in the main menu are written to player.dat
 * in the test's data folder. It then confirms they appear again after the profile is dropped from
 * memory and the menu is reopened.
 */
using System.IO;
using TimeManagerEngine;
using Xunit;

namespace Tests
{
    public class SaveTests
    {
        [Fact]
        public void J02_ProfileIsSavedToPlayerDatAndReadBackInTheNextRun()
        {
            using (TestGame game = MainMenuTests.Menu("Bob"))
            {
                game.Do("click Settings", "wait 0.5", "slide SoundSlider 0.3", "slide MusicSlider 0.7", "click SettingsPanel/OK", "wait 0.5");
                Assert.True(File.Exists(Path.Combine(game.DataPath, "player.dat")));

                // Clearing the cached data before Load makes the values come from the file rather
                // than from memory.
                PlayerProfile.I.data = null;
                Player.I.Load();
                game.Start("MainMenu").Do("wait 1.5", "click Settings", "wait 0.5");
                string shown = game.Show();
                Assert.Contains("Welcome/PlayerName: text \"Bob\"", shown);
                Assert.Contains("SoundSlider: sprite slider slider 0.30", shown);
                Assert.Contains("MusicSlider: sprite slider slider 0.70", shown);
            }
        }
    }
}
