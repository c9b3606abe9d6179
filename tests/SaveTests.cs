using System.IO;
using TimeManagerEngine;
using Xunit;

namespace Tests
{
    public class SaveTests
    {
        [Fact]
        public void J02_ProfileIsSavedToPlayerDatAndReadBack()
        {
            using (var game = new TestGame())
            {
                Player.I.AddPlayer("Ann");
                Player.I.AddPlayer("Bob");
                Player.I.SelectPlayer("Ann");
                Player.I.SoundVolume = 30;
                Player.I.MusicVolume = 70;
                Player.I.levelStars[0] = 2;
                Player.I.achievements[3] = 1;
                Player.I.Save();
                Assert.True(File.Exists(Path.Combine(game.DataPath, "player.dat")));

                PlayerProfile.I.data = null;
                PlayerProfile.I.Load();

                Assert.Equal(new[] { "Ann", "Bob" }, PlayerProfile.I.data.ids.Keys);
                Assert.Equal("Ann", Player.I.SelectedId);
                Assert.Equal(30, Player.I.SoundVolume);
                Assert.Equal(70, Player.I.MusicVolume);
                Assert.Equal(2, Player.I.levelStars[0]);
                Assert.Equal(1, Player.I.achievements[3]);
            }
        }
    }
}
