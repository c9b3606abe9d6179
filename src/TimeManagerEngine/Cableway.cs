using System;

namespace TimeManagerEngine
{
    public class Cableway : BaseMapObject
    {
        public bool isRestore;

        public void HandleMoveableObjectEnteredOtherPortal(BaseMoveableObject obj)
        {
            throw new NotImplementedException("issue #6: carry the object that entered this cableway end to the other end");
        }
    }
}
