// What the scene builders use to lay out objects as the Unity editor would: named objects under a
// parent at a position, blank sprites, text meshes, buttons whose tk2dUIItem sends the game's own
// handler to its target, sliders, toggles, text fields, clips and prefabs. Art is blank: a sprite
// is a name, a clip is a length.
using System.Collections.Generic;
using TimeManagerEngine;
using UnityEngine;

namespace Play
{
    public static class Build
    {
        private static readonly Dictionary<string, tk2dSpriteCollectionData> atlases = new Dictionary<string, tk2dSpriteCollectionData>();

        public static GameObject Go(string name, Transform parent = null, float x = 0, float y = 0, bool active = true)
        {
            var go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent, false);
            go.transform.localPosition = new Vector3(x, y, 0);
            if (!active) go.SetActive(false);
            return go;
        }

        public static GameObject Prefab(GameObject go)
        {
            Engine.MakePrefab(go);
            return go;
        }

        // A sprite collection (an asset in Unity: a prefab, not a scene object), one per name.
        public static tk2dSpriteCollectionData Atlas(string name)
        {
            tk2dSpriteCollectionData atlas;
            if (atlases.TryGetValue(name, out atlas) && atlas != null) return atlas;
            atlas = tk2dSpriteCollectionData.Blank(name);
            Engine.MakePrefab(atlas.gameObject);
            Object.DontDestroyOnLoad(atlas.gameObject);
            atlases[name] = atlas;
            return atlas;
        }

        public static tk2dSprite Sprite(string name, Transform parent, string sprite, float x = 0, float y = 0, bool active = true)
        {
            GameObject go = Go(name, parent, x, y, active);
            return tk2dBaseSprite.AddComponent<tk2dSprite>(go, Atlas("ui"), sprite);
        }

        public static tk2dTextMesh Text(string name, Transform parent, string text = "", float x = 0, float y = 0, bool active = true)
        {
            tk2dTextMesh mesh = Go(name, parent, x, y, active).AddComponent<tk2dTextMesh>();
            mesh.text = text;
            return mesh;
        }

        // A text mesh whose text comes from the strings table (LocalizationItem).
        public static tk2dTextMesh Label(string name, Transform parent, string stringId, float x = 0, float y = 0)
        {
            tk2dTextMesh mesh = Text(name, parent, "", x, y);
            mesh.gameObject.AddComponent<LocalizationItem>().stringId = stringId;
            return mesh;
        }

        // A collider over the whole screen at depth z (nearer the pointer as z falls), as a
        // shadow's or a blocker's prefab has: it takes the pointer from everything behind it.
        // It lies on a child, as a sprite fits its own collider to its art.
        public static GameObject Blocker(GameObject go, float z)
        {
            go.transform.localPosition = new Vector3(0, 0, z);
            Go("Collider", go.transform).AddComponent<BoxCollider>().size = new Vector3(10000, 10000, 1);
            return go;
        }

        public static tk2dUIItem Item(GameObject go, Component target, string onClick)
        {
            tk2dUIItem item = go.GetComponent<tk2dUIItem>() ?? go.AddComponent<tk2dUIItem>();
            if (target != null) item.sendMessageTarget = target.gameObject;
            item.onClickMessage = onClick ?? "";
            BoxCollider box = go.GetComponent<BoxCollider>() ?? go.AddComponent<BoxCollider>();
            box.size = new Vector3(100, 60, 1);
            return item;
        }

        // A button: a sprite, a collider, a tk2dUIItem sending onClick to target, and the click sound.
        public static tk2dUIItem Button(string name, Transform parent, Component target, string onClick, float x = 0, float y = 0, string stringId = null)
        {
            tk2dSprite sprite = Sprite(name, parent, "btn_" + name, x, y);
            tk2dUIItem item = Item(sprite.gameObject, target, onClick);
            sprite.gameObject.AddComponent<ButtonSound>();
            if (stringId != null) Label("Label", sprite.transform, stringId);
            return item;
        }

        // A button whose state (normal, disabled, mute, unmute) shows as its sprite.
        public static tk2dSpriteButton SpriteButton(string name, Transform parent, Component target, string onClick, float x = 0, float y = 0, string stringId = null)
        {
            tk2dUIItem item = Button(name, parent, target, onClick, x, y, stringId);
            tk2dSpriteButton button = item.gameObject.AddComponent<tk2dSpriteButton>();
            button.sprite = item.GetComponent<tk2dSprite>();
            button.stateSprites = new[] { "btn_" + name, "btn_" + name + "_disabled", "btn_" + name + "_mute", "btn_" + name + "_unmute" };
            return button;
        }

        public static tk2dUIScrollbar Slider(string name, Transform parent, Component target, string onScroll, float x = 0, float y = 0)
        {
            tk2dUIScrollbar bar = Sprite(name, parent, "slider", x, y).gameObject.AddComponent<tk2dUIScrollbar>();
            bar.sendMessageTarget = target.gameObject;
            bar.onScrollMessage = onScroll;
            return bar;
        }

        public static tk2dUIToggleButton Toggle(string name, Transform parent, Component target, string onToggle, float x = 0, float y = 0)
        {
            tk2dUIToggleButton toggle = Sprite(name, parent, "toggle", x, y).gameObject.AddComponent<tk2dUIToggleButton>();
            toggle.sendMessageTarget = target.gameObject;
            toggle.onToggleMessage = onToggle;
            return toggle;
        }

        public static tk2dUITextInput TextField(string name, Transform parent, float x = 0, float y = 0)
        {
            return Sprite(name, parent, "input_field", x, y).gameObject.AddComponent<tk2dUITextInput>();
        }

        public static AudioClip Clip(string name, float length)
        {
            return AudioClip.Create(name, length);
        }

        public static Animation Anim(GameObject go, params object[] namesAndLengths)
        {
            Animation anim = go.AddComponent<Animation>();
            for (int i = 0; i + 1 < namesAndLengths.Length; i += 2)
            {
                anim.AddClip(new AnimationClip((string)namesAndLengths[i], (float)namesAndLengths[i + 1]), (string)namesAndLengths[i]);
            }
            return anim;
        }

        public static ParticleSystem Particles(string name, Transform parent, float duration = 1f, bool active = true)
        {
            ParticleSystem ps = Go(name, parent, 0, 0, active).AddComponent<ParticleSystem>();
            ps.duration = duration;
            return ps;
        }

        // Sets a private or serialized field as the inspector would.
        public static void Set(object target, string field, object value)
        {
            for (System.Type t = target.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly);
                if (f != null)
                {
                    f.SetValue(target, value);
                    return;
                }
            }
            throw new System.ArgumentException(target.GetType().Name + " has no field " + field);
        }
    }
}
