/*
 * A dead tree that a finished upgrade action marks restored and redraws.
 */
namespace TimeManagerEngine
{
    public class DeadTree : BaseMapObject
    {
        public bool isRestored;

        public void Restore()
        {
            isRestored = true;
            spriteObject.SetSprite(objectsAtlas, "deadtree_restored");
        }
    }
}
