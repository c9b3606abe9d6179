/*
 * Shows the level's tasks as text rows that wrap into lines, and refreshes each task's remaining
 * amount whenever the task manager raises its change event. When a task's remaining amount reaches
 * zero, it is redrawn in a completion colour and a particle effect sweeps across its text and
 * back. After that the task is blanked and marked finished. The next refresh hides finished and
 * None rows and lays out the rows again in index order, so each position depends on the row before
 * it.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace TimeManagerEngine
{
    public class TasksPanel : MonoBehaviour
    {
        public tk2dSpriteCollectionData taskIconsAtlas;
        public tk2dTextMesh[] tasks;
        public tk2dBaseSprite[] tasksIcons;
        public ParticleSystem[] tasksEndEffect;

        private GameObject[] tasksParent;
        private Vector3 startTaskPos = new Vector3(-470, 125f, 0);
        private Vector3 currTaskPos = Vector3.zero;
        private float offCol = 60;
        private float offRow = -75;
        private float maxPosX = 700;
        /// <summary>
        /// Per-task flags, sized to the tasks array in Start. A completing task has isTaskAnimate
        /// set during its effect, and then isTaskFinished set with isTaskAnimate cleared.
        /// </summary>
        private bool[] isTaskAnimate;
        private bool[] isTaskFinished;
        private int taskRemainingAmount;
        private int i;
        private Bounds textBoundsPrev = new Bounds();
        private Bounds textBoundsCurr = new Bounds();

        void Start()
        {
            TaskManager.Instance.event_taskChanged += UpdateTasks;
            // The arrays are sized to tasks, and UpdateTasks indexes them by position in taskType,
            // so taskType must not be longer than tasks.
            tasksParent = new GameObject[tasks.Length];
            isTaskFinished = new bool[tasks.Length];
            isTaskAnimate = new bool[tasks.Length];

            for (i = 0; i < tasks.Length; i++)
            {
                tasksParent[i] = tasks[i].transform.parent.gameObject;
                isTaskFinished[i] = false;
                isTaskAnimate[i] = false;
            }
        }

        void UpdateTasks()
        {
            for (i = 0; i < TaskManager.Instance.taskType.Length; i++)
            {
                if (!isTaskFinished[i] && (TaskType)TaskManager.Instance.taskType[i] != TaskType.None)
                {
                    // Remaining equals the target minus the amount gathered, clamped at zero. For
                    // example, a target of 10 with 12 gathered gives 0, which starts the
                    // completion path.
                    taskRemainingAmount = Mathf.Max(0, TaskManager.Instance.taskAmount[i] - TaskManager.Instance.taskHaveAmount[i]);

                    if (i == 4)
                        print("taskRemainingAmount  " + taskRemainingAmount);

                    if (taskRemainingAmount > 0)
                    {
                        tasks[i].text = "^cFFFF" + LocalizationManager.GetLocalizedString(GameConsts.TaskToString(TaskManager.Instance.taskType[i])) + "^cdf9f " + "(" + taskRemainingAmount.ToString() + ")";
                    }
                    else if (!isTaskAnimate[i])
                    {
                        tasks[i].text = "^c440F" + LocalizationManager.GetLocalizedString(GameConsts.TaskToString(TaskManager.Instance.taskType[i])) + " " + "(" + taskRemainingAmount.ToString() + ")";
                        // Zeroing the target keeps the remaining amount at 0 on later refreshes.
                        // The animate flag stops a second effect from starting while this one
                        // runs.
                        TaskManager.I.taskAmount[i] = 0;

                        isTaskAnimate[i] = true;
                        StartCoroutine(IE_AnimTaskEnd(i));
                        AudioManager.I.PlaySound(AudioClipId.sound_task_completed);
                    }

                    tasks[i].Commit();

                    // Every unfinished task is placed again, because a row before it may have
                    // changed width.
                    UpdateTaskPosition(i);
                }
                else
                {
                    // The row of a finished or None task is switched off. Its text is already
                    // empty, and the next row skips the gap because this parent is inactive, so
                    // later rows close up.
                    tasksParent[i].SetActive(false);                    
                }
            }
        }

        private void UpdateTaskPosition(int index)
        {
            // Places a task after the one before it. Its x is the previous x plus the previous
            // text's estimated width, plus the gap when the previous row is visible, and the task
            // wraps when its own text would pass maxPosX. Example: previous at (-470, 125) and 300
            // wide gives x = -470 + 300 + 60 = -110. A current text 900 wide gives -110 + 900 >
            // 700, so the task moves to (-470, 50).
            if (index == 0)
            {
                tasksParent[index].transform.localPosition = startTaskPos;
                return;
            }

            textBoundsPrev = tasks[index - 1].GetEstimatedMeshBoundsForString(tasks[index - 1].text);
            textBoundsCurr = tasks[index].GetEstimatedMeshBoundsForString(tasks[index].text);

                currTaskPos = tasksParent[index - 1].transform.localPosition;
                currTaskPos.x += textBoundsPrev.size.x;
            
            if (tasksParent[index-1].activeSelf)
                currTaskPos.x += offCol;

            if (currTaskPos.x + textBoundsCurr.size.x > maxPosX)
            {
                currTaskPos.x = startTaskPos.x;
                currTaskPos.y += offRow;
            }

            tasksParent[index].transform.localPosition = currTaskPos;
        }

        /// <summary>
        /// Moves the effect at 300 units per second of GUI time from the text's start to its right
        /// edge and back. On the return it stops the particle system, and the loop ends once
        /// isPlaying becomes false. The task is then marked finished and its text cleared.
        /// </summary>
        private IEnumerator IE_AnimTaskEnd(int index)
        {
            var textBounds = tasks[index].GetEstimatedMeshBoundsForString(tasks[index].text);

            var startEffectPos = tasks[index].transform.localPosition;
            var endEffectPos = startEffectPos;
            endEffectPos.x += textBounds.size.x;
            var effectPos = startEffectPos;
            // The effect keeps its own z so it stays at its draw depth while it follows the text.
            effectPos.z = tasksEndEffect[index].transform.localPosition.z;
            float moveEffectSpeed = 300;
            float dir = 1;

            tasksEndEffect[index].gameObject.SetActive(true);
            tasksEndEffect[index].Play();
            while (tasksEndEffect[index].isPlaying)
            {
                effectPos.x += dir * moveEffectSpeed * AppTimer.Instance.guiDTime;
                if (dir > 0 &&  effectPos.x > endEffectPos.x)
                {
                    effectPos.x = endEffectPos.x;
                    dir *= -1;
                }
                else if (dir < 0 && effectPos.x < startEffectPos.x)
                {
                    effectPos.x = startEffectPos.x;
                    dir *= -1;
                    tasksEndEffect[index].Stop();
                }

                tasksEndEffect[index].transform.localPosition = effectPos;

                yield return 0;
            }

            isTaskFinished[index] = true;
            isTaskAnimate[index] = false;

            tasks[index].text = string.Empty;
            tasks[index].Commit();

            // Only the last animation to finish runs UpdateTasks again, which hides the finished
            // rows and lays out the rest once.
            var isNeedUpdate = true;

            foreach (var isAni in isTaskAnimate)
            {
                if (isAni)
                {
                    isNeedUpdate = false;
                    break;
                }
            }

            if (isNeedUpdate)
            {
                UpdateTasks();
            }
        }
    }
}
