/*
 * Two sets of levels: main levels are 0 and bonus levels are 1.
 */
namespace TimeManagerEngine
{
    public enum LevelsModeEnum
    {
        mainLevels = 0,
        bonusLevels = 1
    }
}
