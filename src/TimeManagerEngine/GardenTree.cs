namespace TimeManagerEngine
{
    // A dry sapling that a fireman waters, with water fetched from a well, into a tree.
    public class GardenTree : BaseMapObject
    {
        public enum State
        {
            dry,
            tree
        }

        public State state;

        public void Restore()
        {
            state = State.tree;
            spriteObject.SetSprite(objectsAtlas, "gardentree_restored");
        }
    }
}
