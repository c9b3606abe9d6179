// Stand-in for 2D Toolkit: a sprite collection. Art is a blank placeholder, so the collection
// accepts any sprite name: an unknown name gets a blank definition appended under that name.
using System;
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour
{
    public tk2dSpriteDefinition[] spriteDefinitions = new tk2dSpriteDefinition[0];
    private Material material;

    public int Count
    {
        get { return spriteDefinitions == null ? 0 : spriteDefinitions.Length; }
    }

    // The id of the sprite with this name; a name the collection lacks is added as a blank sprite.
    public int GetSpriteIdByName(string name)
    {
        if (name == null)
        {
            name = string.Empty;
        }
        for (int i = 0; i < Count; i++)
        {
            if (spriteDefinitions[i] != null && spriteDefinitions[i].name == name)
            {
                return i;
            }
        }
        return AddDefinition(tk2dSpriteDefinition.Blank(name, SharedMaterial()));
    }

    internal bool IsValidSpriteId(int id)
    {
        return id >= 0 && id < Count && spriteDefinitions[id] != null;
    }

    // Host helper: an empty collection on a new GameObject.
    public static tk2dSpriteCollectionData Blank(string name)
    {
        var go = new GameObject(name);
        return go.AddComponent<tk2dSpriteCollectionData>();
    }

    internal int AddDefinition(tk2dSpriteDefinition definition)
    {
        int count = Count;
        var defs = new tk2dSpriteDefinition[count + 1];
        if (count > 0)
        {
            Array.Copy(spriteDefinitions, defs, count);
        }
        defs[count] = definition;
        spriteDefinitions = defs;
        return count;
    }

    internal Material SharedMaterial()
    {
        if (material == null)
        {
            material = new Material();
            material.name = name;
        }
        return material;
    }
}
