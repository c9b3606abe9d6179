/*
 * A route: the path points in walking order and its length. PathGraph sets length to
 * PathPointToFind.PNT_NO_WAY when there is no route.
 */
using System.Collections.Generic;

namespace TimeManagerEngine
{
    public class PathInfo : List<PathPoint>
    {
        public float length;

        public PathInfo()
        {
        }

        public PathInfo(PathInfo path) : base(path)
        {
            length = path.length;
        }

        public List<PathPoint> points
        {
            get { return this; }
        }

        public bool ContainsObstacle
        {
            get
            {
                foreach (PathPoint point in this)
                {
                    if (point.IsObstaclePoint)
                        return true;
                }
                return false;
            }
        }
    }
}
