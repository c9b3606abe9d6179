/*
 * classicMode is the timed mode; easyMode has no level timer.
 */
namespace TimeManagerEngine
{
    public enum GameMode
    {
        classicMode = 0,
        easyMode = 1
    }
}
