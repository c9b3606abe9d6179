/*
 * Level data as stored in StreamingAssets/Levels/*.txt (JSON). Field names are the JSON names.
 */
using System.Collections.Generic;

namespace TimeManagerEngine
{
    /// <summary>
    /// Every member is created up front, so a new or cleared level holds empty lists and zeroed
    /// conditions rather than nulls.
    /// </summary>
    public class LDLevel
    {
        public LDStartCondition start_condition = new LDStartCondition();
        public LDEndCondition end_condition = new LDEndCondition();
        public List<LDTask> level_tasks = new List<LDTask>();
        public List<LDGridCell> grid_cells = new List<LDGridCell>();
        public List<LDEnvObject> env_objects = new List<LDEnvObject>();
        public List<LDPathPoint> path_points = new List<LDPathPoint>();
        public List<LDPathJoint> path_joints = new List<LDPathJoint>();
        public List<LDObject> objects = new List<LDObject>();
        public List<LDEnemyInfo> enemies = new List<LDEnemyInfo>();

        /// <summary>
        /// The two conditions get new objects, but the lists are emptied in place, so any code
        /// still holding one of these lists sees it empty.
        /// </summary>
        public void Clear()
        {
            start_condition = new LDStartCondition();
            end_condition = new LDEndCondition();
            level_tasks.Clear();
            grid_cells.Clear();
            env_objects.Clear();
            path_points.Clear();
            path_joints.Clear();
            objects.Clear();
            enemies.Clear();
        }
    }

    public class LDStartCondition
    {
        public int food;
        public int wood;
        public int stone;
        public int gem;

        public int house01;
        public int mill01;
        public int sawmill01;
        public int quarry01;
        public int mine01;
        public int barracks01;
        public int magichouse01;
        public int humoristhouse01;

        public List<int> availableBoosts = new List<int>();
    }

    public class LDEndCondition
    {
        public int end_condition_total;
        public int end_condition_amount01;
        public int end_condition_amount02;
        public int end_condition_amount03;
    }

    public class LDTask
    {
        public int task_type;
        public int task_amount;
    }

    /// <summary>
    /// HexGrid.LoadData uses x and y directly as the world position of the cell object.
    /// </summary>
    public class LDGridCell
    {
        public int id;
        public int x;
        public int y;
    }

    public class LDEnvObject
    {
        public int id;
        public int type;
        public float pos_x;
        public float pos_y;
    }

    public class LDPathPoint
    {
        public int id;
        public float pos_x;
        public float pos_y;
    }

    /// <summary>
    /// Joins two path points, given by their ids.
    /// </summary>
    public class LDPathJoint
    {
        public int id;
        public int point_id01;
        public int point_id02;
    }

    /// <summary>
    /// ObjectsManager.LoadData casts type and objToBuild to ObjectType and looks up pathPoint_id in
    /// PathGraph. It passes additionalInfo_1 and additionalInfo_2 on unchanged to the created
    /// object. It also derives depth from pos_y.
    /// </summary>
    public class LDObject
    {
        public int id;
        public int type;
        public int pathPoint_id;
        public float pos_x;
        public float pos_y;
        public int additionalInfo_1;
        public int additionalInfo_2;
        /// <summary>
        /// 0 here becomes ObjectType.Undefined after the cast.
        /// </summary>
        public int objToBuild;
    }

    public class LDEnemyInfo
    {
        public int id;
        public int objectType;
        public int delay;
        public LDEnemyConditions conditions = new LDEnemyConditions();
        public LDEnemyPath path = new LDEnemyPath();
    }

    public class LDEnemyConditions
    {
        public List<LDEnemyObjectToRemove> objectsToRemove = new List<LDEnemyObjectToRemove>();
    }

    public class LDEnemyObjectToRemove
    {
        public int obj_id;
    }

    public class LDEnemyPath
    {
        public List<LDEnemyPathPoint> points = new List<LDEnemyPathPoint>();
    }

    public class LDEnemyPathPoint
    {
        public int delay;
        public int globalPathPoint_id;
        public bool isOneShot;
    }
}
