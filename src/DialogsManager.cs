/*
 * Before a level starts, looks for a dialog aimed at the player's current level and mode. The
 * first match is instantiated under this object with the shadow shown; if nothing matches, the
 * start message appears and the shadow is hidden.
 */
using TimeManagerEngine;
using UnityEngine;

public class DialogsManager : MonoBehaviour
{
    public static DialogsManager Instance;

    public Dialog[] DialogsArr;
    public GameObject Shadow;

    private int _levelNumber = 1;


    private void Awake()
    {
        Instance = this;
    }

    public void CheckDialog()
    {
        for (int i = 0; i < DialogsArr.Length; i++)
        {
            // A dialog matches when its mode equals the selected mode and either that mode is
            // mainLevels with TargetLevel equal to CurrentLevel, or it is bonusLevels with
            // TargetLevel equal to CurrentLevelBonus. Example: bonusLevels with CurrentLevelBonus
            // 3 matches TargetLevel 3.
            if ((DialogsArr[i].TargetLevel == Player.I.CurrentLevel &&
               DialogsArr[i].TargetLevelType == Player.I.SelectedLevelsMode && DialogsArr[i].TargetLevelType == LevelsModeEnum.mainLevels) ||
              (DialogsArr[i].TargetLevel == Player.I.CurrentLevelBonus &&
              DialogsArr[i].TargetLevelType == Player.I.SelectedLevelsMode && (DialogsArr[i].TargetLevelType == LevelsModeEnum.bonusLevels) ))
            {
                Debug.Log("DialogsArr[i].TargetLevel - " + DialogsArr[i].TargetLevel +
                     ";  Player.I.CurrentLevel - " + Player.I.CurrentLevel +
                     ";  DialogsArr[i].TargetLevelType - " + DialogsArr[i].TargetLevelType +
                     ";  Player.I.SelectedLevelsMode - " + Player.I.SelectedLevelsMode);


                ShowDialog(i);
                return;
            }
        }

        ShowStartMesage();
    }

    public void ShowDialog(int dialogNumber)
    {
        Instantiate(DialogsArr[dialogNumber], transform);
        Shadow.SetActive(true);
    }

    public void ShowStartMesage()
    {
        wqLocalSingletonBehaviour<TimeManagerEngine.GameGUIManager>.Instance.ShowStartMesage();
        Shadow.SetActive(false);
    }
}
