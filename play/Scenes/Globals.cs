// The objects the first scene holds and that live for the whole run: BuildProperties,
// ProjectSettings, AppTimer and AudioManager with its sound and music lists (blank clips of a
// length). Every builder calls Ensure, so whichever scene comes first makes them, once.
using System.Collections.Generic;
using TimeManagerEngine;
using UnityEngine;

namespace Play
{
    public static class Globals
    {
        /// <summary>
        /// This is read only inside Ensure, into settings.isCheatEnabled. Changing it after the
        /// first Ensure does not reach the settings.
        /// </summary>
        public static bool CheatsEnabled;

        /// <summary>
        /// These ids go to the music list, and Ensure leaves them out of the sound list. MusicPanel
        /// makes one song button per entry, in this order.
        /// </summary>
        public static readonly AudioClipId[] Music = { AudioClipId.music_main_menu, AudioClipId.music_comics, AudioClipId.music_game_1, AudioClipId.music_game_2, AudioClipId.music_game_3 };

        public static void Ensure()
        {
            // This check is the only thing that stops a second scene from building these objects
            // again.
            if (BuildProperties.Instance != null) return;

            BuildProperties build = Build.Go("BuildProperties").AddComponent<BuildProperties>();
            build.NeedTrophies = true;
            build.NeedExstrasPanel = true;
            build.NeedBonuseLevels = true;
            build.Splesh = BuildProperties.SpleshEnum.Logo;

            ProjectSettings settings = Build.Go("ProjectSettings").AddComponent<ProjectSettings>();
            settings.IsExstrasEnabled = true;
            settings.IsBonuseLevelsEnabled = true;
            settings.isTrophiesEnabled = true;
            settings.isMPC_build = false;
            settings.showLocalizedGameName = true;
            settings.isCheatEnabled = CheatsEnabled;
            settings.copyright = "(c) The game's authors. All rights reserved.";
            settings.cursorTexture = new Texture2D(32, 32);

            Build.Go("AppTimer").AddComponent<AppTimer>();

            AudioManager audio = Build.Go("AudioManager").AddComponent<AudioManager>();
            var sounds = new List<AudioClipEntity>();
            var music = new List<AudioClipEntity>();
            // Each music id gets a 120-length clip at volume 0.8. Every other enum value gets a
            // 1-length clip at volume 1.
            foreach (AudioClipId id in Music)
            {
                music.Add(Entity(id, 120f, 0.8f));
            }
            foreach (AudioClipId id in System.Enum.GetValues(typeof(AudioClipId)))
            {
                // IndexOf returns -1 for ids not in Music, so no id lands in both lists.
                if (System.Array.IndexOf(Music, id) < 0) sounds.Add(Entity(id, 1f, 1f));
            }
            Build.Set(audio, "soundAudioClipEntities", sounds);
            audio.musicAudioClipEntities = music;
            // Only the three game tracks are listed here; the menu and comics music are left out.
            Build.Set(audio, "gameMusicIds", new List<AudioClipId> { AudioClipId.music_game_1, AudioClipId.music_game_2, AudioClipId.music_game_3 });
        }

        /// <summary>
        /// All three fields are set by member name through Build.Set. The clip is named after the
        /// id.
        /// </summary>
        private static AudioClipEntity Entity(AudioClipId id, float length, float volume)
        {
            var entity = new AudioClipEntity();
            Build.Set(entity, "id", id);
            Build.Set(entity, "targetAudioClip", Build.Clip(id.ToString(), length));
            Build.Set(entity, "volume", volume);
            return entity;
        }

        // Every scene has a camera.
        public static void Camera()
        {
            // Nothing guards this against being called twice, so each call adds another camera.
            Build.Go("Main Camera").AddComponent<Camera>();
        }
    }
}
