using System.Linq;
using Play;
using TimeManagerEngine;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class MenuRuleTests
    {
        [Fact]
        public void VolumesAreClampedAndMuteSwitchesBetweenNoneAndFull()
        {
            using (new TestGame())
            {
                Player.I.SoundVolume = 130;
                Assert.Equal(100, Player.I.SoundVolume);
                Player.I.MusicVolume = -5;
                Assert.Equal(0, Player.I.MusicVolume);
                Assert.True(Player.I.IsMuteMusic);
                Player.I.IsMuteMusic = false;
                Assert.Equal(100, Player.I.MusicVolume);
                Player.I.IsMuteSound = true;
                Assert.Equal(0, Player.I.SoundVolume);
            }
        }

        [Fact]
        public void SelectionStaysValidAfterADelete()
        {
            using (new TestGame())
            {
                Player.I.AddPlayer("Ann");
                Player.I.AddPlayer("Bob");
                Player.I.SelectPlayer("Bob");
                Player.I.DeletePlayer();
                Assert.Equal("Ann", Player.I.SelectedId);
                PlayerProfile.I.data.selectedId = "Gone";
                Assert.Equal("Ann", Player.I.SelectedId);
            }
        }

        [Fact]
        public void WindowManagerShowsChangesAndHidesWindows()
        {
            using (TestGame game = MainMenuTests.Menu())
            {
                wqWindowManager wm = MainMenuManager.I.windowManager;
                Assert.True(wm.isContainersEmpty());
                wm.ShowWnd("SettingsPanel");
                game.Do("wait 0.5");
                Assert.False(wm.isContainersEmpty());
                Assert.Contains("SettingsPanel/OK", game.Show());
                wm.ChangeWndTo("CreditsPanel");
                game.Do("wait 0.5");
                Assert.DoesNotContain("SettingsPanel/OK", game.Show());
                Assert.Contains("CreditsPanel/OK", game.Show());
                wm.ShowWnd("MessagePanel");
                wm.HideAll();
                Assert.True(wm.isContainersEmpty());
                Assert.DoesNotContain("Panel/OK", game.Show());
            }
        }
    }
}
