/*
 * Fills the level start window each time it is enabled: the header and intro text for the current
 * main or bonus level, a world picture chosen by level range, and one line for each set task with
 * its target amount. The first OK click hides the window and shows the game panel. The clicked
 * flag makes every later click do nothing.
 */
using UnityEngine;
using DG.Tweening;

namespace TimeManagerEngine 
{
    public class StartPanel : wqWindowCustomClip
    {
        public tk2dTextMesh textTitle;

        public tk2dTextMesh startLevelText;
        public tk2dSpriteCollectionData startPicturesAtlas;
        public tk2dBaseSprite startPictureSprite;

        public tk2dTextMesh[] tasks;

        private int i;

        bool _btnOkClicked;

        void OnEnable ()
        {
            if (Player.I.SelectedLevelsMode == LevelsModeEnum.mainLevels)
            {
                textTitle.text = string.Format(LocalizationManager.GetLocalizedString("goal_txt_header"), Player.Instance.CurrentLevel);
                // The level number is padded to two digits, so level 5 looks up
                // "start_txt_level05".
                startLevelText.text = LocalizationManager.GetLocalizedString("start_txt_level" + Player.Instance.CurrentLevel.ToString("00"));
            }
            else
            {
                // Bonus levels are titled as numbers above 100, so bonus level 3 shows as 103. Its
                // intro key uses the padded bonus index, "start_txt_levelBonus03".
                textTitle.text = string.Format(LocalizationManager.GetLocalizedString("goal_txt_header"), Player.Instance.CurrentLevelBonus + 100);
                startLevelText.text = LocalizationManager.GetLocalizedString("start_txt_levelBonus" + Player.Instance.CurrentLevelBonus.ToString("00"));
            }

            textTitle.Commit();
            startLevelText.Commit();

            string startPictureString = "";

            // The picture is chosen from CurrentLevel in both modes. Levels up to 20 use world 1,
            // up to 40 world 2, up to 60 world 3, up to 80 world 4, and the rest world 5. For
            // example, level 45 gives "sp_world03".
            if (Player.I.CurrentLevel <= 20)
            {
                startPictureString = "sp_world01";
            }
            else if (Player.I.CurrentLevel <= 40)
            {
                startPictureString = "sp_world02";
            }
            else if (Player.I.CurrentLevel <= 60)
            {
                startPictureString = "sp_world03";
            }
            else if (Player.I.CurrentLevel <= 80)
            {
                startPictureString = "sp_world04";
            }
            else
            {
                startPictureString = "sp_world05";
            }

            startPictureSprite.SetSprite(startPicturesAtlas, startPictureString);

            // Each row's parent is hidden first and shown again only for a task type other than
            // None, so unused rows stay hidden. The tasks array needs at least as many entries as
            // taskType.
            for (i = 0; i < TaskManager.Instance.taskType.Length; i++)
            {
                tasks[i].gameObject.transform.parent.gameObject.SetActive(false);
                
                if ((TaskType)TaskManager.Instance.taskType[i] != TaskType.None)
                {
                    // The ^c codes are tk2d inline colour tags. The task name and the bracketed
                    // target amount get different colours.
                    tasks[i].text = "^cFFFF" + LocalizationManager.GetLocalizedString(GameConsts.TaskToString(TaskManager.Instance.taskType[i])) + "^cdf9f " + "(" + TaskManager.Instance.taskAmount[i] + ")";
                    tasks[i].Commit();

                    print(GameConsts.TaskToString(TaskManager.Instance.taskType[i]) + "^cdf9f " + "(" + TaskManager.Instance.taskAmount[i] + ")");

                    tasks[i].gameObject.transform.parent.gameObject.SetActive(true);
                }
            }
        }

        public void OnButtonOk_Click()
        {
            if (!_btnOkClicked)
            {
                GameGUIManager.Instance.windowManager.HideWnd(this);
                GameGUIManager.Instance.ShowGamePanel();

                _btnOkClicked = true;
            }
        }
    }
}
