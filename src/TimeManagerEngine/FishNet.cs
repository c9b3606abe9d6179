/*
 * A fish net on the map: Restore flags it restored and swaps its sprite to the restored art from
 * objectsAtlas.
 */
namespace TimeManagerEngine
{
    public class FishNet : BaseMapObject
    {
        public bool isRestore;

        public void Restore()
        {
            isRestore = true;
            spriteObject.SetSprite(objectsAtlas, "fishnet_restored");
        }
    }
}
