using System.Collections.Generic;
using System.Linq;
using TimeManagerEngine;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class PathGraphTests
    {
        // A(0,0) - B(100,0) - C(200,0) along the bottom, A - D(100,150) - C over the top, and
        // E(300,300) joined to nothing.
        private static PathGraph MakeGraph()
        {
            Engine.Reset();
            PathGraph graph = new GameObject("PathGraph").AddComponent<PathGraph>();
            var points = new List<LDPathPoint>
            {
                new LDPathPoint { id = 1, pos_x = 0, pos_y = 0 },
                new LDPathPoint { id = 2, pos_x = 100, pos_y = 0 },
                new LDPathPoint { id = 3, pos_x = 200, pos_y = 0 },
                new LDPathPoint { id = 4, pos_x = 100, pos_y = 150 },
                new LDPathPoint { id = 5, pos_x = 300, pos_y = 300 }
            };
            var joints = new List<LDPathJoint>
            {
                new LDPathJoint { id = 1, point_id01 = 1, point_id02 = 2 },
                new LDPathJoint { id = 2, point_id01 = 2, point_id02 = 3 },
                new LDPathJoint { id = 3, point_id01 = 1, point_id02 = 4 },
                new LDPathJoint { id = 4, point_id01 = 4, point_id02 = 3 }
            };
            graph.LoadData(points, joints);
            return graph;
        }

        private static int[] Ids(PathInfo path)
        {
            return path.Select(p => p.PointID).ToArray();
        }

        [Fact]
        public void FindsTheShortestWay()
        {
            PathGraph graph = MakeGraph();
            PathInfo path = graph.CalculatePath(graph.GetPathPointById(1), graph.GetPathPointById(3));
            Assert.Equal(new[] { 1, 2, 3 }, Ids(path));
            Assert.Equal(200f, path.length, 2);
        }

        [Fact]
        public void GoesAroundAPointHoldingAnObstacle()
        {
            PathGraph graph = MakeGraph();
            Obstacle stone = new GameObject("Stone").AddComponent<Obstacle>();
            stone.Init(ObjectType.Obst_Stone01);
            graph.GetPathPointById(2).PointObjects.Add(stone);

            PathInfo path = graph.CalculatePath(graph.GetPathPointById(1), graph.GetPathPointById(3));
            Assert.Equal(new[] { 1, 4, 3 }, Ids(path));

            PathInfo toObstacle = graph.CalculatePath(graph.GetPathPointById(1), graph.GetPathPointById(2));
            Assert.Equal(new[] { 1, 2 }, Ids(toObstacle));
        }

        [Fact]
        public void ReportsNoWayWithBothEnds()
        {
            PathGraph graph = MakeGraph();
            PathInfo path = graph.CalculatePath(graph.GetPathPointById(1), graph.GetPathPointById(5));
            Assert.Equal(new[] { 1, 5 }, Ids(path));
            Assert.Equal((float)PathPointToFind.PNT_NO_WAY, path.length);
        }
    }
}
