// Passes the player's commands to the running game and prints what the scene shows. Tests drive
// the game through the same class.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using TimeManagerEngine;
using UnityEngine;

namespace Play
{
    /// <summary>
    /// Turns one text command at a time into input on the running scene, advances the engine a
    /// frame after each input, and prints results to the same writer the engine writes to, so a
    /// transcript interleaves both.
    /// </summary>
    public class Driver
    {
        /// <summary>
        /// Every result or error line goes here; the constructor also hands it to Engine.Out, so
        /// engine output and driver output share one stream.
        /// </summary>
        private readonly TextWriter output;
        /// <summary>
        /// The item the pointer was last moved onto by a pointer command; Input uses it to send
        /// HoverOut to the old item when the pointer moves to a different one.
        /// </summary>
        private tk2dUIItem hovered;

        public Driver(TextWriter output)
        {
            this.output = output;
            Engine.Out = output;
        }

        /// <summary>
        /// Engine.Reset comes first so objects from an earlier run are gone, and RegisterAll must
        /// come before LoadScene, which needs the scene's builder to be registered.
        /// </summary>
        public void Start(string scene)
        {
            Engine.Reset();
            Scenes.RegisterAll();
            Engine.LoadScene(scene);
        }

        /// <summary>
        /// Blank lines and lines starting with '#' do nothing. The command is the text before the
        /// first space, and the rest is trimmed and passed on; for example, "wait 1.5" runs the
        /// engine for 1.5 seconds.
        /// </summary>
        public void Execute(string line)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) return;
            string[] parts = line.Split(new[] { ' ' }, 2);
            string command = parts[0];
            string rest = parts.Length > 1 ? parts[1].Trim() : string.Empty;
            try
            {
                switch (command)
                {
                    case "click": Input(rest, item => item.Click(), "clicked"); break;
                    case "hover": Input(rest, item => item.HoverOver(), "hovered"); break;
                    case "press": Input(rest, item => item.Press(), "pressed"); break;
                    case "release": Input(rest, item => item.Release(), "released"); break;
                    case "type": Type(rest); break;
                    case "slide": Slide(rest); break;
                    case "toggle": Toggle(rest); break;
                    case "key": Key(rest); break;
                    // Numbers are parsed with the invariant culture, so a decimal point is always
                    // '.', whatever the machine's locale.
                    case "pinch": Pinch(float.Parse(rest, CultureInfo.InvariantCulture)); break;
                    case "wait": Engine.Run(float.Parse(rest, CultureInfo.InvariantCulture)); break;
                    case "show": output.Write(Show()); break;
                    case "quit": Engine.QuitRequested = true; break;
                    default: output.WriteLine("unknown command: " + command); break;
                }
            }
            catch (FormatException)
            {
                output.WriteLine("bad number in: " + line);
            }
        }

        // ---- finding objects ----

        public static string PathOf(GameObject go)
        {
            // Builds the path from the object up through its parents, so a panel under Strip under
            // Comics gives "Comics/Strip/Panel1".
            string path = go.name;
            for (Transform t = go.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
            return path;
        }

        // NAME or Parent/Child; a clone's "(Clone)" may be left out, and "#N" picks the Nth match.
        public static GameObject Find(string name)
        {
            // Matches count from 1. With "Next#2", the first active match takes index to 1 and the
            // second takes it to 0 and is returned. A '#' at position 0 is left as part of the
            // name.
            int index = 1;
            int hash = name.LastIndexOf('#');
            if (hash > 0 && int.TryParse(name.Substring(hash + 1), out index)) name = name.Substring(0, hash);
            string[] parts = name.Split('/');
            foreach (GameObject go in Engine.Objects)
            {
                // Only the last path part must match the object itself; each earlier part is then
                // checked against the next parent up. Ancestors above the given parts are not
                // checked, so "Strip/Panel1" matches whatever the root is.
                if (!go.activeInHierarchy || !Matches(go.name, parts[parts.Length - 1])) continue;
                Transform t = go.transform;
                bool match = true;
                for (int i = parts.Length - 2; i >= 0 && match; i--)
                {
                    t = t.parent;
                    match = t != null && Matches(t.name, parts[i]);
                }
                if (match && --index == 0) return go;
            }
            return null;
        }

        private static bool Matches(string objectName, string name)
        {
            // "(Clone)" must follow the name directly, with no space, as it does on objects made
            // from prefabs.
            return objectName == name || objectName == name + "(Clone)";
        }

        /// <summary>
        /// Prints the miss itself, so callers only need to return on null.
        /// </summary>
        private GameObject Target(string name)
        {
            GameObject go = Find(name);
            if (go == null) output.WriteLine("no active object " + name);
            return go;
        }

        // ---- input ----

        // The pointer moves onto the item: the item it was over hears it leave.
        private void Input(string name, Func<tk2dUIItem, bool> action, string done)
        {
            GameObject go = Target(name);
            if (go == null) return;
            tk2dUIItem item = go.GetComponent<tk2dUIItem>();
            if (item == null)
            {
                output.WriteLine(name + " is not a button");
                return;
            }
            if (hovered != null && hovered != item) hovered.HoverOut();
            hovered = item;
            // The mouse position is set to the object's world position, so handlers that read the
            // pointer see it over the item.
            UnityEngine.Input.mousePosition = go.transform.position;
            output.WriteLine(action(item) ? done + " " + name : name + " takes no input");
            // One engine frame runs after the input, so the effects of the handler are in place
            // before the next command or show.
            Engine.Step();
        }

        private void Type(string rest)
        {
            // The split is into two parts only, so the typed text keeps its spaces. With no text,
            // the field is set to empty.
            string[] parts = rest.Split(new[] { ' ' }, 2);
            GameObject go = Target(parts[0]);
            if (go == null) return;
            tk2dUITextInput input = go.GetComponent<tk2dUITextInput>();
            if (input == null)
            {
                output.WriteLine(parts[0] + " is not a text input");
                return;
            }
            input.Text = parts.Length > 1 ? parts[1] : string.Empty;
            output.WriteLine("typed " + parts[0]);
            Engine.Step();
        }

        private void Slide(string rest)
        {
            string[] parts = rest.Split(' ');
            GameObject go = Target(parts[0]);
            if (go == null) return;
            tk2dUIScrollbar bar = go.GetComponent<tk2dUIScrollbar>();
            if (bar == null)
            {
                output.WriteLine(parts[0] + " is not a slider");
                return;
            }
            // The value is parsed from the second word, so "slide Volume 0.25" slides Volume to
            // 0.25.
            bar.Slide(float.Parse(parts[1], CultureInfo.InvariantCulture));
            output.WriteLine("slid " + parts[0]);
            Engine.Step();
        }

        private void Toggle(string name)
        {
            GameObject go = Target(name);
            if (go == null) return;
            tk2dUIToggleButton toggle = go.GetComponent<tk2dUIToggleButton>();
            if (toggle == null)
            {
                output.WriteLine(name + " is not a toggle");
                return;
            }
            toggle.Toggle();
            output.WriteLine("toggled " + name);
            Engine.Step();
        }

        private void Key(string name)
        {
            KeyCode key;
            // The key name is matched to KeyCode ignoring case, so "escape" works, and the message
            // prints the enum's own spelling.
            if (!Enum.TryParse(name, true, out key))
            {
                output.WriteLine("unknown key " + name);
                return;
            }
            Engine.PressKey(key);
            output.WriteLine("pressed key " + key);
            Engine.Step();
        }

        // Two fingers about the screen's centre, a quarter of its width from it, move apart by
        // amount pixels over one frame (together when it is negative).
        private void Pinch(float amount)
        {
            // Trace with a screen 1024 wide and amount 100: the centre x is 512, before is 256 and
            // after is 306. The fingers end at x 206 and 818 with deltas -50 and +50, so the gap
            // between them grows from 512 to 612, which is by amount.
            Vector2 centre = new Vector2(Screen.width / 2f, Screen.height / 2f);
            float before = Screen.width / 4f;
            float after = before + amount / 2f;
            Engine.Touch(new Touch { position = centre - new Vector2(after, 0), deltaPosition = new Vector2(before - after, 0) },
                new Touch { position = centre + new Vector2(after, 0), deltaPosition = new Vector2(after - before, 0) });
            output.WriteLine("pinched " + amount.ToString(CultureInfo.InvariantCulture));
            Engine.Step();
        }

        // ---- show ----

        public string Show()
        {
            // The output starts with a scene header, followed by one line per active object in
            // Engine.Objects order. Objects that Describe finds nothing to say about are left out.
            var sb = new StringBuilder();
            sb.AppendLine("scene " + Engine.ActiveScene);
            foreach (GameObject go in Engine.Objects)
            {
                if (!go.activeInHierarchy) continue;
                string what = Describe(go);
                if (what.Length > 0) sb.AppendLine(PathOf(go) + ":" + what);
            }
            return sb.ToString();
        }

        private static string Describe(GameObject go)
        {
            // Each component present adds its own " kind value" part in a fixed order, so a line
            // can carry several parts, such as text, sprite and button together.
            var sb = new StringBuilder();
            tk2dTextMesh textMesh = go.GetComponent<tk2dTextMesh>();
            if (textMesh != null && textMesh.enabled) sb.Append(" text \"" + Clean(textMesh.text) + "\"");
            UnityEngine.UI.Text uiText = go.GetComponent<UnityEngine.UI.Text>();
            if (uiText != null) sb.Append(" text \"" + Clean(uiText.text) + "\"");
            tk2dBaseSprite sprite = go.GetComponent<tk2dBaseSprite>();
            Renderer renderer = go.GetComponent<Renderer>();
            // The sprite is listed only when its renderer is missing or enabled. Alpha is printed
            // only when it is below 1, with two decimals.
            if (sprite != null && sprite.CurrentSprite != null && (renderer == null || renderer.enabled))
            {
                sb.Append(" sprite " + sprite.CurrentSprite.name);
                if (sprite.color.a < 1f) sb.Append(" alpha " + sprite.color.a.ToString("0.00", CultureInfo.InvariantCulture));
            }
            SpriteRenderer picture = go.GetComponent<SpriteRenderer>();
            if (picture != null && picture.sprite != null && picture.enabled) sb.Append(" image " + picture.sprite.texture.width + "x" + picture.sprite.texture.height);
            // Plain mesh textures and transforms are reported only for objects that are neither
            // sprites nor text meshes, so tk2d objects don't also show as raw meshes.
            if (renderer is MeshRenderer && sprite == null && textMesh == null && renderer.enabled && renderer.sharedMaterial != null && renderer.sharedMaterial.mainTexture != null)
                sb.Append(" texture " + renderer.sharedMaterial.mainTexture.width + "x" + renderer.sharedMaterial.mainTexture.height);
            tk2dUITextInput input = go.GetComponent<tk2dUITextInput>();
            if (input != null) sb.Append(" input \"" + input.Text + "\"");
            tk2dUIScrollbar bar = go.GetComponent<tk2dUIScrollbar>();
            if (bar != null) sb.Append(" slider " + bar.Value.ToString("0.00", CultureInfo.InvariantCulture));
            tk2dUIToggleButton toggle = go.GetComponent<tk2dUIToggleButton>();
            if (toggle != null) sb.Append(" toggle " + (toggle.IsOn ? "on" : "off"));
            tk2dUIProgressBar progress = go.GetComponent<tk2dUIProgressBar>();
            if (progress != null) sb.Append(" progress " + progress.Value.ToString("0.00", CultureInfo.InvariantCulture));
            tk2dSpriteButton spriteButton = go.GetComponent<tk2dSpriteButton>();
            if (spriteButton != null) sb.Append(" state " + spriteButton.ButtonState);
            tk2dUIItem item = go.GetComponent<tk2dUIItem>();
            if (item != null) sb.Append(item.enabled ? " button" : " button (disabled)");
            if (go.GetComponent<ParticleSystem>() != null) sb.Append(" particles");
            Animator animator = go.GetComponent<Animator>();
            if (animator != null && animator.CurrentStateName != null) sb.Append(" animator " + animator.CurrentStateName);
            Animation animation = go.GetComponent<Animation>();
            // "animation none" means no clip has been played yet. Otherwise the last clip is named
            // together with whether it is still playing.
            if (animation != null) sb.Append(animation.LastPlayed == null ? " animation none" : " animation " + animation.LastPlayed.name + (animation.isPlaying ? " playing" : " stopped"));
            if (go.GetComponent<MeshFilter>() != null && sprite == null && textMesh == null)
                sb.Append(" at " + go.transform.position + " rotation " + go.transform.eulerAngles + " scale " + go.transform.localScale);
            braneLio.PinchToZoomCamera2DTK zoom = go.GetComponent<braneLio.PinchToZoomCamera2DTK>();
            if (zoom != null) sb.Append(string.Format(CultureInfo.InvariantCulture, " zoom {0:0.00} at ({1:0}, {2:0})", zoom.zoom, go.transform.position.x, go.transform.position.y));
            if (go.GetComponent<BaseMoveableObject>() != null)
                sb.Append(string.Format(CultureInfo.InvariantCulture, " at ({0:0}, {1:0})", go.transform.position.x, go.transform.position.y));
            // Each playing source on the object gets its own part, so overlapping sounds all show.
            foreach (AudioSource source in go.GetComponents<AudioSource>())
            {
                if (source.isPlaying) sb.Append(" playing " + source.clip.name + " volume " + source.volume.ToString("0.00", CultureInfo.InvariantCulture));
            }
            return sb.ToString();
        }

        private static string Clean(string text)
        {
            // Null text shows as empty quotes.
            if (text == null) return string.Empty;
            var sb = new StringBuilder();
            for (int i = 0; i < text.Length; i++)
            {
                // A '^' followed by 'c' is dropped together with the four characters after it, but
                // only when all six characters exist. So "^cFF00Hi" becomes "Hi", while a shorter
                // "^c" run at the end is kept.
                if (text[i] == '^' && i + 1 < text.Length && text[i + 1] == 'c' && i + 5 < text.Length)
                {
                    i += 5;
                    continue;
                }
                // Newlines become spaces so that each object's description stays on one output
                // line.
                sb.Append(text[i] == '\n' ? ' ' : text[i]);
            }
            return sb.ToString();
        }
    }
}
