/*
 * PathGraph's search record for one path point: the best length found so far from the start and
 * the point it was reached from.
 */
namespace TimeManagerEngine
{
    public class PathPointToFind
    {
        public const int PNT_NO_WAY = 999999;

        public PathPoint pathPoint;
        public PathPoint prevPoint;
        public float length = PNT_NO_WAY;

        public void Clear()
        {
            length = PNT_NO_WAY;
            prevPoint = null;
        }
    }
}
