/*
 * Steps through an array of comic panels, each an Animator driven by an IsOpened bool, and then
 * leaves for the next scene through the Loader scene. Opening a panel turns off the tk2d UI
 * manager and closing one turns it back on, so tk2d input stays off while a panel is shown;
 * ChangeScene turns it back on as well. ChangeComics closes the panel at m_CurrentComics, advances
 * the index and opens the next panel, firing m_OnComicsFinished once the index passes the last
 * one.
 */
using UnityEngine;
using UnityEngine.Events;

namespace TimeManagerEngine
{
    public class ComicsController : MonoBehaviour
    {
        private const string kIsOpenedBoolName = "IsOpened";

        [SerializeField] Animator[] m_ComicsObjects;
        [SerializeField] UnityEvent m_OnComicsFinished;

        private int m_CurrentComics = 0;

        private void Awake()
        {
            if (Application.loadedLevelName.Contains("Comics"))
                wqGlobalSingletonBehaviour<AudioManager>.I.PlayMusic(AudioClipId.music_comics);
        }

        public void OpenPanel(Animator targetAnimator)
        {
            if (!targetAnimator.gameObject.activeInHierarchy)
                targetAnimator.gameObject.SetActive(true);

            targetAnimator.SetBool(kIsOpenedBoolName, true);

            // Instance__NoCreate is checked first so that no tk2d UI manager gets created just to
            // be switched off.
            if (tk2dUIManager.Instance__NoCreate)
                tk2dUIManager.Instance.enabled = false;
        }

        public void ClosePanel(Animator targetAnimator)
        {
            targetAnimator.SetBool(kIsOpenedBoolName, false);

            if (tk2dUIManager.Instance__NoCreate)
                tk2dUIManager.Instance.enabled = true;
        }

        /// <summary>
        /// Example with three panels: at index 0 it closes panel 0 and opens panel 1, at index 1 it
        /// opens panel 2, and at index 2 it closes panel 2 and fires the finished event. Past the
        /// end, each further call only fires the finished event again. Panel 0 is never opened
        /// here.
        /// </summary>
        public void ChangeComics()
        {
            if (m_CurrentComics > m_ComicsObjects.Length - 1)
            {
                m_OnComicsFinished.Invoke();
                return;
            }

            ClosePanel(m_ComicsObjects[m_CurrentComics]);

            ++m_CurrentComics;

            if (m_CurrentComics > m_ComicsObjects.Length - 1)
            {
                m_OnComicsFinished.Invoke();
                return;
            }

            if (m_CurrentComics < m_ComicsObjects.Length)
                OpenPanel(m_ComicsObjects[m_CurrentComics]);
        }

        public void OnButtonClick()
        {
            wqGlobalSingletonBehaviour<AudioManager>.I.PlaySound(AudioClipId.sound_btn_click, 0f);
        }

        public void ChangeScene()
        {
	        // NextScene is set before Loader loads. MaxAvailableLevel 1 and the listed
	        // CurrentLevel numbers lead to MetaMap; every other case leads to Game_temp.
	        if (Player.I.MaxAvailableLevel == 1 || Player.I.CurrentLevel == 14 || Player.I.CurrentLevel == 25 || Player.I.CurrentLevel == 26 || Player.I.CurrentLevel == 32 || Player.I.CurrentLevel == 49)
				Player.I.NextScene = "MetaMap";
	        else
				Player.I.NextScene = "Game_temp";

	        if (tk2dUIManager.Instance__NoCreate)
                tk2dUIManager.Instance.enabled = true;

            Application.LoadLevel("Loader");
        }
    }
}
