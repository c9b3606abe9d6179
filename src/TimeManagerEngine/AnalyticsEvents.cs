/*
 * Supplies fixed event-name strings for game start, level stars, restart, current level and zoom
 * use. Several of them end in a colon and a space so that a caller can append a value.
 */
namespace TimeManagerEngine
{
    public class AnalyticsEvents
    {
        public static string m_StartGame { get { return "Start Game"; } }
        public static string m_LevelStars { get { return "Level - Stars: "; } }
        public static string m_RestartLevel { get { return "Restart Level: "; } }
        public static string m_PlayingOnLevel { get { return "Playing On Level: "; } }
        public static string m_ZoomUsed { get { return "Zoom Used"; } }

        public static void SendEvent(string _eventName)
        {
        }
    }
}
