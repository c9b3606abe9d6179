/*
 * Drives the MainMenu scene through its panels by clicking, typing, sliding and toggling. The
 * tests check the Show() dump, the Player singleton and files under the data path. Most tests
 * begin from Menu, which creates the first profile the way a new player does. The first-run test
 * starts the scene itself so it can see the state before any profile exists. One test writes files
 * into a folder next to the data path so that an extra button appears.
 */
using System.IO;
using Play;
using TimeManagerEngine;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class MainMenuTests
    {
        // Starts in the main menu and creates the first profile as a new player does.
        public static TestGame Menu(string player = "Ann")
        {
            // The 1.5 s wait comes before the name is typed; the profile exists once OK is
            // clicked.
            var game = new TestGame().Start("MainMenu");
            game.Do("wait 1.5", "type NameInput " + player, "click NewPlayerPanel/OK", "wait 0.5");
            return game;
        }

        [Fact]
        public void J01_GlobalsLiveAcrossLoadsAndLoaderOpensNextScene()
        {
            using (TestGame game = Menu())
            {
                // The AudioManager reference is kept across the scene change and compared by
                // identity, so a new instance after loading fails the test.
                AudioManager audio = AudioManager.I;
                game.Do("click Play", "wait 1.5");
                Assert.Contains("scene Loader", game.Show());
                // The pattern needs a progress of 0.1 or more at this moment, so the loader must
                // be partway through.
                Assert.Matches("ProgressBar: .*progress 0\\.[1-9]", game.Show());
                game.Do("wait 3");
                Assert.Equal("Comics1", Engine.ActiveScene);
                Assert.Same(audio, AudioManager.I);
                Assert.NotNull(Driver.Find("AppTimer"));
                Assert.NotNull(Driver.Find("ProjectSettings"));
                Assert.NotNull(Driver.Find("BuildProperties"));
            }
        }

        [Fact]
        public void J03_FirstRunAsksForAValidNewName()
        {
            using (var game = new TestGame().Start("MainMenu"))
            {
                game.Do("wait 1.5");
                // On first run no profile exists: Cancel is disabled, and Play refuses input until
                // a name is accepted.
                Assert.Contains("NewPlayerPanel/Cancel: sprite btn_Cancel_disabled state kDisabled button (disabled)", game.Show());
                Assert.Contains("Play takes no input", game.Do("click Play"));
                // OK with no name typed is rejected with a message.
                game.Do("click NewPlayerPanel/OK", "wait 0.5");
                Assert.Contains("MessagePanel/Body: text \"Please enter a name.\"", game.Show());
                game.Do("click MessagePanel/OK", "wait 0.5", "type NameInput Ann", "click NewPlayerPanel/OK", "wait 0.5");
                Assert.Contains("Welcome/PlayerName: text \"Ann\"", game.Show());
                // A new profile with a name that is already taken is refused, and the new-player
                // panel stays open.
                game.Do("click Profiles", "wait 0.5", "click PlayersPanel/New", "wait 0.5", "type NameInput Ann", "click NewPlayerPanel/OK", "wait 0.5");
                Assert.Contains("MessagePanel/Body: text \"A profile with this name already exists.\"", game.Show());
                game.Do("click MessagePanel/OK", "wait 0.5");
                Assert.Contains("NewPlayerPanel/NameInput", game.Show());
            }
        }

        [Fact]
        public void J04_ProfilesAreListedSelectedAndDeletedBehindAConfirm()
        {
            using (TestGame game = Menu())
            {
                game.Do("click Profiles", "wait 0.5");
                // Delete starts out disabled.
                Assert.Contains("PlayersPanel/Delete: sprite btn_Delete_disabled state kDisabled button (disabled)", game.Show());
                foreach (string name in new[] { "Bob", "Cid" })
                    game.Do("click PlayersPanel/New", "wait 0.5", "type NameInput " + name, "click NewPlayerPanel/OK", "wait 0.5");
                string shown = game.Show();
                // After two more profiles are added, New is disabled and a third entry is listed.
                Assert.Contains("PlayersPanel/New: sprite btn_New_disabled state kDisabled button (disabled)", shown);
                Assert.Contains("PlayersPanel/Player3/Border", shown);
                // Deleting the selected first profile asks first, and No keeps it.
                game.Do("click Player1", "click PlayersPanel/Delete", "wait 0.5");
                Assert.Contains("ConfirmPanel/Body: text \"Delete the profile Ann?\"", game.Show());
                game.Do("click ConfirmPanel/No", "wait 0.5");
                Assert.Contains("Ann", Player.I.Ids);
                game.Do("click PlayersPanel/Delete", "wait 0.5", "click ConfirmPanel/Yes", "wait 0.5", "click PlayersPanel/OK", "wait 0.5");
                Assert.DoesNotContain("Ann", Player.I.Ids);
                // After Yes the selection falls on the last profile created. Reloading the saved
                // profile data shows two ids, so the delete was stored.
                Assert.Equal("Cid", Player.I.SelectedId);
                PlayerProfile.I.Load();
                Assert.Equal(2, PlayerProfile.I.data.ids.Count);
            }
        }

        [Fact]
        public void J05_SettingsChangeVolumesModeAndShowCredits()
        {
            using (TestGame game = Menu())
            {
                // Slider values from 0 to 1 become percentages: 0.1 gives 10 and 0.8 gives 80.
                game.Do("click Settings", "wait 0.5", "slide SoundSlider 0.1", "slide MusicSlider 0.8");
                Assert.Equal(10, Player.I.SoundVolume);
                Assert.Equal(80, Player.I.MusicVolume);
                Assert.DoesNotContain("SoundLight", game.Show());
                // The music button mutes by setting the volume to 0; the music keeps playing at
                // volume 0.00.
                game.Do("click MusicButton", "wait 0.1");
                Assert.Equal(0, Player.I.MusicVolume);
                Assert.Contains("MusicButton: sprite btn_MusicButton_mute state Mute", game.Show());
                Assert.Contains("playing music_main_menu volume 0.00", game.Show());
                // Decline discards the changes, and both volumes go back to 50.
                game.Do("click Decline", "wait 0.5");
                Assert.Equal(50, Player.I.SoundVolume);
                Assert.Equal(50, Player.I.MusicVolume);

                game.Do("click Settings", "wait 0.5", "toggle SystemCursor", "click Credits", "wait 0.5");
                Assert.True(Player.I.SystemCursor);
                Assert.Contains("CreditsPanel/Copyright: text \"(c) The game's authors. All rights reserved.\"", game.Show());
                // The mode changes as soon as Easy is clicked, before the mode panel's OK.
                game.Do("click CreditsPanel/OK", "wait 0.5", "click Mode", "wait 0.5", "click Easy");
                Assert.Equal(GameMode.easyMode, Player.I.SelectedGameMode);
                game.Do("click ModePanel/OK", "wait 0.5", "toggle Fullscreen", "click SettingsPanel/OK", "wait 0.5");
                // Reloading the stored profile shows that the fullscreen setting was saved as off;
                // the screen width is 1024 at this point.
                PlayerProfile.I.Load();
                Assert.False(Player.I.Fullscreen);
                Assert.Equal(1024, Screen.width);
                Assert.Contains("MainMenu/Title34", game.Show());
            }
        }

        [Fact]
        public void J06_TrophiesShowEarnedOrGreyedAndTheirDescription()
        {
            using (TestGame game = Menu())
            {
                // The achievement is marked as earned directly on the profile, so the panel shows
                // it lit while Reenactor stays greyed.
                Player.I.achievements[(int)AchievementType.Pilgrim] = 1;
                game.Do("click Trophies", "wait 0.5");
                Assert.Contains("AchievementsPanel/Pilgrim: sprite Pilgrim button", game.Show());
                Assert.Contains("AchievementsPanel/Reenactor: sprite Reenactor_dis button", game.Show());
                // Pressing a trophy shows its description, and releasing it hides the description
                // again.
                game.Do("press Reenactor");
                Assert.Contains("Description/Body: text \"Finish level 19.\"", game.Show());
                game.Do("release Reenactor");
                Assert.DoesNotContain("Description/Body", game.Show());
                game.Do("click AchievementsPanel/OK", "wait 0.5");
                Assert.DoesNotContain("AchievementsPanel", game.Show());
            }
        }

        [Fact]
        public void J07_ExtrasPlayMusicAndPageThroughArt()
        {
            using (TestGame game = Menu())
            {
                // Song2 plays music_comics and shows a stop icon; clicking it again goes back to
                // the main menu music.
                game.Do("click Extras", "wait 0.5", "click Music", "wait 0.5", "click Song2", "wait 1.5");
                Assert.Contains("playing music_comics", game.Show());
                Assert.Contains("Song2/Icon: sprite stop", game.Show());
                game.Do("click Song2", "wait 1.5");
                Assert.Contains("playing music_main_menu", game.Show());
                // Leaving the music panel while a song plays also goes back to the main menu
                // music.
                game.Do("click Song2", "wait 1.5", "click MusicPanel/Back", "wait 1.5");
                Assert.Contains("playing music_main_menu", game.Show());
                // After Left, Right and Right, the art panel shows Sketch3 and no longer shows
                // Sketch1.
                game.Do("click Extras", "wait 0.5", "click Art", "wait 0.5", "click Left", "click Right", "click Right");
                Assert.Contains("ArtPanel/Sketch3", game.Show());
                Assert.DoesNotContain("ArtPanel/Sketch1", game.Show());
                game.Do("click ArtPanel/Back", "wait 0.5");
                Assert.DoesNotContain("ArtPanel", game.Show());
            }
        }

        [Fact]
        public void J08_ExitAsksAndQuitsAfterSaving()
        {
            using (TestGame game = Menu())
            {
                // Answering No neither quits nor leaves the confirm panel up.
                game.Do("click Exit", "wait 0.5", "click ConfirmPanel/No", "wait 0.5");
                Assert.DoesNotContain("ConfirmPanel", game.Show());
                Assert.False(Engine.QuitRequested);
                // The save file is deleted first, so finding it after Yes proves that Exit writes
                // it.
                File.Delete(Path.Combine(game.DataPath, "player.dat"));
                game.Do("click Exit", "wait 0.5", "click ConfirmPanel/Yes");
                Assert.True(Engine.QuitRequested);
                Assert.True(File.Exists(Path.Combine(game.DataPath, "player.dat")));
            }
        }

        [Fact]
        public void J10_MenuShowsCopyrightLabelsLogoAndLinks()
        {
            using (TestGame game = Menu())
            {
                string shown = game.Show();
                Assert.Contains("MainMenu/Copyright: text \"(c) The game's authors. All rights reserved.\"", shown);
                Assert.Contains("MainMenu/GameName: text \"The Valley Builders\"", shown);
                Assert.Contains("MainMenu/Logo: texture 256x128", shown);
                // Without its files and the build flag, the extra button is not shown.
                Assert.DoesNotContain("MPCButton", shown);
                Assert.Contains("OpenURL https://store.example/android/developer-games", game.Do("click OurGames"));
            }
        }

        [Fact]
        public void J10_MpcButtonShowsWithItsFilesSwapsOnHoverAndOpensItsUrl()
        {
            // Prepares the folder the button reads: a shortcut file holding its link, the game
            // logo copied as one image, and a generated 64x32 image as the other. The finally
            // block removes the folder even when the test fails.
            string fsdata = Path.Combine(Application.dataPath, "../fsdata");
            Directory.CreateDirectory(fsdata);
            File.WriteAllText(Path.Combine(fsdata, "website.url"), "[InternetShortcut]\nURL=https://games.example/\n");
            File.Copy(Path.Combine(Application.streamingAssetsPath, "Localization/game_logo.png"), Path.Combine(fsdata, "logo_na.png"), true);
            File.WriteAllBytes(Path.Combine(fsdata, "logo_a.png"), Png(64, 32));
            try
            {
                using (TestGame game = Menu())
                {
                    // The build flag is set and MainMenu is loaded again, so the menu is rebuilt
                    // with the flag set and the files in place.
                    ProjectSettings.I.isMPC_build = true;
                    game.Do("toggle SystemCursor");
                    Engine.LoadScene("MainMenu");
                    game.Do("wait 1");
                    Assert.Contains("MainMenu/MPCButton: button", game.Show());
                    game.Do("hover MPCButton");
                    // Hovering swaps the quad to the generated image; its 64x32 size is read from
                    // the image header when the texture is loaded.
                    Assert.Contains("MPCButton/Quad: texture 64x32", game.Show());
                    // The click opens the link written in the shortcut file.
                    Assert.Contains("OpenURL https://games.example/", game.Do("click MPCButton"));
                }
            }
            finally
            {
                Directory.Delete(fsdata, true);
            }
        }

        /// <summary>
        /// Builds a minimal image header: a fixed 16-byte prefix, then width and height as the last
        /// byte of the four-byte big-endian fields at offsets 16 and 20, where the PNG layout puts
        /// them. Only one byte of each size is written, so sizes up to 255 come through; 64 and 32
        /// give 64x32.
        /// </summary>
        private static byte[] Png(int w, int h)
        {
            var bytes = new byte[24];
            new byte[] { 0x89, 0x50, 0x4E, 0x47, 13, 10, 26, 10, 0, 0, 0, 13, 0x49, 0x48, 0x44, 0x52 }.CopyTo(bytes, 0);
            bytes[19] = (byte)w;
            bytes[23] = (byte)h;
            return bytes;
        }
    }
}
