/*
 * Plays pooled one-shot sound effects and one music track with volume fades, all scaled by the
 * player's sound and music settings read as percentages. DoAwake builds a single id-to-clip lookup
 * from both the sound and the music lists, and every playback method reads from it. Music runs in
 * one of two coroutines: PlayingMusic plays a chosen id, and PlayingGameMusic plays an entry of
 * gameMusicIds. Each one stops the other before taking over musicSource. OnLevelWasLoaded
 * separately records whether the current and previous scenes were menu/map or game/comics.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


namespace TimeManagerEngine
{
    [System.Serializable]
    public class AudioClipEntity
    {
        [SerializeField]
        private AudioClipId id;
        [SerializeField]
        private AudioClip targetAudioClip;
        [SerializeField]
        private float volume = 1f;

        public AudioClipId Id { get { return id; } }
        public AudioClip TargetAudioClip { get { return targetAudioClip; } }
        public float Volume { get { return volume; } }
    }

    public class AudioManager : wqGlobalSingletonBehaviour<AudioManager>
    {
        private const int MIN_MUSIC_CLIPS_IN_ROW = 1;
        private const int MAX_MUSIC_CLIPS_IN_ROW = 1;
        private const int SILENCE_TIME_SECONDS = 0;
        private const float FADE_TIME_SECONDS = 1;

        [SerializeField]
        private List<AudioClipEntity> soundAudioClipEntities;

        [SerializeField]
        public List<AudioClipEntity> musicAudioClipEntities;

        [SerializeField]
        private List<AudioClipId> gameMusicIds;

        /// <summary>
        /// Pool of idle effect sources. PlaySound takes the first one, or adds a new component when
        /// the pool is empty, and MakeSoundAudioSourceFree puts it back once its clip has had time
        /// to finish.
        /// </summary>
        private List<AudioSource> freeSoundSources = new List<AudioSource>();
        // Audio
        private AudioSource musicSource;
        private Dictionary<AudioClipId, AudioClipEntity> cachedAudioClipEntities;
        private AudioClipEntity currentPlayingMusicClip;
        private int _gameMusicIndex;
        /// <summary>
        /// True while PlayingGameMusic owns musicSource; it tells PlayingMusic to stop that
        /// coroutine by name first.
        /// </summary>
        private bool gameMusicPlayingNow;

        private Coroutine musicCoroutine;

	    public override void DoAwake()
	    {
		    base.DoAwake();
		    // Keeps the volume of the playing track in step with the music setting.
		    Player.I.event_music_volume_changed += UpdateMusic;
			gameObject.AddComponent<AudioListener>();
			musicSource = CreateNewAudioSource();
			// Sound and music ids share this one key space, so an id that appears twice across the
			// two lists makes Dictionary.Add throw here.
			cachedAudioClipEntities = new Dictionary<AudioClipId, AudioClipEntity>();

			if (soundAudioClipEntities != null)
			{
				foreach (var item in soundAudioClipEntities)
				{
					cachedAudioClipEntities.Add(item.Id, item);
				}
			}

            int index = 0;
            print(musicAudioClipEntities.Count + " Count");
			if (musicAudioClipEntities != null)
            {
                foreach (var item in musicAudioClipEntities)
                {

                    print(index++ + "  " + item.Id);
					cachedAudioClipEntities.Add(item.Id, item);
                }
            }
	    }

	    public void UpdateMusic()
	    {
		    if (currentPlayingMusicClip != null)
		    {
			    // The music setting as a percentage times the clip's own volume; for example, 50
			    // and 0.8 give 0.4. Before any music has started there is nothing to update.
			    musicSource.volume = Player.Instance.MusicVolume / 100.0f * currentPlayingMusicClip.Volume;
		    }
	    }

		private AudioSource CreateNewAudioSource()
		{
			AudioSource source = gameObject.AddComponent<AudioSource>();
			source.loop = false;
			return source;
		}

		public void PlaySound(AudioClipId soundId, float delay = 0f)
		{
			// A nonzero delay reschedules the call through PlaySoundDelayed, which calls back with
			// no delay; only an exact 0f plays the sound at once.
			if(!delay.Equals(0f))
			{
				StartCoroutine(PlaySoundDelayed(soundId, delay));
				return;
			}

			if (!cachedAudioClipEntities.ContainsKey(soundId))
				return;
			if (freeSoundSources.Count == 0)
			{
				freeSoundSources.Add(CreateNewAudioSource());
			}
			AudioSource source = freeSoundSources[0];
			freeSoundSources.Remove(source);
			source.clip = cachedAudioClipEntities[soundId].TargetAudioClip;
			source.volume = cachedAudioClipEntities[soundId].Volume * (Player.Instance.SoundVolume / 100.0f);
			source.Play();
			// The source stays out of the pool for the length of the clip.
			StartCoroutine(MakeSoundAudioSourceFree(source, cachedAudioClipEntities[soundId].TargetAudioClip.length));
		}

		private IEnumerator MakeSoundAudioSourceFree(AudioSource source, float delay)
		{
			yield return new WaitForSeconds(delay);
			source.Stop();
			freeSoundSources.Add(source);
		}

		private IEnumerator PlaySoundDelayed(AudioClipId soundId, float delay)
		{
			yield return new WaitForSeconds(delay);
			PlaySound(soundId);
		}

		public void PlayMusic(AudioClipId musicId)
		{
			if (musicCoroutine != null)
				StopCoroutine(musicCoroutine);
			StopCoroutine("MusicFadeOut");
			StopCoroutine("MusicFadeIn");

			// Only one PlayingMusic loop runs at a time; a new request cancels the previous loop
			// and its fade, mid-fade or mid-wait.
			musicCoroutine = StartCoroutine(PlayingMusic(musicId));
		}

		private IEnumerator PlayingMusic(AudioClipId musicId)
		{
			if (gameMusicPlayingNow)
			{
				// PlayingGameMusic was started by method name, and Unity stops such a coroutine
				// only through the same string; this is why it is not held in musicCoroutine.
				StopCoroutine("PlayingGameMusic");
				gameMusicPlayingNow = false;
			}

			if (currentPlayingMusicClip != null)
			{
				// Fades the old track down to silence before switching.
				yield return StartCoroutine("MusicFadeOut");
			}

			while(true)
			{
				if (cachedAudioClipEntities.ContainsKey(musicId))
				{
					currentPlayingMusicClip = cachedAudioClipEntities[musicId];
					musicSource.clip = currentPlayingMusicClip.TargetAudioClip;
					musicSource.volume = 0;
					musicSource.Play();
				}
				if (currentPlayingMusicClip == null)
					yield break;
				// Each pass restarts the clip at zero volume, fades it up, holds for the clip
				// length minus 2 s and then fades it down. With one-second fades a pass lasts
				// about the clip's full length: a 60 s clip fades up for 1 s, holds for 58 s and
				// fades down for 1 s.
				yield return StartCoroutine("MusicFadeIn");
				yield return new WaitForSeconds(currentPlayingMusicClip.TargetAudioClip.length- 2.0f);
				yield return StartCoroutine("MusicFadeOut");
			}
		}

		public void PlayGameMusic(int  musicNumber)
		{
			_gameMusicIndex = musicNumber;
			// A second call replaces the running loop and its fade.
			StopCoroutine("PlayingGameMusic");
			StopCoroutine("MusicFadeOut");
			StopCoroutine("MusicFadeIn");
            // Started by string so that PlayingMusic can stop it by name.
            StartCoroutine("PlayingGameMusic");
        }

		private IEnumerator PlayingGameMusic()
		{
			// Cancels any PlayingMusic loop and fades its track to silence before taking over.
			if (musicCoroutine != null)
			{
				StopCoroutine(musicCoroutine);
				yield return StartCoroutine("MusicFadeOut");
				musicCoroutine = null;
			}

			gameMusicPlayingNow = true;
			while (true)
			{
                print("Play");
                // _gameMusicIndex indexes gameMusicIds, and the id found there must be in the
                // lookup built in DoAwake.
                currentPlayingMusicClip = cachedAudioClipEntities[gameMusicIds[_gameMusicIndex]];
				musicSource.clip = currentPlayingMusicClip.TargetAudioClip;
				musicSource.volume = 0;
			    musicSource.loop = true;
				musicSource.Play();
				yield return StartCoroutine("MusicFadeIn");
				yield return new WaitForSeconds(currentPlayingMusicClip.TargetAudioClip.length - 2.0f);
				yield return StartCoroutine("MusicFadeOut");
				yield return new WaitForSeconds(0);


			}
		}

		/// <summary>
		/// Fades the music down linearly, over FADE_TIME_SECONDS, from the target level to zero.
		/// The target is recomputed every frame, so a settings change during the fade is followed.
		/// For example, a target of 0.4 with 0.5 s elapsed gives 0.2. The last line forces an exact
		/// 0.
		/// </summary>
		private IEnumerator MusicFadeOut()
		{
			float elapsedTime = 0;
			while (elapsedTime <= FADE_TIME_SECONDS)
			{
				float cachedVolume = currentPlayingMusicClip.Volume * (Player.Instance.MusicVolume / 100.0f);
				float delta = elapsedTime / FADE_TIME_SECONDS * cachedVolume;
				musicSource.volume = Mathf.MoveTowards(cachedVolume, 0, delta);
				elapsedTime += Time.deltaTime;
				yield return null;
			}
			musicSource.volume = 0;
		}

		/// <summary>
		/// Fades the music up from the volume musicSource has on entry to the target level. For
		/// example, a start of 0 and a target of 0.4 give 0.1 after 0.25 s. The last line snaps to
		/// the target because the final frame can stop short of it.
		/// </summary>
		private IEnumerator MusicFadeIn()
		{
			float elapsedTime = 0;
			float cachedVolume = musicSource.volume;
			while (elapsedTime <= FADE_TIME_SECONDS)
			{
				float targetVolume = currentPlayingMusicClip.Volume * (Player.Instance.MusicVolume / 100.0f);
				float delta = elapsedTime / FADE_TIME_SECONDS * Mathf.Abs(cachedVolume - targetVolume);
				musicSource.volume = Mathf.MoveTowards(cachedVolume, targetVolume, delta);
				elapsedTime += Time.deltaTime;
				yield return null;
			}
			musicSource.volume = currentPlayingMusicClip.Volume * (Player.Instance.MusicVolume / 100.0f);
		}

	    public static bool ContinueMusicOnMap;
		/// <summary>
		/// Updated on each scene load; PrevScene keeps the value CurrentScene had before the load.
		/// </summary>
		public static SceneForMusicEnum CurrentScene;
		public static SceneForMusicEnum PrevScene;
	    public enum SceneForMusicEnum
	    {
			GameComics,
			MenuMap
	    }
		#region SceneManagment
		/// <summary>
		/// The Loader scene changes neither field, so after a load through Loader, PrevScene holds
		/// the category of the scene that was left and CurrentScene holds the category of the new
		/// one. Every scene other than MainMenu, MetaMap and Loader counts as GameComics.
		/// </summary>
		private void OnLevelWasLoaded()
		{
			print(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
			if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "MainMenu" || UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "MetaMap")
			{
				PrevScene = CurrentScene;
				CurrentScene = SceneForMusicEnum.MenuMap;
			}
			else if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "Loader")
			{
				PrevScene = CurrentScene;
				CurrentScene = SceneForMusicEnum.GameComics;
			}
		}

		#endregion
	}
}
