/*
 * Ids of the sounds and music tracks. AudioManager's inspector lists store them as numbers.
 */
namespace TimeManagerEngine
{
    public enum AudioClipId
    {
        /// <summary>
        /// Music tracks and sound effects share one numbering; the music_ and sound_ prefixes tell
        /// them apart.
        /// </summary>
        music_comics = 0,
        music_main_menu = 1,
        sound_achievement_earn = 2,
        sound_bonus_ready = 3,
        sound_btn_click = 4,
        sound_chest_click = 5,
        sound_chest_die = 6,
        sound_clocking = 7,
        sound_fireman_horn = 8,
        sound_well = 9,
        sound_fireman_water = 10,
        sound_firework = 11,
        sound_mission_completed = 12,
        sound_produce_food = 13,
        sound_produce_wood = 14,
        sound_produce_stone = 15,
        sound_produce_crystal = 16,
        sound_task_completed = 17,
        /// <summary>
        /// New ids belong at the end, since a changed number makes every stored entry point to a
        /// different clip.
        /// </summary>
        music_game_1 = 18,
        music_game_2 = 19,
        music_game_3 = 20
    }
}
