using System;

namespace TimeManagerEngine
{
    public class Obstacle : BaseMapObject
    {
        public ObjectType creator = ObjectType.Undefined;

        private bool isOpened;

        public bool IsOpened
        {
            get { return isOpened; }
        }

        public void FernOpened()
        {
            throw new NotImplementedException("issue #5: open the fern so units can pass");
        }
    }
}
