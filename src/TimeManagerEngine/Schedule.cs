/*
 * Runs an action after a delay in seconds, through the scene's ScheduleHelper. With gameTime the
 * delay passes only while the game runs (AppTimer.gameTimeScale).
 */
using System;

namespace TimeManagerEngine
{
    public static class Schedule
    {
        public static void Action(Action action, float delay, bool gameTime = false)
        {
            ScheduleHelper.I.AddTask(action, delay, gameTime);
        }
    }
}
