/*
 * Shows one trophy icon for an achievement type, and shows or hides a shared description popup
 * while its button is held. When the object is enabled or Init assigns a type, UpdateGraphics
 * reads the player's counter for that type. It then picks the sprite named after the achievement,
 * adding the _dis suffix when the counter is below 1. Press and release are forwarded to the
 * AchievementDescription singleton, which receives this element and an offset direction.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class AchievementElement : MonoBehaviour
	{
	    /// <summary>
	    /// Its integer value indexes Player.Instance.achievements, so it must stay within that
	    /// array's length.
	    /// </summary>
	    public AchievementType type;

        public tk2dSpriteCollectionData trophieAtlas;
        public tk2dBaseSprite trophieSprite;

        /// <summary>
        /// Passed unchanged to AchievementDescription.Show on press; its effect is decided there.
        /// </summary>
        public float offsetDirection = 1;

        /// <summary>
        /// Reset at the start of every UpdateGraphics call, so a disabled state from an earlier
        /// draw does not carry into the next sprite name.
        /// </summary>
        string suffix = string.Empty; 

        /// <summary>
        /// Redraws on every enable, so the icon shows progress earned while the object was
        /// inactive; it uses whatever type is set at that moment, even before Init runs.
        /// </summary>
        private void OnEnable()
        { UpdateGraphics(); }

		/// <summary>
		/// Redraws immediately because OnEnable may already have drawn the icon for the previous
		/// type.
		/// </summary>
		public void Init(AchievementType achievementType)
		{
			type = achievementType;
            UpdateGraphics();
		}

        /// <summary>
        /// Bound to the button press; the popup stays up until the release handler hides it.
        /// </summary>
        public void OnButtonAchievement_Down()
        {
            wqLocalSingletonBehaviour<AchievementDescription>.Instance.Show(this, offsetDirection);
        }

        public void OnButtonAchievement_Up()
        {
            wqLocalSingletonBehaviour<AchievementDescription>.Instance.Hide();
        }

        void UpdateGraphics()
        {
            
            // For example, Miner with a counter of 0 gives the sprite name Miner_dis, and with a
            // counter of 1 or more it gives Miner.
            suffix = string.Empty;
            if (Player.Instance.achievements[(int)type] < 1)
            {
                suffix = "_dis";
            }
    
            // Each case builds the sprite name from the achievement's own name. A type with no
            // case leaves the sprite unchanged, so a new achievement needs a case here plus both
            // the plain and _dis sprites in the atlas.
            switch(type)
            {
                case AchievementType.Expert5:
                    trophieSprite.SetSprite(trophieAtlas, "Expert5" + suffix);
                    break;
                case AchievementType.Expert10:
                    trophieSprite.SetSprite(trophieAtlas, "Expert10" + suffix);
                    break;
                case AchievementType.Expert20:
                    trophieSprite.SetSprite(trophieAtlas, "Expert20" + suffix);
                    break;
                case AchievementType.Expert40:
                    trophieSprite.SetSprite(trophieAtlas, "Expert40" + suffix);
                    break;
                case AchievementType.Expert60:
                    trophieSprite.SetSprite(trophieAtlas, "Expert60" + suffix);
                    break;
                case AchievementType.Expert80:
                    trophieSprite.SetSprite(trophieAtlas, "Expert80" + suffix);
                    break;
                case AchievementType.Expert100:
                    trophieSprite.SetSprite(trophieAtlas, "Expert100" + suffix);
                    break;
                case AchievementType.Reenactor:
                    trophieSprite.SetSprite(trophieAtlas, "Reenactor" + suffix);
                    break;
                case AchievementType.Pilgrim:
                    trophieSprite.SetSprite(trophieAtlas, "Pilgrim" + suffix);
                    break;
                case AchievementType.Accelerator:
                    trophieSprite.SetSprite(trophieAtlas, "Accelerator" + suffix);
                    break;
                case AchievementType.Protector:
                    trophieSprite.SetSprite(trophieAtlas, "Protector" + suffix);
                    break;
                case AchievementType.GriffinsFriend:
                    trophieSprite.SetSprite(trophieAtlas, "GriffinsFriend" + suffix);
                    break;
                case AchievementType.Suppressor:
                    trophieSprite.SetSprite(trophieAtlas, "Suppressor" + suffix);
                    break;
                case AchievementType.WorthyRuler:
                    trophieSprite.SetSprite(trophieAtlas, "WorthyRuler" + suffix);
                    break;
                case AchievementType.Architect:
                    trophieSprite.SetSprite(trophieAtlas, "Architect" + suffix);
                    break;
                case AchievementType.KeyKeeper:
                    trophieSprite.SetSprite(trophieAtlas, "KeyKeeper" + suffix);
                    break;
                case AchievementType.Miner:
                    trophieSprite.SetSprite(trophieAtlas, "Miner" + suffix);
                    break;
                case AchievementType.Navigator:
                    trophieSprite.SetSprite(trophieAtlas, "Navigator" + suffix);
                    break;
                case AchievementType.Rider:
                    trophieSprite.SetSprite(trophieAtlas, "Rider" + suffix);
                    break;
                case AchievementType.Leader:
                    trophieSprite.SetSprite(trophieAtlas, "Leader" + suffix);
                    break;
                case AchievementType.Wizard:
                    trophieSprite.SetSprite(trophieAtlas, "Wizard" + suffix);
                    break;
                case AchievementType.Fighter:
                    trophieSprite.SetSprite(trophieAtlas, "Fighter" + suffix);
                    break;
                case AchievementType.Hero:
                    trophieSprite.SetSprite(trophieAtlas, "Hero" + suffix);
                    break;
            }
        }

		
	}
}
