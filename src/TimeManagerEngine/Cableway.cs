using System.Linq;
using UnityEngine;

namespace TimeManagerEngine
{
    // One end of a cableway; the other end stands on a path point joined to this one. Repairing
    // either end repairs the line, and a unit that boards at the other end gets off at this one.
    public class Cableway : BaseMapObject
    {
        public bool isRestore;

        public void Restore()
        {
            foreach (Cableway end in new[] { this, Other() }.Where(c => c != null))
            {
                end.isRestore = true;
                end.spriteObject.SetSprite(objectsAtlas, "cableway_restored");
            }
        }

        public Cableway Other()
        {
            return ObjectPathPoint.Joints.SelectMany(j => j.Points).SelectMany(p => p.PointObjects).OfType<Cableway>().FirstOrDefault(c => c != this);
        }

        public void HandleMoveableObjectEnteredOtherPortal(BaseMoveableObject obj)
        {
            Cableway other = Other();
            if (other != null && obj.ObjectPathPoint == other.ObjectPathPoint)
            {
                obj.transform.position = ObjectPathPoint.PointPosition + BaseMoveableObject.WorkersLayer;
                obj.ObjectPathPoint = ObjectPathPoint;
            }
        }
    }
}
