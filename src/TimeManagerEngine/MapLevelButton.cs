/*
 * Map spot for one main or bonus level. It redraws itself from the player's progress and lets the
 * player select the level. On start it hooks its tk2dUIItem press, release and click events plus
 * the map manager's update event, then draws once. A click sets the current level if that level is
 * unlocked, then calls MetaMapManager.UpdateButtons. Drawing picks a spot sprite from the star
 * count and shows the flag and stars only on the current level.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class MapLevelButton : MonoBehaviour
	{
		/// <summary>
		/// Numbering starts at 1, since star arrays are read at levelNum - 1; once the level is
		/// unlocked, levelNum must not exceed the length of its star array.
		/// </summary>
		public int levelNum;
		public Collider btnCollider;
        public Renderer btnRenderer;
        public tk2dSpriteCollectionData mapButtonAtlas;
		public tk2dBaseSprite buttonSprite;
        
        public GameObject flag;
		public GameObject starsGroup;
		public GameObject road;
		public GameObject[] stars;
		public tk2dTextMesh LevelNumber;

        /// <summary>
        /// Chooses whether the main-level or bonus-level progress fields are read and written.
        /// </summary>
        public LevelsModeEnum LevelType;

        tk2dUIItem uiItem;

        /// <summary>
        /// Loop counter stored as a field and shared by both star loops in HandleOnMapButtonUpdate.
        /// </summary>
        private int i;

		void Start()
		{
		    
			uiItem = gameObject.GetComponent<tk2dUIItem>();

			uiItem.OnClick += HandleOnClick;
			uiItem.OnDown += HandleOnDown;
			uiItem.OnUp += HandleOnRelease;

			wqLocalSingletonBehaviour<MetaMapManager>.Instance.OnMapButtonUpdate += HandleOnMapButtonUpdate;
			HandleOnMapButtonUpdate();
		}

		/// <summary>
		/// Press and release both redraw the spot from current progress.
		/// </summary>
		void HandleOnRelease ()
		{
			HandleOnMapButtonUpdate();
		}

		void HandleOnDown ()
		{
		    HandleOnMapButtonUpdate();
		}

		/// <summary>
		/// A locked level is not selected, but UpdateButtons is still called either way.
		/// </summary>
		void HandleOnClick()
        {
            if (LevelType == LevelsModeEnum.mainLevels)
            {
                if (Player.Instance.MaxAvailableLevel >= levelNum)
                {
                    Player.Instance.CurrentLevel = levelNum;
                }
            }
            else
            {
                if (Player.Instance.MaxAvailableLevelBonus >= levelNum)
                {
                    Player.Instance.CurrentLevelBonus = levelNum;
                }
            }
            
           

            wqLocalSingletonBehaviour<MetaMapManager>.Instance.UpdateButtons();
        }

		public void HandleOnMapButtonUpdate()
		{
		    var playerInstance = Player.Instance;

            if (LevelType == LevelsModeEnum.mainLevels)
            {
                // A locked level gets spot_1 and a white number, with no flag and no stars.
                if (playerInstance.MaxAvailableLevel < levelNum)
                {
                    buttonSprite.SetSprite(mapButtonAtlas, "spot_1");

                    LevelNumber.color = Color.white;

                    flag.SetActive(false);
                    starsGroup.SetActive(false);
                }
                else
                {
                    LevelNumber.color = Color.black;
                    // The star count picks the sprite: 3 or more gives spot_5, 2 gives spot_4, 1
                    // gives spot_3, and 0 or a negative count gives spot_2.
                    if (playerInstance.levelStars[levelNum - 1] >= 3)
                    {
                        buttonSprite.SetSprite(mapButtonAtlas, "spot_5");
                    }
                    else if (playerInstance.levelStars[levelNum - 1] == 2)
                    {
                        buttonSprite.SetSprite(mapButtonAtlas, "spot_4");
                    }
                    else if (playerInstance.levelStars[levelNum - 1] == 1)
                    {
                        buttonSprite.SetSprite(mapButtonAtlas, "spot_3");
                    }
                    else
                    {
                        buttonSprite.SetSprite(mapButtonAtlas, "spot_2");
                    }

                    // Only the currently selected level shows its flag and star group.
                    if (playerInstance.CurrentLevel != levelNum)
                    {

                        flag.SetActive(false);
                        starsGroup.SetActive(false);
                    }
                    else
                    {
                        // Lights the first N star objects, where N is the star count; for example,
                        // 2 stars with three star objects turns on indices 0 and 1 and turns off
                        // index 2.
                        for (i = 0; i < stars.Length; i++)
                        {
                            if (i < playerInstance.levelStars[this.levelNum - 1])
                            {
                                stars[i].SetActive(true);
                            }
                            else
                            {
                                stars[i].SetActive(false);
                            }
                        }

                        flag.SetActive(true);
                        // A negative count hides the star group while the flag stays visible.
                        if (playerInstance.levelStars[levelNum - 1] < 0)
                        {
                            starsGroup.SetActive(false);
                        }
                        else
                        {
                            starsGroup.SetActive(true);
                        }
                    }
                }
            }
            else
            {
                // The bonus branch repeats the main one using MaxAvailableLevelBonus,
                // levelStarsBonus and CurrentLevelBonus.
                if (playerInstance.MaxAvailableLevelBonus < levelNum)
                {
                    buttonSprite.SetSprite(mapButtonAtlas, "spot_1");

                    flag.SetActive(false);
                    starsGroup.SetActive(false);
                    LevelNumber.color = Color.white;
                }
                else
                {
                    LevelNumber.color = Color.black;
                    if (playerInstance.levelStarsBonus[levelNum - 1] >= 3)
                    {
                        buttonSprite.SetSprite(mapButtonAtlas, "spot_5");
                    }
                    else if (playerInstance.levelStarsBonus[levelNum - 1] == 2)
                    {
                        buttonSprite.SetSprite(mapButtonAtlas, "spot_4");
                    }
                    else if (playerInstance.levelStarsBonus[levelNum - 1] == 1)
                    {
                        buttonSprite.SetSprite(mapButtonAtlas, "spot_3");
                    }
                    else
                    {
                        buttonSprite.SetSprite(mapButtonAtlas, "spot_2");
                    }

                    if (playerInstance.CurrentLevelBonus != levelNum)
                    {

                        flag.SetActive(false);
                        starsGroup.SetActive(false);
                    }
                    else
                    {
                        for (i = 0; i < stars.Length; i++)
                        {
                            if (i < playerInstance.levelStarsBonus[levelNum - 1])
                            {
                                stars[i].SetActive(true);
                            }
                            else
                            {
                                stars[i].SetActive(false);
                            }
                        }

                        flag.SetActive(true);
                        if (playerInstance.levelStarsBonus[levelNum - 1] < 0)
                        {
                            starsGroup.SetActive(false);
                        }
                        else
                        {
                            starsGroup.SetActive(true);
                        }
                    }
                }
            }
        }
	}
}
