/*
 * Keeps the level's enemy list, which LoadData fills from loaded records. Each frame, Update
 * spawns a gremlin or chest from a prefab once no object in its remove-list still exists and its
 * own delay has built up from game time. Live instances sit in enemyInstances, keyed by their
 * EnemyInfo, which blocks a second spawn until HandleEnemyDestroyed takes the entry out and raises
 * the matching events. LoadData subscribes HandleObjectDestroyed to GameLogicManager, and ClearAll
 * unsubscribes it and destroys live instances; a second LoadData without ClearAll subscribes the
 * handler twice.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace TimeManagerEngine
{
    public class EnemyManager : wqLocalSingletonBehaviour<EnemyManager>
    {
        [Serializable]
        public class EnemyPathPoint
        {
            public PathPoint point;
            public int delay;
            public bool isOneShot;
        }

        [Serializable]
        public class EnemyPath
        {
            public List<EnemyPathPoint> points = new List<EnemyPathPoint>();
        }

        [Serializable]
        public class EnemyObjectToRemove
        {
            public BaseObject obj;
        }

        [Serializable]
        public class EnemyStartConditions
        {
            public List<EnemyObjectToRemove> objectsToRemove = new List<EnemyObjectToRemove>();
        }

        /// <summary>
        /// Holds one enemy's spawn data and is the key of enemyInstances and delays; no Equals or
        /// GetHashCode override is declared, so keys match by reference and each loaded record is a
        /// distinct key.
        /// </summary>
        [Serializable]
        public class EnemyInfo
        {
            public int id;

            public ObjectType objectType;
            public EnemyPath path;
            public EnemyStartConditions conditions;
            public int delay;

            public EnemyInfo()
            {
                // Gives a non-negative id from the default hash code; LoadData overwrites it with
                // the stored id.
                id = Mathf.Abs(GetHashCode());
                path = new EnemyPath();
                conditions = new EnemyStartConditions();
            }
        }

        /// <summary>
        /// Gremlin entries stay here after their instance is destroyed, so Update spawns them
        /// again; chest entries are removed on destruction and are not spawned again.
        /// </summary>
        public List<EnemyInfo> enemies = new List<EnemyInfo>();
        /// <summary>
        /// An entry here marks an enemy as live and keeps Update from spawning it.
        /// </summary>
        public Dictionary<EnemyInfo, BaseMoveableObject> enemyInstances = new Dictionary<EnemyInfo, BaseMoveableObject>();

        public event Action<Gremlin> gremlinWasCreated_event;
        public event Action gremlinWasDestroied_event;
        public event Action gremlinAchievement;

        public event Action<Chest> chestCreated_event;
        public event Action chestDestoyed;

        /// <summary>
        /// Time built up per enemy while it waits to spawn. An entry starts at 0 on the first frame
        /// the enemy is eligible and is removed when its instance is destroyed, so a respawn waits
        /// the full delay again.
        /// </summary>
        private Dictionary<EnemyInfo, float> delays = new Dictionary<EnemyInfo, float>();

        public override void DoAwake()
        {
            base.DoAwake();
        }

        public override void OnDestroy()
        {
            // Drops every subscriber so no handler stays attached to this destroyed manager.
            gremlinWasCreated_event = null;
            gremlinWasDestroied_event = null;

            chestCreated_event = null;
            chestDestoyed = null;

            gremlinAchievement = null;
            base.OnDestroy();
        }

        public void ClearAll()
        {
            enemies.Clear();
            // Live GameObjects are destroyed before the map is cleared, because after Clear this
            // manager keeps no reference to them.
            enemyInstances.Values.Do(a => Destroy(a.gameObject));
            enemyInstances.Clear();
            delays.Clear();

            // Undoes the subscription made at the end of LoadData.
            wqLocalSingletonBehaviour<GameLogicManager>.Instance.event_beforeObjectDestroyed -= HandleObjectDestroyed;
        }

        /// <summary>
        /// Appends one EnemyInfo per record without clearing enemies first, turning stored ids into
        /// live objects through ObjectsManager and PathGraph.
        /// </summary>
        public void LoadData(List<LDEnemyInfo> ldEnemies)
        {
            foreach (var item in ldEnemies)
            {
                EnemyInfo ei = new EnemyInfo();
                ei.id = item.id;
                ei.objectType = (ObjectType)item.objectType;
                ei.delay = item.delay;

                foreach (var obj in item.conditions.objectsToRemove)
                {
                    EnemyObjectToRemove eo = new EnemyObjectToRemove();
                    // The looked-up object is stored as returned; Update treats a null obj as
                    // already removed, so such an entry does not hold back the spawn.
                    eo.obj = wqLocalSingletonBehaviour<ObjectsManager>.Instance.GetObjectById(obj.obj_id);
                    ei.conditions.objectsToRemove.Add(eo);
                }

                foreach (var point in item.path.points)
                {
                    EnemyPathPoint epp = new EnemyPathPoint();
                    epp.delay = point.delay;
                    epp.point = wqLocalSingletonBehaviour<PathGraph>.Instance.GetPathPointById(point.globalPathPoint_id);
                    epp.isOneShot = point.isOneShot;
                    ei.path.points.Add(epp);
                }

                // On any level other than 12, each chest record is dropped with even odds:
                // Random.Range with int arguments 0 and 2 returns 0 or 1.
                if (Player.I.CurrentLevel != 12 && ei.objectType == ObjectType.kObject_Enemy_Chest)
                {
                    if (UnityEngine.Random.Range(0,2) == 0)
                    {
                        Debug.LogWarning("Chest skipped");
                        continue;
                    }
                }
                enemies.Add(ei);
            }

            wqLocalSingletonBehaviour<GameLogicManager>.Instance.event_beforeObjectDestroyed += HandleObjectDestroyed;
        }

        private void HandleObjectDestroyed(BaseObject obj)
        {
            // Removes entries pointing at obj from every enemy's remove-list; an enemy whose list
            // then holds no non-null object becomes eligible on the next Update.
            enemies.Do(a => a.conditions.objectsToRemove.RemoveAll(b => b.obj == obj));
        }

        public void HandleEnemyDestroyed(BaseObject enemy, bool _giveAchievement = true)
        {
            // Does nothing unless the enemy's info is in enemyInstances, so a repeated call for
            // the same instance raises no second event.
            if (enemy.IsGremlin)
            {
                if (enemyInstances.ContainsKey((enemy as Gremlin).info))
                {
                    enemyInstances.Remove((enemy as Gremlin).info);
                    delays.Remove((enemy as Gremlin).info);
                    if (gremlinWasDestroied_event != null)
                        gremlinWasDestroied_event();

                    // The achievement event fires only when _giveAchievement is true, so a caller
                    // can remove a gremlin without granting it.
                    if (_giveAchievement && gremlinAchievement != null)
                        gremlinAchievement();
                }
            }
            else if (enemy is Chest)
            {
                if (enemyInstances.ContainsKey((enemy as Chest).info))
                {
                    enemyInstances.Remove((enemy as Chest).info);
                    delays.Remove((enemy as Chest).info);
                    enemies.Remove((enemy as Chest).info);
                    if (chestDestoyed != null)
                        chestDestoyed();
                }
            }
        }

        private void Update()
        {
            // An enemy is eligible once none of its remove-list objects is non-null; an empty list
            // makes it eligible at once.
            var enemiesToSpawn = enemies.Where(a => !a.conditions.objectsToRemove.Any(b => b.obj != null)).ToList();
            enemiesToSpawn.RemoveAll(a => enemyInstances.ContainsKey(a));

            foreach (var item in enemiesToSpawn)
            {
                if (!delays.ContainsKey(item))
                    delays.Add(item, 0);

                // Example: with delay 5 and gameDTime 0.02 each frame, the total reaches 5 after
                // 250 eligible frames; with delay 0 the enemy spawns on its first eligible frame,
                // as long as gameDTime is not negative.
                delays[item] += AppTimer.I.gameDTime;
                if (delays[item] >= item.delay)
                {
                    var prefab = ObjectsManager.I.GetPrefab(item.objectType);
                    var go = Instantiate(prefab);
                    if (item.objectType == ObjectType.kObject_Enemy_Gremlin)
                    {
                        var gremlin = go.GetComponent<Gremlin>();
                        gremlin.info = item;
                        gremlin.Init(item.objectType);
                        // Adding to enemyInstances before the event keeps the next Update from
                        // spawning this enemy again.
                        enemyInstances.Add(item, gremlin);
                        if (gremlinWasCreated_event != null)
                            gremlinWasCreated_event(gremlin);
                    }
                    else if (item.objectType == ObjectType.kObject_Enemy_Chest)
                    {
                        var chest = go.GetComponent<Chest>();
                        chest.info = item;
                        chest.Init(item.objectType);
                        enemyInstances.Add(item, chest);
                        if (chestCreated_event != null)
                            chestCreated_event(chest);
                    }

                }
            }
        }
    }

}
