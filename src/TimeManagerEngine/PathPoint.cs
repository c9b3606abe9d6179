/*
 * A walkable point with an id, a position, the links touching it and the game objects standing on
 * it. The query properties scan those objects to decide whether the point blocks routes or holds a
 * portal or cableway in a given state.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;

namespace TimeManagerEngine
{
	[Serializable]
	public class PathPoint  
	{
		public PathPoint () 
		{
			
		}
		
		// from designer's tool
		private int 					pointID;					
		private Vector3 				pointPosition 	= Vector3.zero;
		private List<PathJoint>		 	joints		 	= new List<PathJoint>();
		private List<BaseObject>		pointObjects 	= new List<BaseObject>();
		
		public int PointID
		{
			get {return pointID;}
			set {pointID = value;}
		}
		
		public bool IsObjectPoint
		{
			// True whenever at least one object is attached, whatever its kind.
			get {return pointObjects.Count == 0 ? false : true; } 
		}
		
		public List<BaseObject> PointObjects
		{
			get {return pointObjects;}
			set {pointObjects = value;}
		}
		
		public Vector3 PointPosition
		{
			get {return pointPosition;}
			set {pointPosition = value;}
		}
		
		/// <summary>
		/// PathGraph.LoadData fills this list, adding each joint to both of its ends.
		/// </summary>
		public List<PathJoint> Joints
		{
			get {return joints;}
		}
		
		public void AddJoint(PathJoint jnt)
		{
			joints.Add (jnt);
		}
		
		public void DelJoint(PathJoint jnt)
		{
			joints.Remove(jnt);
		}

		public bool IsObstaclePoint
		{
			get
			{
				// The point blocks if any object is an obstacle, resource, bees or troll, or is a
				// portal that is not activated or a cableway that is not restored. The as casts
				// assume IsPortal and IsCableway objects are really Portal and Cableway.
				return pointObjects.Any(a => a.IsObstacle || 
				                              a.IsResource || 
				                              a.IsObst_Bees || 
				                              (a.IsPortal && !(a as Portal).isActivated) ||
				                              (a.IsCableway && !(a as Cableway).isRestore) ||
				                              a.IsTroll );
			}
		}

        public bool IsDeactivatedPortalPoint
        {
            get
            {
                return pointObjects.Any(a => a.IsPortal && !(a as Portal).isActivated);
            }
        }

        public bool IsActivatedPortalPoint
        {
            get
            {
                return pointObjects.Any(a => a.IsPortal && (a as Portal).isActivated);
            }
        }

        public bool IsRepairedCablewayPoint
        {
            get { return pointObjects.Any(a => a.IsCableway && (a as Cableway).isRestore); }
		}
		
		public bool IsBrokenCablewayPoint
		{
			get { return pointObjects.Any(a => a.IsCableway && !(a as Cableway).isRestore); }
		}
	}
}
