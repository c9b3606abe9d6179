/*
 * Holds the scene's scheduled actions and runs each once its delay has passed; ClearTaskList drops
 * the ones still waiting.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
    public class ScheduleHelper : wqLocalSingletonBehaviour<ScheduleHelper>
    {
        /// <summary>
        /// One pending action and its remaining delay; gameTime picks which clock counts it down.
        /// </summary>
        private class ScheduledTask
        {
            public Action action;
            public float timeLeft;
            public bool gameTime;
        }

        private List<ScheduledTask> tasks = new List<ScheduledTask>();

        public void AddTask(Action action, float delay, bool gameTime)
        {
            tasks.Add(new ScheduledTask { action = action, timeLeft = delay, gameTime = gameTime });
        }

        public void ClearTaskList()
        {
            tasks.Clear();
        }

        private void Update()
        {
            // Due tasks are collected first and run in a second pass, so an action can add new
            // tasks without changing the list being walked. A task added this way starts counting
            // on the next frame.
            List<ScheduledTask> due = new List<ScheduledTask>();
            foreach (ScheduledTask task in tasks)
            {
                // With gameTime the step is AppTimer.I.gameDTime, otherwise Time.deltaTime. For
                // example, a delay of 1 with steps of 0.4 goes 0.6, 0.2, -0.2 and runs on the
                // third frame.
                task.timeLeft -= task.gameTime ? AppTimer.I.gameDTime : Time.deltaTime;
                if (task.timeLeft <= 0f)
                {
                    due.Add(task);
                }
            }
            foreach (ScheduledTask task in due)
            {
                // Removed before its action runs, so each task runs once.
                tasks.Remove(task);
                task.action();
            }
        }
    }
}
