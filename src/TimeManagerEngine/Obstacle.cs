namespace TimeManagerEngine
{
    // An obstacle or a resource on the map. creator is the building that made a resource.
    public class Obstacle : BaseMapObject
    {
        public ObjectType creator = ObjectType.Undefined;

        private bool isOpened;

        public bool IsOpened
        {
            get { return isOpened; }
        }

        // A fireman has opened the fern: units pass it.
        public void FernOpened()
        {
            isOpened = true;
            if (spriteObject != null)
            {
                spriteObject.SetSprite("fern_opened");
            }
        }
    }
}
