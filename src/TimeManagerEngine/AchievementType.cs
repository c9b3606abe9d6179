/*
 * Trophies. The number is the index into the player's achievements array (23 entries).
 */
namespace TimeManagerEngine
{
    public enum AchievementType
    {
        /// <summary>
        /// Expert5 through Expert100 fill indices 0 to 6 as one graded series, and the single named
        /// trophies follow from 7.
        /// </summary>
        Expert5 = 0,
        Expert10 = 1,
        Expert20 = 2,
        Expert40 = 3,
        Expert60 = 4,
        Expert80 = 5,
        Expert100 = 6,
        Reenactor = 7,
        Pilgrim = 8,
        Accelerator = 9,
        Protector = 10,
        GriffinsFriend = 11,
        Suppressor = 12,
        WorthyRuler = 13,
        Architect = 14,
        KeyKeeper = 15,
        Miner = 16,
        Navigator = 17,
        Rider = 18,
        Leader = 19,
        Wizard = 20,
        Fighter = 21,
        /// <summary>
        /// Hero holds the highest index, so each further trophy needs one more entry in the
        /// achievements array.
        /// </summary>
        Hero = 22
    }
}
