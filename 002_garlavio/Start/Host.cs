/*
 * Drives the running scene from typed commands. Execute splits a line and calls Swipe, Click, Tap,
 * Key or Type; each feeds EngineHost's Input or sets a Text, then runs SettleSeconds of frames.
 * Click and Screen both ask TopPopup for the current screen's topmost open popup, so a button
 * under UIMaster outside that popup is neither pressed nor listed. Screen builds the text that
 * Program prints after each command: it walks active objects through Visible and draws the 4 by 4
 * board from Table.tiles.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using garlavio.pooling;
using garlavio.ui;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace GarlavioStart
{
    /// <summary>
    /// The host's input and screen: each command only feeds input or runs frames; every effect comes
    /// from the project's code.
    /// </summary>
    public static class Host
    {
        /// <summary>
        /// Frames run after each command so tweens and coroutines settle.
        /// </summary>
        public const float SettleSeconds = 0.5f;

        public static GameObject Find(string name)
        {
            // Prefers an object that is active in the hierarchy and falls back to an inactive one
            // of the same name, so Type can reach a label that is currently hidden.
            return EngineHost.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy)
                ?? EngineHost.Objects.FirstOrDefault(o => o.name == name);
        }

        /// <summary>
        /// A touch that begins at the screen's centre and moves by dx, dy pixels over frames.
        /// </summary>
        public static void Swipe(float dx, float dy)
        {
            // Seven frames: i = 0 begins at the centre, i = 1 to 5 move by fifths of the offset,
            // and i = 6 ends at the full offset. For dx = 100 the x offsets are 0, 20, 40, 60, 80,
            // 100 and 100.
            var centre = new Vector2(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f);
            const int steps = 5;
            for (int i = 0; i <= steps + 1; i++)
            {
                float k = Math.Min(i, steps) / (float)steps;
                TouchPhase phase = i == 0 ? TouchPhase.Began : i > steps ? TouchPhase.Ended : TouchPhase.Moved;
                Input.FeedTouch(new Touch { fingerId = 0, phase = phase, position = centre + new Vector2(dx, dy) * k });
                EngineHost.Frame();
            }
            EngineHost.Run(SettleSeconds);
        }

        /// <summary>
        /// A tap on the active button of that name, through the event system as Unity's UI does.
        /// </summary>
        public static bool Click(string name)
        {
            // Takes the first active object of that name that has a Button. An inactive duplicate
            // never shadows it.
            GameObject go = EngineHost.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy && o.GetComponent<Button>() != null);
            Button button = go == null ? null : go.GetComponent<Button>();
            if (button == null || !button.enabled || EventSystem.current == null || !EventSystem.current.enabled)
            {
                Console.WriteLine("  (no active button " + name + ")");
                return false;
            }
            Transform popup = TopPopup();
            // Only buttons under UIMaster are blocked by an open popup. Buttons elsewhere, such as
            // the debug panel, stay clickable.
            if (popup != null && go.transform.IsChildOf(UIMaster.Instance.transform) && !go.transform.IsChildOf(popup))
            {
                Console.WriteLine("  (" + name + " is behind the popup " + popup.name + ")");
                return false;
            }
            // An exception from a handler is logged instead of thrown, so one failing click does
            // not end the session, and the settling frames still run.
            try { button.onClick.Invoke(); }
            catch (Exception e) { Debug.LogException(e); }
            EngineHost.Run(SettleSeconds);
            return true;
        }

        /// <summary>
        /// The open popup on top of the current screen: its full-screen shadow takes the taps meant
        /// for the screen's other buttons.
        /// </summary>
        static Transform TopPopup()
        {
            UIMaster ui = UIMaster.Instance;
            // The current screen is the controller whose Id matches CurrentScreenId. Its last
            // active child counts as the top popup, since later siblings draw over earlier ones in
            // Unity's UI.
            ScreenController screen = ui == null ? null : ui.screens.FirstOrDefault(c => c.Id == ui.CurrentScreenId);
            return screen == null ? null : screen.popupsContainer.Cast<Transform>().LastOrDefault(t => t.gameObject.activeSelf);
        }

        /// <summary>
        /// A mouse press on the block of Table.tiles[a, b]; the collider under that point gets it.
        /// </summary>
        public static bool Tap(int a, int b)
        {
            // Table.tiles is read statically, so this works without a Table reference. An empty
            // tile or a tile without a block returns false without feeding input.
            Tile tile = Table.tiles[a, b];
            if (tile == null || tile.block == null)
            {
                Console.WriteLine("  (no block on tiles[" + a + ", " + b + "])");
                return false;
            }
            // The press goes to the screen point of the block's world position, where the block's
            // collider lies.
            Input.FeedMouseDown(Camera.main.WorldToScreenPoint(tile.block.transform.position));
            EngineHost.Run(SettleSeconds);
            return true;
        }

        public static void Key(KeyCode key)
        {
            Input.FeedKey(key);
            EngineHost.Run(SettleSeconds);
        }

        public static void Type(string name, string text)
        {
            GameObject go = Find(name);
            Text input = go == null ? null : go.GetComponent<Text>();
            if (input == null) Console.WriteLine("  (no input " + name + ")");
            else input.text = text;
            EngineHost.Run(SettleSeconds);
        }

        /// <summary>
        /// Runs one typed command; false once the game has quit, and the scene then ends.
        /// </summary>
        public static bool Execute(string line)
        {
            // The count limit of 3 keeps the rest of the line whole, so "type ScoreInput 12 34"
            // gives the text "12 34". A blank line does nothing and returns true.
            string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return true;
            try
            {
                switch (words[0].ToLowerInvariant())
                {
                    case "swipe": Swipe(Number(words[1]), Number(words[2])); break;
                    case "click": Click(words[1]); break;
                    case "tap": Tap((int)Number(words[1]), (int)Number(words[2])); break;
                    case "key": Key((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true)); break;
                    case "type": Type(words[1], words.Length > 2 ? words[2] : ""); break;
                    case "wait": EngineHost.Run(Number(words[1])); break;
                    case "quit": Application.Quit(); break;
                    default: Console.WriteLine("  commands: swipe DX DY, click NAME, tap A B, key NAME, type NAME TEXT, wait SECONDS, quit"); break;
                }
            }
            catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
            {
                Console.WriteLine("  (could not read: " + line.Trim() + ")");
            }
            // Checked after every command, so a quit from the game's own code also unloads the
            // scene.
            if (EngineHost.QuitRequested) EngineHost.UnloadScene();
            return !EngineHost.QuitRequested;
        }

        /// <summary>
        /// The invariant culture means "0.5" parses the same on any machine locale.
        /// </summary>
        static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

        /// <summary>
        /// What would be visible: the screen and its popups, the active texts and buttons, the board,
        /// the samples' live bullets.
        /// </summary>
        public static string Screen()
        {
            var s = new StringBuilder();
            UIMaster ui = UIMaster.Instance;
            if (ui != null)
            {
                // The header names the current screen and then every active popup of that screen
                // in sibling order.
                ScreenController screen = ui.screens.FirstOrDefault(c => c.Id == ui.CurrentScreenId);
                var popups = screen.popupsContainer.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name).ToList();
                s.AppendLine("screen: " + ui.CurrentScreenName + (popups.Count > 0 ? "   popups: " + string.Join(", ", popups) : ""));
            }
            var shown = new List<KeyValuePair<GameObject, string>>();
            var buttons = new List<string>();
            Transform popup = TopPopup();
            foreach (GameObject go in Visible())
            {
                // One object can add several entries: its text, its sprite name and its texture
                // name.
                if (go.GetComponent<Text>() is Text t && t.enabled) shown.Add(new KeyValuePair<GameObject, string>(go, t.text));
                if (go.GetComponent<Image>() is Image i && i.enabled && i.sprite != null) shown.Add(new KeyValuePair<GameObject, string>(go, "[" + i.sprite.name + "]"));
                if (go.GetComponent<RawImage>() is RawImage r && r.enabled && r.texture != null) shown.Add(new KeyValuePair<GameObject, string>(go, "[" + r.texture.name + "]"));
                // The same filter Click uses, so every listed name is one Click will press.
                if (go.GetComponent<Button>() is Button b && b.enabled && (popup == null || !go.transform.IsChildOf(UIMaster.Instance.transform) || go.transform.IsChildOf(popup)))
                    buttons.Add(go.name);
            }
            foreach (var entry in shown)
            {
                GameObject go = entry.Key;
                // Only names that appear more than once are prefixed with the parent's name. The
                // five skin rows each hold a Text, so they print as Age0/Text, Age1/Text and so
                // on.
                string name = shown.Count(o => o.Key.name == go.name) > 1 ? go.transform.parent.name + "/" + go.name : go.name;
                s.AppendLine("  " + name + ": " + entry.Value);
            }
            s.AppendLine("buttons: " + string.Join(", ", buttons));
            // In the scenes built here only SamplesScene makes a MyWeapon. Its active children are
            // printed with their world positions.
            MyWeapon weapon = UnityEngine.Object.FindObjectOfType<MyWeapon>();
            if (weapon != null)
                s.AppendLine(weapon.name + ": " + string.Join(", ", weapon.transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name + " " + t.position)));
            // The b = 3 row prints first, so the highest b is at the top. Each cell is padded to 7
            // characters and shows Table.scoreLevel of the block's level, or "." for an empty
            // tile.
            if (Table.tiles[0, 0] != null)
            {
                s.AppendLine("board: tiles[a, b]; a goes up-right, b goes up-left");
                for (int b = 3; b >= 0; b--)
                {
                    s.Append("  b=" + b + " ");
                    for (int a = 0; a <= 3; a++)
                    {
                        Block block = Table.tiles[a, b] == null ? null : Table.tiles[a, b].block;
                        s.Append((block == null ? "." : Table.scoreLevel[block.level].ToString()).PadLeft(7));
                    }
                    s.AppendLine();
                }
                s.AppendLine("        " + string.Concat(Enumerable.Range(0, 4).Select(a => ("a=" + a).PadLeft(7))));
            }
            return s.ToString();
        }

        /// <summary>
        /// Active objects in hierarchy order.
        /// </summary>
        static IEnumerable<GameObject> Visible()
        {
            // A depth-first walk in pre-order. Roots and children are pushed in reverse so the
            // first sibling pops first. Inactive objects are skipped along with their whole
            // subtree, so everything returned is active in the hierarchy.
            var stack = new Stack<Transform>(EngineHost.Objects.Where(o => o.transform.parent == null && o.activeSelf).Select(o => o.transform).Reverse());
            while (stack.Count > 0)
            {
                Transform t = stack.Pop();
                yield return t.gameObject;
                foreach (Transform child in t.Cast<Transform>().Reverse())
                    if (child.gameObject.activeSelf) stack.Push(child);
            }
        }
    }
}
