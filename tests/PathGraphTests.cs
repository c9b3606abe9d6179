/*
 * Unit tests for PathGraph on a small hand-built graph. MakeGraph loads five points and four
 * joints, and each test asks CalculatePath for a route between two points, then checks the point
 * ids in order and the length. The tests cover picking the shorter of two routes, going around a
 * point that holds an obstacle while still reaching that point as a goal, and reporting a point
 * that cannot be reached.
 */
using System.Collections.Generic;
using System.Linq;
using TimeManagerEngine;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class PathGraphTests
    {
        // A(0,0) - B(0,200) - C(100,200) round the corner (300 long), A - D(50,100) - C straight
        // across (224 long), and E(300,300) joined to nothing. Leave out the hops into A and the
        // corner looks shorter (100 against 112).
        private static PathGraph MakeGraph()
        {
            // Reset runs first so the new PathGraph is built on a fresh engine rather than on one
            // left behind by an earlier test.
            Engine.Reset();
            PathGraph graph = new GameObject("PathGraph").AddComponent<PathGraph>();
            var points = new List<LDPathPoint>
            {
                new LDPathPoint { id = 1, pos_x = 0, pos_y = 0 },
                new LDPathPoint { id = 2, pos_x = 0, pos_y = 200 },
                new LDPathPoint { id = 3, pos_x = 100, pos_y = 200 },
                new LDPathPoint { id = 4, pos_x = 50, pos_y = 100 },
                new LDPathPoint { id = 5, pos_x = 300, pos_y = 300 }
            };
            var joints = new List<LDPathJoint>
            {
                new LDPathJoint { id = 1, point_id01 = 1, point_id02 = 2 },
                new LDPathJoint { id = 2, point_id01 = 2, point_id02 = 3 },
                new LDPathJoint { id = 3, point_id01 = 1, point_id02 = 4 },
                new LDPathJoint { id = 4, point_id01 = 4, point_id02 = 3 }
            };
            // Point 5 is in no joint, so nothing can reach it; ReportsNoWayWithBothEnds relies on
            // that.
            graph.LoadData(points, joints);
            return graph;
        }

        private static int[] Ids(PathInfo path)
        {
            // PathInfo enumerates the route from start to end, so this gives the ids in that order
            // for comparison with an array.
            return path.Select(p => p.PointID).ToArray();
        }

        [Fact]
        public void FindsTheShortestWay()
        {
            PathGraph graph = MakeGraph();
            PathInfo path = graph.CalculatePath(graph.GetPathPointById(1), graph.GetPathPointById(3));
            Assert.Equal(new[] { 1, 4, 3 }, Ids(path));
            // 223.61 is 2 × √(50² + 100²) = 2 × 111.80, the legs A–D and D–C, checked to two
            // decimal places.
            Assert.Equal(223.61f, path.length, 2);
        }

        [Fact]
        public void GoesAroundAPointHoldingAnObstacle()
        {
            PathGraph graph = MakeGraph();
            Obstacle stone = new GameObject("Stone").AddComponent<Obstacle>();
            stone.Init(ObjectType.Obst_Stone01);
            graph.GetPathPointById(4).PointObjects.Add(stone);

            PathInfo path = graph.CalculatePath(graph.GetPathPointById(1), graph.GetPathPointById(3));
            Assert.Equal(new[] { 1, 2, 3 }, Ids(path));

            // An obstacle stops routes from passing through its point but not from ending there.
            PathInfo toObstacle = graph.CalculatePath(graph.GetPathPointById(1), graph.GetPathPointById(4));
            Assert.Equal(new[] { 1, 4 }, Ids(toObstacle));
        }

        [Fact]
        public void ReportsNoWayWithBothEnds()
        {
            PathGraph graph = MakeGraph();
            PathInfo path = graph.CalculatePath(graph.GetPathPointById(1), graph.GetPathPointById(5));
            Assert.Equal(new[] { 1, 5 }, Ids(path));
            // The length holds the PNT_NO_WAY marker instead of a distance, so a caller must test
            // for it before treating length as a distance.
            Assert.Equal((float)PathPointToFind.PNT_NO_WAY, path.length);
        }
    }
}
