/*
 * Runs a comic scene built from ComicsList pages: it plays comics music, forwards Next clicks to
 * the current page and opens the pages in turn as each one finishes. After the last page, or when
 * Skip is pressed, it picks the next scene and loads Loader.
 */
using UnityEngine;
using TimeManagerEngine;

public class ComicsManager : MonoBehaviour
{
    public static ComicsManager Instance;

    public int ComicsID;
    public ComicsList[] ComicsLists;

    private int _currentListNumber;

    void Awake()
    {
	    // Set in Awake so that ComicsList pages can call back through Instance; only the most
	    // recently awakened ComicsManager can be reached this way.
	    Instance = this;
		wqGlobalSingletonBehaviour<AudioManager>.I.PlayMusic(AudioClipId.music_comics);
    }

    public void OnBtnNextClick()
    {
		wqGlobalSingletonBehaviour<AudioManager>.I.PlaySound(AudioClipId.sound_btn_click, 0f);

        if (_currentListNumber < ComicsLists.Length)
        {
            ComicsLists[_currentListNumber].GoToNextDescription();
        }
    }

    public void OnBtnSkipClick()
    {
		wqGlobalSingletonBehaviour<AudioManager>.I.PlaySound(AudioClipId.sound_btn_click, 0f);

        CloseComicsScene();
    }

    public void GoToNextList()
    {
        _currentListNumber++;

        if (_currentListNumber < ComicsLists.Length)
        {
            OpenNextList();
        }
        else
        {
            CloseComicsScene();
        }
    }

    private void OpenNextList()
    {
        // The finished page's index already equals its caption count, so HidePrevDescription hides
        // its last caption; the new page starts at caption 0.
        ComicsLists[_currentListNumber - 1].HidePrevDescription();
        ComicsLists[_currentListNumber].gameObject.SetActive(true);
        ComicsLists[_currentListNumber].ShowNextDescription();
    }

    private void CloseComicsScene()
    {
	    // Goes to MetaMap when MaxAvailableLevel is 1 or CurrentLevel is 100, and to Game_temp
	    // otherwise.
	    if (Player.I.MaxAvailableLevel == Player.MIN_LEVEL || Player.I.CurrentLevel == Player.MAX_LEVEL)
		    Player.I.NextScene = "MetaMap";
	    else
		    Player.I.NextScene = "Game_temp";

		Application.LoadLevel("Loader");
    }
}
