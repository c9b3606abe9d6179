using System.Linq;
using UnityEngine;

namespace TimeManagerEngine
{
    // One end of a portal pair; the other end stands on a path point joined to this one. Activating
    // either end opens both, and a unit that reaches the other end comes out of this one.
    public class Portal : BaseMapObject
    {
        public bool isActivated;

        public void Restore()
        {
            foreach (Portal portal in new[] { this, Other() }.Where(p => p != null))
            {
                portal.isActivated = true;
                portal.spriteObject.SetSprite(objectsAtlas, "portal_active");
            }
        }

        public Portal Other()
        {
            return ObjectPathPoint.Joints.SelectMany(j => j.Points).SelectMany(p => p.PointObjects).OfType<Portal>().FirstOrDefault(p => p != this);
        }

        public void HandleMoveableObjectEnteredOtherPortal(BaseMoveableObject obj)
        {
            Portal other = Other();
            if (other != null && obj.ObjectPathPoint == other.ObjectPathPoint)
            {
                obj.transform.position = ObjectPathPoint.PointPosition + BaseMoveableObject.WorkersLayer;
                obj.ObjectPathPoint = ObjectPathPoint;
            }
        }
    }
}
