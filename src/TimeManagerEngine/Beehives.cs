/*
 * A beehive that a finished upgrade action marks restored and redraws.
 */
namespace TimeManagerEngine
{
    public class Beehives : BaseMapObject
    {
        public bool isRestore;

        public void Restore()
        {
            isRestore = true;
            spriteObject.SetSprite(objectsAtlas, "behives_restored");
        }
    }
}
