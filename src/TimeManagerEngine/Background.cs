/*
 * Picks the level background sprite and one optional particle pack once, at Start, from Player.I.
 * In main-level mode the current level number selects one of five world backgrounds. A few
 * specific level numbers are checked before the plain range limits. In bonus mode the bonus level
 * number selects from worlds 5, 3 and 2. The particle packs may be left unassigned, because each
 * one is null-checked; backSprite and backAtlas are not checked and must be set.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class Background : MonoBehaviour
    {
        public tk2dSpriteCollectionData backAtlas;
        public tk2dBaseSprite backSprite;

        public GameObject m_ParticlesPack01;
        public GameObject m_ParticlesPack02;
        public GameObject m_ParticlesPack03;
        public GameObject m_ParticlesPack04;
        public GameObject m_ParticlesPack05;

        void Start()
        {
            // Any mode other than mainLevels is treated as bonus and reads CurrentLevelBonus
            // instead of CurrentLevel.
            if (Player.I.SelectedLevelsMode == LevelsModeEnum.mainLevels)
            {
                // Levels 79 and 80 are tested here so they get world 1 even though later branches
                // would also match them.
                if (Player.I.CurrentLevel <= 20 || Player.I.CurrentLevel == 79 || Player.I.CurrentLevel == 80)
                {
                    backSprite.SetSprite(backAtlas, "bg_world_1");

                    if (m_ParticlesPack01 != null)
                    {
                        m_ParticlesPack01.SetActive(true);
                    }
                }
                else
                if (Player.I.CurrentLevel <= 40 || Player.I.CurrentLevel == 75 || Player.I.CurrentLevel == 76)
                {
                    backSprite.SetSprite(backAtlas, "bg_world_2");

                    if (m_ParticlesPack02 != null)
                    {
                        m_ParticlesPack02.SetActive(true);
                    }
                }
                else
                if (Player.I.CurrentLevel <= 60 || Player.I.CurrentLevel == 78)
                {
                    backSprite.SetSprite(backAtlas, "bg_world_3");

                    if (m_ParticlesPack03 != null)
                    {
                        m_ParticlesPack03.SetActive(true);
                    }
                }
                else
                if (Player.I.CurrentLevel <= 80)
                {
                    backSprite.SetSprite(backAtlas, "bg_world_4");
                    
                    if (m_ParticlesPack04 != null)
                    {
                        m_ParticlesPack04.SetActive(true);
                    }
                }
                else
                {
                    backSprite.SetSprite(backAtlas, "bg_world_5");

                    if (m_ParticlesPack05 != null)
                    {
                        m_ParticlesPack05.SetActive(true);
                    }
                }
            }
            else
            {
                //bonus levels templates
                if (Player.I.CurrentLevelBonus <= 3)
                {
                    backSprite.SetSprite(backAtlas, "bg_world_5");

                    if (m_ParticlesPack05 != null)
                    {
                        m_ParticlesPack05.SetActive(true);
                    }
                }
                else
                    if (Player.I.CurrentLevelBonus <= 5)
                    {
                        backSprite.SetSprite(backAtlas, "bg_world_3");

                        if (m_ParticlesPack03 != null)
                        {
                            m_ParticlesPack03.SetActive(true);
                        }
                    }
                    else
                    {
                        backSprite.SetSprite(backAtlas, "bg_world_2");

                        if (m_ParticlesPack02 != null)
                        {
                            m_ParticlesPack02.SetActive(true);
                        }
                    }
            }
        }
    }
}
