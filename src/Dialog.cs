/*
 * Walks through a sequence of dialog objects, then hands control to DialogsManager's start
 * message.
 */
using UnityEngine;

using TimeManagerEngine;

public class Dialog : MonoBehaviour
{
    public int TargetLevel;
    public LevelsModeEnum TargetLevelType;
    public GameObject[] Dialogs;

    private int _currentDialog;

    public void NextDialog()
    {
        _currentDialog++;

        // The first element is taken to be visible already, because _currentDialog starts at 0.
        if (_currentDialog < Dialogs.Length) {
            Dialogs[_currentDialog - 1].SetActive(false);
            Dialogs[_currentDialog].SetActive(true);
            return;
        }

        Dialogs[_currentDialog - 1].SetActive(false);
        DialogsManager.Instance.ShowStartMesage();
    }
}
