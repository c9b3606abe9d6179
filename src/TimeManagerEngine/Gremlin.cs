using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
    // An enemy that walks its path round and round, waiting at each point its delay (a one-shot
    // point is visited once). A fireman sent for it stops it; his honk chases it back to its spawn
    // point and off the map, and EnemyManager brings it back after its delay.
    public class Gremlin : BaseMoveableObject
    {
        public EnemyManager.EnemyInfo info;

        private List<EnemyManager.EnemyPathPoint> points;
        private int index;

        protected override void Start()
        {
            base.Start();
            uiItem.OnClick += HandleClick;
            points = new List<EnemyManager.EnemyPathPoint>(info.path.points);
            ObjectPathPoint = points[0].point;
            SetPosition(ObjectPathPoint.PointPosition + WorkersLayer);
            RunToNextPoint();
        }

        private void HandleClick()
        {
            GameLogicManager.I.OnObjectClicked(this);
        }

        private void RunToNextPoint()
        {
            StartCoroutine(WaitAndRun());
        }

        private IEnumerator WaitAndRun()
        {
            PlayAnimation(ActionType.Act_None, "idle");
            EnemyManager.EnemyPathPoint here = points[index];
            yield return new WaitForSeconds(here.delay);
            while (isRunPaused || points.Count < 2)
            {
                yield return null;
            }
            if (here.isOneShot)
            {
                points.RemoveAt(index);
            }
            else
            {
                index++;
            }
            index %= points.Count;
            curPath = GetPathToPoint(points[index].point);
            StartRunToObject(RunToNextPoint, curPath);
        }

        public void PrepareForFireman()
        {
            isRunPaused = true;
            PlayAnimation(ActionType.Act_None, "idle");
        }

        public void FiremanReached(Fireman fireman)
        {
            LookAt(fireman.transform.position);
            fireman.OnGremlinReached(this);
        }

        public void RunToSpawnPoint()
        {
            StopAllCoroutines();
            isRunPaused = false;
            uiItem.enabled = false;
            curPath = GetPathToPoint(info.path.points[0].point);
            StartRunToObject(() =>
            {
                DeInit(true, 0.1f);
                EnemyManager.I.HandleEnemyDestroyed(this);
            }, curPath);
        }
    }
}
