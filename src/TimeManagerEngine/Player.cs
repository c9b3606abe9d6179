/*
 * Persists and exposes the player's saved state. PlayerProfile owns one GameData object, which it
 * reads from and writes to player.dat under Application.persistentDataPath with BinaryFormatter.
 * Player wraps that data so callers read and change the selected profile and the audio, display
 * and mode settings through clamped properties that raise change events. Most Player members index
 * data.ids by data.selectedId, so a profile has to be added or selected before they are used, and
 * nothing reaches disk until Save runs. ResourcesAmount holds the eight resource and worker counts
 * that Player keeps in resourcesHave, and GUIPanelsParams carries shared dialog texts and button
 * callbacks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using TimeManagerEngine;
using UnityEngine;

namespace TimeManagerEngine
{
    /// <summary>
    /// Process-wide dialog state: the texts start empty and the delegates null, and each value
    /// stays until something overwrites it.
    /// </summary>
    public static class GUIPanelsParams
    {
        public delegate void PanelButtonClick();

        public static string confirmTitle = string.Empty;
        public static string confirmBody = string.Empty;

        public static string messageTitle = string.Empty;
        public static string messageBody = string.Empty;

        /// <summary>
        /// These start null and nothing here assigns a default, so invoking one before it is set
        /// throws NullReferenceException.
        /// </summary>
        public static PanelButtonClick OnConfirmYes;
        public static PanelButtonClick OnConfirmNo;
        public static PanelButtonClick OnMessageOk;
    }
}

namespace TimeManagerEngine
{
    /// <summary>
    /// Singleton facade over PlayerProfile.I.data. resourcesHave, currStarsAmount, SelectedGameMode
    /// and nextScene live only in memory, while every other member reads or writes the profile data
    /// directly.
    /// </summary>
    public class Player
    {
        #region Public Properties
        public event Action<ResourcesAmount> event_resourcesAmountChanged;

        public event Action<bool> event_tutorialSkippedChanged;

        public event Action<string> event_selectedIdChanged;
        public event Action event_sound_volume_changed;
        public event Action event_music_volume_changed;
        public event Action event_tutorial_enabled_changed;

        /// <summary>
        /// Array sizes and limits.
        /// </summary>
        public const int MAX_IDS = 3;
        public const int MIN_LEVEL = 1;
        public const int MAX_LEVEL = 100;
        public const int MAX_STARS = 3;
        public const int MAX_COMICS = 6;
        public const int MAX_LEVEL_BONUS = 10;
        public const int FIRST_RATE_SHOW = 8;

        /// <summary>
        /// Stars earned in the level being played; SaveLevelData copies this into the profile only
        /// when it beats the stored value.
        /// </summary>
        public int currStarsAmount = 0;
        public GameMode SelectedGameMode;
        /// <summary>
        /// Resource and worker counts held in memory only; they are never written to player.dat, so
        /// they start at zero on each run.
        /// </summary>
        private ResourcesAmount resourcesHave = new ResourcesAmount();
		private string nextScene = "Game_temp";

        private Player()
        {
            Load();
        }

        /// <summary>
        /// The static initializer builds this on first access to Player, and the constructor loads
        /// the profile and applies the fullscreen flag, so the first touch of Player.I reads disk
        /// and can change the screen resolution.
        /// </summary>
        private static Player instance = new Player();

        public static Player Instance{ get {return instance;}}

        public static Player I { get { return instance; } }


        public string NextScene { get {return nextScene;} set{nextScene = value;} }

        /// <summary>
        /// Keeps the best result per level. It reads levelStars at currentLevel - 1, raises that
        /// entry only if currStarsAmount is higher, then always saves. Example: stored 2 with
        /// currStarsAmount 3 gives 3, while stored 3 with currStarsAmount 1 stays 3. New profiles
        /// fill every entry with -1, so a first result of 0 stars is still recorded.
        /// </summary>
        public void SaveLevelData()
        {
            if (PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].levelStars[PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].currentLevel - 1] < currStarsAmount)
            {
                PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].levelStars[PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].currentLevel - 1] = currStarsAmount;
            }
            Save();
        }

        /// <summary>
        /// Reads and writes the selected profile's LevelsMode without saving; the getter needs
        /// selectedId to be a key in ids, or the lookup throws KeyNotFoundException.
        /// </summary>
        public LevelsModeEnum SelectedLevelsMode { get { return PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].LevelsMode; } set { PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].LevelsMode = value; } }


        public ResourcesAmount ResourcesHave { get { return resourcesHave; } }

       
        /// <summary>
        /// Muted means a volume of exactly 0. Unmuting always sets 100 rather than the earlier
        /// level, and it goes through MusicVolume so the change event fires.
        /// </summary>
        public bool IsMuteMusic
        {
            get { return PlayerProfile.I.data.musicVolume == 0; }
            set
            { 
                MusicVolume = value ? 0 : 100;
            }
        }
		
		 public bool IsMuteSound
        {
            get { return PlayerProfile.I.data.soundVolume == 0; }
            set
            { 
                SoundVolume = value ? 0 : 100;
            }
        }

        /// <summary>
        /// Clamps to 0..100 before storing, so 130 becomes 100 and -5 becomes 0, then notifies
        /// listeners; the value reaches disk only when Save runs.
        /// </summary>
        public int MusicVolume
        {
            get { return PlayerProfile.I.data.musicVolume; }
            set
            {
                PlayerProfile.I.data.musicVolume = Mathf.Clamp(value, 0, 100);
                if (event_music_volume_changed != null)
                {
                    event_music_volume_changed();
                }
            }
        }

        /// <summary>
        /// Same 0..100 clamp and notification as MusicVolume, applied to sound effects.
        /// </summary>
        public int SoundVolume
        {
            get { return PlayerProfile.I.data.soundVolume; }
            set
            {
                PlayerProfile.I.data.soundVolume = Mathf.Clamp(value, 0, 100);
                if (event_sound_volume_changed != null)
                {
                    event_sound_volume_changed();
                }
            }
        }

        public int CurrentLevel
        {
            get { return PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].currentLevel; }

            set
            {
                // Stores the value clamped to 1..100, then passes the raw value to
                // MaxAvailableLevel, which only raises the stored maximum and clamps it itself.
                // Example: 150 sets currentLevel to 100 and raises the maximum to 100; 0 sets
                // currentLevel to 1 and leaves a maximum of 1 or more unchanged.
                PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].currentLevel = value;

                if (PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].currentLevel < MIN_LEVEL)
                {
                    PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].currentLevel = MIN_LEVEL;
                }

                if (PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].currentLevel > MAX_LEVEL)
                {
                    PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].currentLevel = MAX_LEVEL;
                }

                MaxAvailableLevel = value;
            }
        }

        public int CurrentLevelBonus
        {
            get { return PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].currentLevelBonus; }

            set
            {
                // Bonus counterpart of CurrentLevel with the range 1..10; for example, 12 stores
                // 10 and lifts maxAvailableLevelBonus to at most 10.
                PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].currentLevelBonus = value;

                if (PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].currentLevelBonus < MIN_LEVEL)
                {
                    PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].currentLevelBonus = MIN_LEVEL;
                }

                if (PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].currentLevelBonus > MAX_LEVEL_BONUS)
                {
                    PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].currentLevelBonus = MAX_LEVEL_BONUS;
                }

                MaxAvailableLevelBonus = value;
            }
        }


        public int MaxAvailableLevel
        {
            get { return PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].maxAvailableLevel; }

            // Only raises the stored value: anything at or below it is ignored, so levels can be
            // unlocked but never relocked through this setter, and the result is then kept within
            // 1..100.
            set
            {
                if (value > PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].maxAvailableLevel)
                {
                    PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].maxAvailableLevel = value;
                }

                if (PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].maxAvailableLevel < MIN_LEVEL)
                {
                    PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].maxAvailableLevel = MIN_LEVEL;
                }

                if (PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].maxAvailableLevel > MAX_LEVEL)
                {
                    PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].maxAvailableLevel = MAX_LEVEL;
                }
            }
        }

        public int MaxAvailableLevelBonus
        {
            get { return PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].maxAvailableLevelBonus; }

            // Bonus counterpart of MaxAvailableLevel, with the same raise-only rule and the range
            // 1..10.
            set
            {
                if (value > PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].maxAvailableLevelBonus)
                {
                    PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].maxAvailableLevelBonus = value;
                }

                if (PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].maxAvailableLevelBonus < MIN_LEVEL)
                {
                    PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].maxAvailableLevelBonus = MIN_LEVEL;
                }

                if (PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].maxAvailableLevelBonus > MAX_LEVEL_BONUS)
                {
                    PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].maxAvailableLevelBonus = MAX_LEVEL_BONUS;
                }
            }
        }


        public bool Fullscreen
        {
            get { return PlayerProfile.I.data.fullscreen; }
            // Ignored on Android and iPhone. Elsewhere it stores the flag, switches to the last
            // entry of Screen.resolutions in fullscreen or to a 1024x768 window, and asks
            // MenuBGController to change the background when an instance exists.
            set
            {
                if ((Application.platform != RuntimePlatform.Android) && Application.platform != RuntimePlatform.IPhonePlayer)
                {
                    PlayerProfile.I.data.fullscreen = value;
                    
                    if (PlayerProfile.I.data.fullscreen)
                    {
                        // Reads index Length - 1, so Screen.resolutions must not be empty here.
                        Screen.SetResolution(Screen.resolutions[Screen.resolutions.Length - 1].width, Screen.resolutions[Screen.resolutions.Length - 1].height, true);
                    }
                    else
                    {
                        Screen.SetResolution(1024, 768, false);
                    }

                    if (MenuBGController.Instance != null)
                    {
                        MenuBGController.Instance.ChangeBG();
                    }
                }
            }
        }

        public bool SystemCursor
        {
            get { return PlayerProfile.I.data.systemCursor; }
            // Stored only off Android and iPhone; the change reaches disk with the next Save.
            set
            {
                if ((Application.platform != RuntimePlatform.Android) && Application.platform != RuntimePlatform.IPhonePlayer)
                {
                    PlayerProfile.I.data.systemCursor = value;
                }
            }
        }

        /// <summary>
        /// These array getters hand out the profile's own arrays, so writing an element changes the
        /// data that Save writes, and Save must still run to persist it.
        /// </summary>
        public int[] achievements
        {
            get { return PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].achievements; }
        }

        public int[] levelStars
        {
            get { return PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].levelStars; }
        }

        public int[] levelStarsBonus
        {
            get { return PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].levelStarsBonus; }
        }
        

        public int[] levelUnlock
        {
            get { return PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].levelUnlock; }
        }

        public int[] levelUnlockBonus
        {
            get { return PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].levelUnlockBonus; }
        }

        /// <summary>
        /// AddPlayer sets this to false for new profiles, even though the PlayerData field
        /// initializer is true.
        /// </summary>
        public bool isGameBought
        {
            get { return PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].isGameBought; }
            set { PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].isGameBought = value; }
        }

        public int[] comicsShowed
        {
            get { return PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].comicsShowed; }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// This is the dictionary's live key collection, so it changes when players are added or
        /// deleted.
        /// </summary>
        public ICollection<string> Ids
        {
            get { return PlayerProfile.I.data.ids.Keys; }
        }

        #region Volume & Tutorials

        public bool TutorialEnabled
        {
            get { return PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].tutorialEnabled; }
            // Stores the flag on the selected profile and notifies listeners; unlike the volumes,
            // the value is not validated.
            set
            {
                PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].tutorialEnabled = value;

                if (event_tutorial_enabled_changed != null)
                {
                    event_tutorial_enabled_changed();
                }
            }
        }

        #endregion

        #region Resources

        /// <summary>
        /// Passes the object's world position as the effect position, or Vector3.zero when obj is
        /// null, which suppresses the effect in the overload below.
        /// </summary>
        public void AddResources(ResourcesAmount resources, BaseMapObject obj = null)
        {
            AddResources(resources, obj == null ? Vector3.zero : obj.transform.position);
        }

        /// <summary>
        /// Adds every slot, notifies listeners with the live resourcesHave object, then plays a
        /// fly-up effect at effPos unless effPos is exactly Vector3.zero. As a result, an object
        /// standing at the world origin shows no effect.
        /// </summary>
        public void AddResources(ResourcesAmount resources, Vector3 effPos)
        {
            resourcesHave.AddResources(resources);

            if (event_resourcesAmountChanged != null)
            {
                event_resourcesAmountChanged(resourcesHave);
            }

            if (effPos != Vector3.zero)
            {
                EffectBase effect = wqLocalSingletonBehaviour<EffectManager>.I.CreateEffect(EffectType.kEffect_ResourceGroup, false);
                EffectResourcesGroup effectGroup = effect.gameObject.GetComponent<EffectResourcesGroup>();

                // The effect shows the amounts passed in, not the new totals.
                effectGroup.Play(resources, effPos, EffectType.kEffect_FlyUpResurces);
            }
        }

        /// <summary>
        /// Same position rule as the AddResources overload: a null obj means no effect.
        /// </summary>
        public bool DecreaseResources(ResourcesAmount resourcesToDecrease, BaseMapObject obj = null)
        {
            return DecreaseResources(resourcesToDecrease, obj == null ? Vector3.zero : obj.transform.position);
        }

        public bool DecreaseResources(ResourcesAmount resourcesToDecrease, Vector3 effPos)
        {
            // forced lets the subtraction go ahead even when IsEnoughResources fails; for example,
            // 3 wood minus 5 is computed as -2, clamped to 0 below, and the call returns false.
            bool result = resourcesHave.IsEnoughResources(resourcesToDecrease);
            resourcesHave.DecreaseResources(resourcesToDecrease, true);

            if (!result)
            {
                for (int i = 0; i < (int)ResourceType.Res_Count; i++)
                {
                    resourcesHave[i] = Mathf.Max(0, resourcesHave[i]);
                }
            }

            if (event_resourcesAmountChanged != null)
            {
                event_resourcesAmountChanged(resourcesHave);
            }

            // Listeners and the fall-down effect follow the same rules as in AddResources,
            // including no effect at exactly Vector3.zero.
            if (effPos != Vector3.zero)
            {
                EffectBase effect = wqLocalSingletonBehaviour<EffectManager>.I.CreateEffect(EffectType.kEffect_ResourceGroup, false);
                EffectResourcesGroup effectGroup = effect.gameObject.GetComponent<EffectResourcesGroup>();

                effectGroup.Play(resourcesToDecrease, effPos, EffectType.kEffect_FallDownResource);
            }

            return result;
        }

        #endregion

        #region Save & Load

        /// <summary>
        /// Reloads the profile data from disk, then re-applies fullscreen through the setter so the
        /// screen matches the saved flag, and copies the saved game mode into the in-memory field;
        /// resourcesHave is left as it is.
        /// </summary>
        public void Load()
        {
            PlayerProfile.I.Load();
            Fullscreen = PlayerProfile.I.data.fullscreen;
            SelectedGameMode = PlayerProfile.I.data.SelectedGameMode;
        }

        /// <summary>
        /// Writes the whole GameData, meaning all profiles and global settings, in one call.
        /// </summary>
        public void Save()
        {
            PlayerProfile.I.Save();
        }

        #endregion

        #region PlayerId

        /// <summary>
        /// Builds a fresh profile: level and bonus star arrays filled with -1, the first
        /// MAX_LEVEL_BONUS entries of levelUnlock set to 1 and the other 90 set to 0, 23
        /// achievement slots and 6 comic slots at 0, tutorial on, current and maximum levels at 1,
        /// and the rate panel due at FIRST_RATE_SHOW. It then selects and saves the profile.
        /// </summary>
        public void AddPlayer(string name)
        {
            int i = 0;

            PlayerData playerData = new PlayerData();
            playerData.levelStars = new int[Player.MAX_LEVEL];
            for (i = 0; i < Player.MAX_LEVEL; i++)
            {
                playerData.levelStars[i] = -1;
            }
            playerData.levelStarsBonus = new int[Player.MAX_LEVEL_BONUS];
            for (i = 0; i < Player.MAX_LEVEL_BONUS; i++)
            {
                playerData.levelStarsBonus[i] = -1;
            }
            playerData.levelUnlock = new int[Player.MAX_LEVEL];
            for (i = 0; i < Player.MAX_LEVEL; i++)
            {
                if (i < Player.MAX_LEVEL_BONUS)
                {
                    playerData.levelUnlock[i] = 1;
                }
                else
                {
                    playerData.levelUnlock[i] = 0;
                }
            }
            playerData.levelUnlockBonus = new int[Player.MAX_LEVEL_BONUS];
            playerData.achievements = new int[23];
            for (i = 0; i < 23; i++)
            {
                playerData.achievements[i] = 0;
            }
            playerData.comicsShowed = new int[Player.MAX_COMICS];
            for (i = 0; i < Player.MAX_COMICS; i++)
            {
                playerData.comicsShowed[i] = 0;
            }

            playerData.isGameBought = false;

            playerData.tutorialEnabled = true;
            playerData.currentLevel = 1;
            playerData.currentLevelBonus = 1;
            playerData.maxAvailableLevel = 1;
            playerData.maxAvailableLevelBonus = 1;
            playerData.RatePanelLevelIndex = Player.FIRST_RATE_SHOW;

            // Dictionary.Add throws ArgumentException when the name is already present, so for a
            // duplicate name the selection and save below never run.
            PlayerProfile.I.data.ids.Add(name, playerData);

            SelectedId = name;

            Save();
        }

        /// <summary>
        /// Removes the selected profile and selects the last remaining key, or null when none
        /// remain; the removal reaches disk only with a later Save.
        /// </summary>
        public void DeletePlayer()
        {
            PlayerProfile.I.data.ids.Remove(PlayerProfile.I.data.selectedId);

            SelectedId = PlayerProfile.I.data.ids.Keys.LastOrDefault();
        }

        public void SelectPlayer(string name)
        {
            SelectedId = name;
        }

        public string SelectedId
        {
            // Repairs a stale selection when read: if selectedId is null or not a key and profiles
            // exist, it switches to the last key. With no profiles it returns the stored value
            // unchanged.
            get
            {
                if (PlayerProfile.I.data.selectedId == null || !PlayerProfile.I.data.ids.ContainsKey(PlayerProfile.I.data.selectedId))
                {
                    if (PlayerProfile.I.data.ids.Count > 0)
                    {
                        PlayerProfile.I.data.selectedId = PlayerProfile.I.data.ids.Keys.LastOrDefault();
                    }
                }

                return PlayerProfile.I.data.selectedId;
            }
            // Accepts any string, including one that is not a key, and raises
            // event_selectedIdChanged even when the value is the same as before.
            set
            {
                PlayerProfile.I.data.selectedId = value;

                if (event_selectedIdChanged != null)
                {
                    event_selectedIdChanged(value);
                }
            }
        }

        #endregion PlayerId

        /// <summary>
        /// Keeps the in-memory mode and the saved mode in step, then saves immediately.
        /// </summary>
        public void ChangeGameMode(GameMode gameMode)
        {
            SelectedGameMode = gameMode;
            PlayerProfile.I.data.SelectedGameMode = SelectedGameMode;
            Save();
        }

       
        /// <summary>
        /// Sets the selected profile's mode and saves; this needs selectedId to be a valid key.
        /// </summary>
        public void ChangeLevelMode(LevelsModeEnum levelMode)
        {
            SelectedLevelsMode = levelMode;
            PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].LevelsMode = SelectedLevelsMode;
            Save();
        }
        #endregion
    }

    /// <summary>
    /// Singleton holding the GameData for all profiles; its static initializer loads player.dat on
    /// first use.
    /// </summary>
    public class PlayerProfile
    {
        public GameData data;

        private PlayerProfile()
        {
            Load();
        }

        private static PlayerProfile instance = new PlayerProfile();
        public static PlayerProfile Instance { get { return instance; } }
        public static PlayerProfile I { get { return instance; } }

        /// <summary>
        /// During Load, accepts only types from the assembly that holds GameData, plus generic
        /// collections, String, Int32 and Boolean; any other type aborts deserialization with
        /// SerializationException. Returning null leaves the actual type lookup to
        /// BinaryFormatter's default binding.
        /// </summary>
        private sealed class SaveDataBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                string ownAssembly = typeof(GameData).Assembly.GetName().Name;
                // Matches either the bare assembly name or a full display name that starts with it
                // followed by a comma, as when version and culture parts are appended.
                bool isOwnType = assemblyName != null && (assemblyName == ownAssembly || assemblyName.StartsWith(ownAssembly + ","));
                bool isAllowedSystemType = typeName != null && (typeName.StartsWith("System.Collections.Generic.") ||
                    typeName == "System.String" || typeName == "System.Int32" || typeName == "System.Boolean");

                if (!isOwnType && !isAllowedSystemType)
                {
                    throw new SerializationException("Unexpected type in save data: " + typeName);
                }

                return null;
            }
        }

        /// <summary>
        /// Reads player.dat when it exists; otherwise it starts from defaults with both volumes at
        /// 50, fullscreen on, the banner enabled and no profiles. Exceptions from Deserialize
        /// propagate to the caller.
        /// </summary>
        public void Load()
        {
            if (File.Exists(Application.persistentDataPath + "/player.dat"))
            {
                BinaryFormatter bf = new BinaryFormatter();
                bf.Binder = new SaveDataBinder();
                using (FileStream file = File.Open(Application.persistentDataPath + "/player.dat", FileMode.Open))
                {
                    data = (GameData)bf.Deserialize(file);
                }
            }
            else
            {
                data = new GameData();

                data.musicVolume = 50;
                data.soundVolume = 50;
                data.fullscreen = true;
                data.selectedId = string.Empty;
                data.isBannerEnabled = true;

                data.ids = new Dictionary<string, PlayerData>();
            }
        }

        public void Save()
        {
            BinaryFormatter bf = new BinaryFormatter();
            // File.Create truncates any existing player.dat, so each save replaces the whole file.
            FileStream file = File.Create(Application.persistentDataPath + "/player.dat");
            bf.Serialize(file, data);
            file.Close();
        }

    }
}


namespace TimeManagerEngine
{
    /// <summary>
    /// Serializable per-profile record, stored in GameData.ids under the profile name;
    /// Player.AddPlayer sizes and fills its arrays.
    /// </summary>
    [Serializable]
    public class PlayerData
    {
        public bool tutorialEnabled;
        public int currentLevel;
        public int maxAvailableLevel;
        public int[] levelStars;
        public int[] achievements;
        public int[] comicsShowed;
        public int[] levelUnlock;

        //bonus
        public int currentLevelBonus;
        public int maxAvailableLevelBonus;
        public int[] levelUnlockBonus;
        public int[] levelStarsBonus;

        public int RatePanelLevelIndex;
        public bool ShowRateLater;

        public LevelsModeEnum LevelsMode;

        public bool isGameBought = true;
    }

    /// <summary>
    /// Root object written to player.dat: the global settings plus the profile dictionary, with
    /// selectedId naming the active key.
    /// </summary>
    [Serializable]
    public class GameData
    {
        public int musicVolume;
        public int soundVolume;
        public bool fullscreen;
        public bool systemCursor;
        public string selectedId;

        public GameMode SelectedGameMode;
        public bool isBannerEnabled;

        public Dictionary<string, PlayerData> ids = new Dictionary<string, PlayerData>();
    }
}


namespace TimeManagerEngine
{
    /// <summary>
    /// Eight int counts indexed by ResourceType cast to int, covering four goods and four worker
    /// kinds. The counts are not clamped, so negative values can occur.
    /// </summary>
    public class ResourcesAmount
    {
        public int food
        {
            get { return resources[(int)ResourceType.Res_Food]; }
            set { resources[(int)ResourceType.Res_Food] = value; }
        }

        public int wood
        {
            get { return resources[(int)ResourceType.Res_Wood]; }
            set { resources[(int)ResourceType.Res_Wood] = value; }
        }

        public int stone
        {
            get { return resources[(int)ResourceType.Res_Stone]; }
            set { resources[(int)ResourceType.Res_Stone] = value; }
        }

        public int gem
        {
            get { return resources[(int)ResourceType.Res_Gem]; }
            set { resources[(int)ResourceType.Res_Gem] = value; }
        }

        public int worker
        {
            get { return resources[(int)ResourceType.Res_Worker]; }
            set { resources[(int)ResourceType.Res_Worker] = value; }
        }

        public int fireman
        {
            get { return resources[(int)ResourceType.Res_Fireman]; }
            set { resources[(int)ResourceType.Res_Fireman] = value; }
        }

        public int wizard
        {
            get { return resources[(int)ResourceType.Res_Wizard]; }
            set { resources[(int)ResourceType.Res_Wizard] = value; }
        }

        public int humorist
        {
            get { return resources[(int)ResourceType.Res_Humorist]; }
            set { resources[(int)ResourceType.Res_Humorist] = value; }
        }

        /// <summary>
        /// True when any of the four goods is nonzero, so a negative count also makes this true.
        /// </summary>
        public bool haveResources
        {
            get { return food != 0 || gem != 0 || stone != 0 || wood != 0; }
        }

        public bool haveWorkers
        {
            get { return worker != 0 || wizard != 0 || fireman != 0 || humorist != 0; }
        }

        /// <summary>
        /// A loop counter shared by the methods below instead of a local variable.
        /// </summary>
        private int i;
        private int[] resources = new int[(int)ResourceType.Res_Count];

        public ResourcesAmount()
        {
            Clear();
        }

        /// <summary>
        /// Copies all eight slots, so later changes to either object leave the other unaffected.
        /// </summary>
        public ResourcesAmount(ResourcesAmount clone) : this()
        {
            for (i = 0; i < (int)ResourceType.Res_Count; i++)
            {
                resources[i] = clone[i];
            }
        }

        /// <summary>
        /// Raw index access; any index outside 0..7 throws IndexOutOfRangeException from the array.
        /// </summary>
        public int this[int type]
        {
            set { resources[type] = value; }
            get { return resources[type]; }
        }

        public int this[ResourceType type]
        {
            set { resources[(int)type] = value; }
            get { return resources[(int)type]; }
        }

        public void Clear()
        {
            for (i = 0; i < (int)ResourceType.Res_Count; i++)
            {
                resources[i] = 0;
            }
        }

        /// <summary>
        /// Compares slot by slot and fails on the first shortfall; with ignoreWorkers, shortfalls
        /// in the four worker slots are skipped. Example: having 5 food and 0 workers against a
        /// need of 3 food and 1 worker gives false normally and true with ignoreWorkers.
        /// </summary>
        public bool IsEnoughResources(ResourcesAmount resourcesToDecrease, bool ignoreWorkers = false)
        {
            for (i = 0; i < (int)ResourceType.Res_Count; i++)
            {
                if (resources[i] < resourcesToDecrease[i])
                {
                    bool workerResource = i == (int)ResourceType.Res_Worker || i == (int)ResourceType.Res_Wizard ||
                    i == (int)ResourceType.Res_Fireman || i == (int)ResourceType.Res_Humorist;

                    if (ignoreWorkers && workerResource)
                    {
                        continue;
                    }

                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Checks only the four worker slots and ignores the goods.
        /// </summary>
        public bool IsEnoughWorkers(ResourcesAmount target)
        {
            return worker >= target.worker && fireman >= target.fireman && wizard >= target.wizard && humorist >= target.humorist;
        }

        public void AddResources(ResourcesAmount resourcesToAdd)
        {
            for (i = 0; i < (int)ResourceType.Res_Count; i++)
            {
                resources[i] += resourcesToAdd[i];
            }
        }

        /// <summary>
        /// Subtracts and returns true only when IsEnoughResources passes with workers included, or
        /// when forced is set; otherwise every slot stays unchanged and the result is false.
        /// </summary>
        public bool DecreaseResources(ResourcesAmount resourcesToDecrease,  bool forced = false)
        {
            bool hasEnoughResources = IsEnoughResources(resourcesToDecrease);
            if (hasEnoughResources || forced)
            {
                for (i = 0; i < (int)ResourceType.Res_Count; i++)
                {
                    resources[i] -= resourcesToDecrease[i];
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Both reset methods change this object in place and return it for chaining; they make no
        /// copy.
        /// </summary>
        public ResourcesAmount ResetWorkers()
        {
            worker = 0;
            wizard = 0;
            fireman = 0;
            humorist = 0;
            return this; 
        }

        public ResourcesAmount ResetAllButWorkers()
        {
            for (i = 0; i < (int)ResourceType.Res_Count; i++)
            {
                bool workerResource = i == (int)ResourceType.Res_Worker || i == (int)ResourceType.Res_Wizard ||
                    i == (int)ResourceType.Res_Fireman || i == (int)ResourceType.Res_Humorist;

                if (!workerResource)
                {
                    resources[i] = 0;
                }
            }
            return this; 
        }

        /// <summary>
        /// Lists each worker kind with a nonzero count, in the fixed order worker, fireman, wizard,
        /// humorist; an empty list means no workers are involved.
        /// </summary>
        public List<ResourceType> WorkersTypes
        {
            get
            {
                List<ResourceType> result = new List<ResourceType>();

                if (worker != 0) result.Add(ResourceType.Res_Worker);
                if (fireman != 0) result.Add(ResourceType.Res_Fireman);
                if (wizard != 0) result.Add(ResourceType.Res_Wizard);
                if (humorist != 0) result.Add(ResourceType.Res_Humorist);

                return result;
            }
        }
    }
}
