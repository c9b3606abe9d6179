/*
 * Builds a graph of walkable points and two-ended links from level data, then finds routes with a
 * shortest-first search that skips blocked points. LoadData must run first: it creates each
 * PathPoint and its search record in pathPointsToFind, and hangs every link on both ends.
 * CalculatePath resets all records, spreads best lengths and predecessors outward from the start,
 * then walks predecessors back from the goal. The temp fields and sortedPointsList are scratch
 * state shared by every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace TimeManagerEngine
{
	public class PathGraph : wqLocalSingletonBehaviour<PathGraph> 
	{
		public PathGraph () 
		{
			
		}
		
		// avoid garbage
		private PathPoint 	tempPoint;
		private Vector3 	tempPos 	= Vector3.zero;
		private PathJoint 	tempJoint;
		
		private float 		pathLength;

		//
		// lists
		//
		private List<PathPoint>							pathPoints 			= new List<PathPoint>();
		private List<PathJoint> 						pathJoints 			= new List<PathJoint>();
			
		private Dictionary<PathPoint, PathPointToFind> 	pathPointsToFind 	= new Dictionary<PathPoint, PathPointToFind>();
		/// <summary>
		/// Open list of the search, re-sorted by length so index 0 is the nearest unexpanded
		/// record.
		/// </summary>
		private List<PathPointToFind> 					sortedPointsList 	= new List<PathPointToFind>();

		// avoid garbage
		private PathPointToFind 						tempPntToFind;
		
		/// <summary>
		/// Linear scan that returns the first point with this id, or null when none matches, so
		/// with duplicate ids the earliest loaded point wins.
		/// </summary>
		public PathPoint GetPathPointById(int id)
		{
			foreach(PathPoint p in pathPoints)
			{
				if (p.PointID == id)
					return p;
			}
			
			return null;
		}
		
		public void ClearAll()
		{
			pathPoints.Clear();
			pathJoints.Clear();
			pathPointsToFind.Clear();
		}
		
		public void LoadData(List<LDPathPoint> path_points, List<LDPathJoint> path_joints)
		{
			//
			// load points
			//
			foreach(LDPathPoint p in path_points)
			{
				tempPos.x 	= p.pos_x; 
				tempPos.y 	= p.pos_y; 
				tempPos.z 	= 0F;	
				
				tempPoint = new PathPoint();
				tempPoint.PointID 		= p.id;
				tempPoint.PointObjects	= new List<BaseObject>();
				tempPoint.PointPosition = tempPos;
				
				pathPoints.Add(tempPoint);
				
				tempPntToFind = new PathPointToFind();
				tempPntToFind.pathPoint = tempPoint;
				
				pathPointsToFind.Add(tempPoint, tempPntToFind);
			}
			
			//
			// load joints
			//
			PathPoint pntFirst 		= null, 
					  pntSecond		= null;
			
			foreach(LDPathJoint  j in path_joints)
			{
				pntFirst	= GetPathPointById(j.point_id01);
				pntSecond 	= GetPathPointById(j.point_id02);
				// Links that name an unknown point id are dropped.
				if (pntFirst == null || pntSecond == null )
					continue;
				
				
				tempJoint 			= new PathJoint();
				tempJoint.JointID 	= j.id;
				tempJoint.AddPoints(pntFirst, pntSecond);
				
				pntFirst.AddJoint (tempJoint);
				pntSecond.AddJoint(tempJoint);
				
				pathJoints.Add(tempJoint);
			}	
		}
		
		//
		// shortest path
		//
		public PathInfo CalculatePath(PathPoint fromPnt, PathPoint toPnt, bool ignoreObstacles = false)
		{
			PathInfo path			= new PathInfo();
			bool	 findedWay		= false;
			pathLength				= 0F;
			
			path.Clear();
			
			//
			// clear point lists
			//
			foreach(PathPointToFind p in pathPointsToFind.Values)
				p.Clear();
			
			
			// Seeds the open list with the start; the indexer throws KeyNotFoundException if
			// fromPnt was not loaded by LoadData.
			sortedPointsList.Add(pathPointsToFind[fromPnt]);
			
			//
			// find way between two points
			//
			while(sortedPointsList.Count > 0)
			{
				//
				// simply take first (shortest) point
				//
				tempPntToFind = sortedPointsList[0];
				sortedPointsList.RemoveAt(0);
				
				//
				// find all possible ways from current point 
				//
				foreach(PathJoint jnt in tempPntToFind.pathPoint.Joints)
				{
					//
					// try to find link
					//
					tempPoint = jnt.Points.FirstOrDefault(a => a != tempPntToFind.pathPoint && a != tempPntToFind.prevPoint);
					// The lambda picks the joint's other end unless it is the point we came from,
					// so null means this joint only leads back.
					if (tempPoint == null)
						continue;
					
					//
					// check try going through obstacle point
					//
				    if (tempPoint.IsObstaclePoint 
				        && tempPoint != toPnt
				        && !ignoreObstacles) 
				    {
				        continue;
				    }
					
					//
					// calculate path length
					//
					pathLength = CalculatePathLength(pathPointsToFind[fromPnt], tempPntToFind);
					
					// Candidate length is the current point's predecessor chain summed back plus
					// this hop, e.g. current at (3,0) and neighbour at (3,4) adds 4.
					pathLength += Vector3.Magnitude(tempPntToFind.pathPoint.PointPosition - tempPoint.PointPosition);
					
					//
					// if this new path is shorter and need to recalculate 
					//
					if (pathPointsToFind[tempPoint].length > pathLength)
					{
						pathPointsToFind[tempPoint].prevPoint 	= tempPntToFind.pathPoint;
						pathPointsToFind[tempPoint].length 		= pathLength;

						// force update list
						sortedPointsList.Remove(pathPointsToFind[tempPoint]);
						// Removing before adding keeps each record in the list at most once; the
						// Sort after the joint loop restores length order.
						sortedPointsList.Add(pathPointsToFind[tempPoint]);
					}
					
					//
					// if point is found
					//
					if (toPnt == tempPoint)
					{
						findedWay = true;
						// This only stops scanning this point's joints; the while loop keeps
						// expanding until the open list is empty.
						break;
					}
				}
				
				//
				// sort list
				//
				sortedPointsList.Sort(delegate(PathPointToFind pnt01, PathPointToFind pnt02) 
			    {
			        return pnt01.length.CompareTo(pnt02.length);
			    });
			}
			
			//
			// if way found somehow
			//
			if (findedWay)
			{
				tempPntToFind 	= pathPointsToFind[toPnt];
				
				//
				// invert way by path point of each point
				//
				while (tempPntToFind.pathPoint != fromPnt)
				{
					// Walks predecessors from the goal, inserting each at the front, so A-B-C
					// comes out in start-to-goal order.
					path.Insert(0, tempPntToFind.pathPoint);
					tempPntToFind = pathPointsToFind[tempPntToFind.prevPoint];
				}
				
				
				// insert 'from' path point here
				path.Insert(0, fromPnt);

				// Length is recomputed from the finished list, e.g. A(0,0), B(3,0), C(3,4) gives 3
				// + 4 = 7.
				path.length = CalculatePathLength(path.points);
			} 
			else
			{
				// simply return two points
				path.Add(fromPnt);
				path.Add(toPnt);
				
				// Callers detect a failed search by this length; both end points are still
				// returned.
				path.length = PathPointToFind.PNT_NO_WAY;
			}
			
			return path;
		}
		
		public static float CalculatePathLength(PathInfo path)
		{
			return CalculatePathLength(path.points);
		}

		public static float CalculatePathLength(List<PathPoint> points)
		{
			float	pathLength =  0F;
			// The Count - 1 bound sums consecutive gaps: 0 for an empty or single-point list, and
			// (0,0),(3,4),(3,10) gives 5 + 6 = 11.
			for(int i = 0; i < points.Count - 1; i ++)
			{
				pathLength += Vector3.Distance(points[i].PointPosition, points[i+1].PointPosition);
			}
			
			return pathLength;
		}
		
        // this function work with inverted path (from end to start)
		private float CalculatePathLength(PathPointToFind startPnt, PathPointToFind endPnt)
		{
			float pathLength = 0F;
			
			// Adds segments from endPnt backwards through prevPoint, the one into startPnt's point
			// included, stopping there or where a point has no predecessor.
			while (endPnt.prevPoint != null)
			{
				// take distance between current point and previous
				pathLength 	+= Vector3.Magnitude(endPnt.pathPoint.PointPosition - endPnt.prevPoint.PointPosition);
				
				if (endPnt.prevPoint == startPnt.pathPoint)
					break;
				endPnt 		= pathPointsToFind[endPnt.prevPoint];	
			}
			
			return pathLength;
		}	
	}
}
