using UnityEngine;
using UnityEngine.Events;

namespace TimeManagerEngine
{
    /// <summary>
    /// The settings window. On show it stores the current volumes, fullscreen and cursor values,
    /// hides the desktop-only toggles on iOS and Android, and syncs the icons and sliders. Sliders
    /// and mute buttons write to Player at once, and the cursor toggle takes effect at once. The
    /// fullscreen toggle is only noted in _isFullScreen until OK. Decline restores the stored
    /// values and saves; OK applies a changed fullscreen value and saves. Both then close the
    /// window in MetaMap or MainMenu, and switch to "PausePanel" in other scenes.
    /// </summary>
    public class SettingsPanel : wqWindowCustomClip
    {
        public tk2dSpriteButton soundButton, musicButton;

        public tk2dUIScrollbar soundSlider, musicSlider;


        public tk2dUIToggleButton fullScreenToggle, systemCursorToggle;

        public tk2dSprite SoundLight, MusicLight;
        public UnityEvent m_ShowCreditsEvent;
        
        /// <summary>
        /// Snapshots taken in OnStartShow; Decline writes them back.
        /// </summary>
        private int soundVolumeCachedValue = 0;
        private int musicVolumeCachedValue = 0;

        private bool fullscreenCachedValue = false;
        private bool systemCursorCachedValue = false;

        private bool _isFullScreen;

        protected override void OnStartShow()
        {
            base.OnStartShow();

            // On mobile the fullscreen and cursor snapshots are not refreshed, so they keep their
            // last values.
            if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
            {
                fullScreenToggle.gameObject.SetActive(false);
                systemCursorToggle.gameObject.SetActive(false);
            }
            else
            {
                fullscreenCachedValue = Player.Instance.Fullscreen;
                fullScreenToggle.IsOn = fullscreenCachedValue;

                systemCursorCachedValue = Player.Instance.SystemCursor;
                systemCursorToggle.IsOn = systemCursorCachedValue;
            }

            soundVolumeCachedValue = Player.Instance.SoundVolume;
            musicVolumeCachedValue = Player.Instance.MusicVolume;

            UpdateIcons();
            UpdateScrollbars();

            _isFullScreen = fullscreenCachedValue;
        }
        
        public void OnSliderSound_ValueChanged(tk2dUIScrollbar soundScrollbar)
        {
            // Maps the 0..1 slider to a 0..100 int, truncating. For example, 0.456 becomes 45.
            Player.Instance.SoundVolume = (int)(soundScrollbar.Value * 100.0f);

            // The indicator light is on only above 0.15.
            if (soundScrollbar.Value > 0.15f)
            {
                SoundLight.gameObject.SetActive(true);
            }
            else
            {
                SoundLight.gameObject.SetActive(false);
            }

            UpdateIcons();
        }

        public void OnSliderMusic_ValueChanged(tk2dUIScrollbar musicScrollbar)
        {
            Player.Instance.MusicVolume = (int)(musicScrollbar.Value * 100.0f);

            if (musicScrollbar.Value > 0.15f)
            {
                MusicLight.gameObject.SetActive(true);
            }
            else
            {
                MusicLight.gameObject.SetActive(false);
            }

            UpdateIcons();
        }

        public void OnToggleFullscreen_Toggle(tk2dUIToggleButton fullscreenToggleButton)
        {
            _isFullScreen = fullscreenToggleButton.IsOn;
        }

        public void OnToggleSystemCursor_Changed(tk2dUIToggleButton systemCursorToggleButton)
        {
            Player.Instance.SystemCursor = systemCursorToggleButton.IsOn;

            if (Player.Instance.SystemCursor)
            {
                // A null texture returns to the system cursor. Otherwise the project cursor is
                // used with its hotspot at the top-left.
                Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
            }
            else
            {
                Cursor.SetCursor(ProjectSettings.I.cursorTexture, Vector2.zero, CursorMode.Auto);
            }
        }

        public void OnButtonSound_Clicked()
        {
            Player.Instance.IsMuteSound = !Player.Instance.IsMuteSound;

            UpdateIcons();
            // Re-reads the volumes from Player into the sliders after the mute change.
            UpdateScrollbars();
        }

        public void OnButtonMusic_Clicked()
        {
            Player.Instance.IsMuteMusic = !Player.Instance.IsMuteMusic;

            UpdateIcons();
            UpdateScrollbars();
        }

        public void OnButtonDecline_Clicked()
        {
            Player.Instance.SoundVolume = soundVolumeCachedValue;
            Player.Instance.MusicVolume = musicVolumeCachedValue;

            Player.Instance.Fullscreen = fullscreenCachedValue;
            // Setting the toggle and calling the handler directly also puts the cursor image back,
            // not just the stored flag.
            systemCursorToggle.IsOn = systemCursorCachedValue;
            OnToggleSystemCursor_Changed(systemCursorToggle);

            Player.Instance.Save();

            if (Application.loadedLevelName.Equals("MetaMap") || Application.loadedLevelName.Equals("MainMenu"))
            {
                wqSingleWindowManager.Instance.wndManager.HideWnd(this);
            }
            else
                wqSingleWindowManager.Instance.wndManager.ChangeWndTo("PausePanel");
        }

        public void OnButtonOk_Clicked()
        {
			// Fullscreen is written only when it differs from the value seen at show time.
			if(_isFullScreen != fullscreenCachedValue)
			{
				Player.Instance.Fullscreen = _isFullScreen;
			}

            Player.Instance.Save();

            // In MainMenu a fullscreen change reloads the scene.
            if(Application.loadedLevelName.Equals("MainMenu") && _isFullScreen != fullscreenCachedValue)
            {
                Application.LoadLevel("MainMenu");
            }
			
			if (Application.loadedLevelName.Equals("MetaMap") || Application.loadedLevelName.Equals("MainMenu"))
            {
                wqSingleWindowManager.Instance.wndManager.HideWnd(this);
            }
            else 
                wqSingleWindowManager.Instance.wndManager.ChangeWndTo("PausePanel");
        }

        public void OnButtonCredits_Clicked()
        {
            m_ShowCreditsEvent.Invoke(); 
        }

        public void OnButtonMode_Clicked()
        {
            wqSingleWindowManager.Instance.wndManager.ChangeWndTo("ModePanel");
        }

        private void UpdateScrollbars()
        {
            // Converts the stored 0..100 volume back to a slider value. For example, 45 becomes
            // 0.45.
            soundSlider.Value = Player.Instance.SoundVolume / 100f;
            musicSlider.Value = Player.Instance.MusicVolume / 100f;

            if (soundSlider.Value > 0.15f)
            {
                SoundLight.gameObject.SetActive(true);
            }
            else
            {
                SoundLight.gameObject.SetActive(false);
            }
            if (musicSlider.Value > 0.15f)
            {
                MusicLight.gameObject.SetActive(true);
            }
            else
            {
                MusicLight.gameObject.SetActive(false);
            }
        }

        private void UpdateIcons()
        {
            // The button icons follow only the mute flags, not the volume levels.
            soundButton.ButtonState = Player.Instance.IsMuteSound ?
                                        tk2dSpriteButton.eButtonState.Mute :
                                        tk2dSpriteButton.eButtonState.Unmute;

            musicButton.ButtonState = Player.Instance.IsMuteMusic ? 
                                        tk2dSpriteButton.eButtonState.Mute :
                                        tk2dSpriteButton.eButtonState.Unmute;
        }
    }
}
