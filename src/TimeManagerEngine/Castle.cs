/*
 * A castle that a finished upgrade action marks restored and redraws.
 */
namespace TimeManagerEngine
{
    public class Castle : BaseMapObject
    {
        public bool isRestore;

        public void Restore()
        {
            isRestore = true;
            spriteObject.SetSprite(objectsAtlas, "castle_restored");
        }
    }
}
