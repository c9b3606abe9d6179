/*
 * A jukebox panel where each ExtrasSong button toggles one music track. ActiveSong holds the
 * playing index, or -1 for none, and leaving the panel restores the main-menu music.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class MusicPanel : wqWindowCustomClip
    {

        public static MusicPanel Instance;
        public ExtrasSong[] ExtrasSongArr;
        private int ActiveSong = -1;


        public void OnBackBtnClick()
        {
            OffAllSongBtn();
            ActiveSong = -1;
            wqGlobalSingletonBehaviour<AudioManager>.I.PlayMusic(AudioClipId.music_main_menu);
            wqLocalSingletonBehaviour<wqSingleWindowManager>.Instance.wndManager.HideWnd(this, true, false);
            
        }

        protected override void Awake()
        {
            base.Awake();

            Instance = this;
        }

        public void ChooseOtherSong(int songId)
        {
            OffAllSongBtn();
            // Choosing the active song again clears the selection and plays entry 0. For example,
            // picking 2 plays entry 2, and picking 2 again plays entry 0 and resets ActiveSong to
            // -1. songId must be a valid index in both ExtrasSongArr and musicAudioClipEntities.
            if (ActiveSong == songId)
            {
                wqGlobalSingletonBehaviour<AudioManager>.I.PlayMusic(wqGlobalSingletonBehaviour<AudioManager>.I.musicAudioClipEntities[0].Id);
                ActiveSong = -1;
            }
            else
            {
                ExtrasSongArr[songId].ChooseSprite(true);
                ActiveSong = songId;
                wqGlobalSingletonBehaviour<AudioManager>.I.PlayMusic(wqGlobalSingletonBehaviour<AudioManager>.I.musicAudioClipEntities[songId].Id);
            }
        }

        private void OffAllSongBtn()
        {
            for (int i = 0; i < ExtrasSongArr.Length; i++)
                ExtrasSongArr[i].ChooseSprite(false);
        }
    }
}
