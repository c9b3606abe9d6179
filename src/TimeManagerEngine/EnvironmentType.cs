/*
 * Decoration kinds. The numbers are stored in level files (env_objects.type); every name but
 * Env_BEGIN_ is "Env_" + a sprite name of the environment atlas.
 */
namespace TimeManagerEngine
{
    /// <summary>
    /// Values run from 0 to 40 without gaps: ten trees, ten bushes, ten stones, four flowers, two
    /// roads and four grass. A new kind needs an unused number, because renumbering changes what
    /// saved levels show. Each name has to match a sprite name, or the lookup of Env_ plus that
    /// name finds nothing.
    /// </summary>
    public enum EnvironmentType
    {
        /// <summary>
        /// Env_BEGIN_ is the one name with no sprite of its own behind it.
        /// </summary>
        Env_BEGIN_ = 0,
        Env_tree_1 = 1,
        Env_tree_2 = 2,
        Env_tree_3 = 3,
        Env_tree_4 = 4,
        Env_tree_5 = 5,
        Env_tree_6 = 6,
        Env_tree_7 = 7,
        Env_tree_8 = 8,
        Env_tree_9 = 9,
        Env_tree_10 = 10,
        Env_bush_1 = 11,
        Env_bush_2 = 12,
        Env_bush_3 = 13,
        Env_bush_4 = 14,
        Env_bush_5 = 15,
        Env_bush_6 = 16,
        Env_bush_7 = 17,
        Env_bush_8 = 18,
        Env_bush_9 = 19,
        Env_bush_10 = 20,
        Env_stone_1 = 21,
        Env_stone_2 = 22,
        Env_stone_3 = 23,
        Env_stone_4 = 24,
        Env_stone_5 = 25,
        Env_stone_6 = 26,
        Env_stone_7 = 27,
        Env_stone_8 = 28,
        Env_stone_9 = 29,
        Env_stone_10 = 30,
        Env_flower_1 = 31,
        Env_flower_2 = 32,
        Env_flower_3 = 33,
        Env_flower_4 = 34,
        Env_road_1 = 35,
        Env_road_2 = 36,
        Env_grass_1 = 37,
        Env_grass_2 = 38,
        Env_grass_3 = 39,
        Env_grass_4 = 40
    }
}
