// Stand-in for 2D Toolkit: how many texture pixels make one unit, for sprites made from a texture.
public class tk2dSpriteCollectionSize
{
    public float pixelsPerUnit = 1;

    public static tk2dSpriteCollectionSize Default()
    {
        return new tk2dSpriteCollectionSize();
    }
}
