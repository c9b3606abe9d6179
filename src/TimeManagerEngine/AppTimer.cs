/*
 * Game time for the whole run. gameTimeScale pauses (0) or runs (1) the game's world; gameDTime is
 * the frame's time in that scale and guiDTime the frame's time for the interface, which never
 * pauses. Listeners hear each change of the scale.
 */
using System;
using UnityEngine;

namespace TimeManagerEngine
{
    public class AppTimer : wqGlobalSingletonBehaviour<AppTimer>
    {
        public event Action<float> event_GameTimeScaleChanged;

        private float m_GameTimeScale = 1f;

        public float gameTimeScale
        {
            get { return m_GameTimeScale; }
            set
            {
                if (m_GameTimeScale == value)
                {
                    return;
                }
                m_GameTimeScale = value;
                if (event_GameTimeScaleChanged != null)
                {
                    event_GameTimeScaleChanged(value);
                }
            }
        }

        public float gameDTime
        {
            get { return Time.deltaTime * m_GameTimeScale; }
        }

        public float guiDTime
        {
            get { return Time.deltaTime; }
        }
    }
}
