/*
 * An undirected link holding exactly two PathPoints; AddPoints overwrites both slots, and until it
 * runs both entries are null.
 */
using System.Linq;
using UnityEngine;

namespace TimeManagerEngine
{
	public class PathJoint 
	{
		// from designer's tool
		private int jointID;
		private PathPoint[] points 	= new PathPoint[2];

		public PathJoint () 
		{
		}
		
		public int JointID
		{
			get { return jointID;}
			set { jointID = value;}
		}
		
		public PathPoint[] Points
		{
			get { return points; }
		}
		
		public void AddPoints(PathPoint first, PathPoint second)
		{
			points[0] = first;
			points[1] = second;
		}
	}
}
