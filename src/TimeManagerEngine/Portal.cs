using System;

namespace TimeManagerEngine
{
    public class Portal : BaseMapObject
    {
        public bool isActivated;

        public void HandleMoveableObjectEnteredOtherPortal(BaseMoveableObject obj)
        {
            throw new NotImplementedException("issue #6: carry the object that entered this portal to the other portal");
        }
    }
}
