// Stand-in for the player's screen and taps (not Unity's code): reads one command a line, runs
// frames, and prints what the player would see (shared/DESIGN.md, "The start and the console").
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace StandIn
{
    public static class GameConsole
    {
        static readonly CultureInfo inv = CultureInfo.InvariantCulture;

        public static void Run(TextReader input)
        {
            string line;
            while ((line = input.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                Console.WriteLine("> " + line);
                if (line == "quit") break;
                try { Console.Write(Execute(line)); }
                catch (Exception e) { Console.WriteLine("error: " + e.Message); }
            }
        }

        // Runs one command and returns what it prints.
        public static string Execute(string line)
        {
            string[] w = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            switch (w[0])
            {
                case "screen": return Screen();
                case "wait": Engine.Run(float.Parse(w[1], inv)); return string.Empty;
                case "click": return Click(w[1]);
                case "type":
                    Need(w[1]).GetComponent<InputField>().text = w.Length > 2 ? w[2] : string.Empty;
                    return string.Empty;
                case "drag":
                    string[] d = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    Drag(Need(d[1]), float.Parse(d[2], inv), float.Parse(d[3], inv));
                    return string.Empty;
                case "tap":
                    Vector3 p = ScreenPoint(Need(w[1]));
                    Input.SetMouse(p, true); Engine.Frame();
                    Input.SetMouse(p, false); Engine.Frame();
                    return string.Empty;
                case "slide": Slide(Need(w[1]), Need(w[2])); return string.Empty;
                default: return "unknown command: " + w[0] + "\n";
            }
        }

        static List<KeyValuePair<string, GameObject>> Listed()
        {
            List<GameObject> order = new List<GameObject>();
            foreach (GameObject g in Engine.SceneObjects())
                if (g.transform.parent == null) Walk(g, order);
            Dictionary<string, int> total = new Dictionary<string, int>(), seen = new Dictionary<string, int>();
            foreach (GameObject g in order) total[g.name] = total.ContainsKey(g.name) ? total[g.name] + 1 : 1;
            List<KeyValuePair<string, GameObject>> list = new List<KeyValuePair<string, GameObject>>();
            foreach (GameObject g in order)
            {
                seen[g.name] = seen.ContainsKey(g.name) ? seen[g.name] + 1 : 1;
                list.Add(new KeyValuePair<string, GameObject>(total[g.name] > 1 ? g.name + "#" + seen[g.name] : g.name, g));
            }
            return list;
        }
        static void Walk(GameObject g, List<GameObject> order)
        {
            if (!g.activeInHierarchy) return;
            order.Add(g);
            foreach (Transform t in g.transform) Walk(t.gameObject, order);
        }

        public static GameObject Find(string name)
        {
            foreach (KeyValuePair<string, GameObject> e in Listed())
                if (e.Key == name || e.Value.name == name) return e.Value;
            return null;
        }
        static GameObject Need(string name)
        {
            GameObject g = Find(name);
            if (g == null) throw new ArgumentException("no active object named " + name);
            return g;
        }

        public static string Screen()
        {
            StringBuilder sb = new StringBuilder();
            Engine.GuiPass();
            foreach (KeyValuePair<string, GameObject> e in Listed())
            {
                GameObject g = e.Value;
                int depth = 0;
                for (Transform t = g.transform.parent; t != null; t = t.parent) depth++;
                sb.Append(' ', depth * 2).Append(e.Key);
                string text = Text(g);
                if (text != null) sb.Append(" \"").Append(text.Replace("\n", "\\n")).Append('"');
                Graphic gr = g.GetComponent<Graphic>();
                if (gr != null && gr.color != Color.white) sb.Append(" color").Append(Rgb(gr.color));
                Image img = g.GetComponent<Image>();
                if (img != null && img.sprite != null) sb.Append(" sprite:").Append(img.sprite.name);
                SpriteRenderer sr = g.GetComponent<SpriteRenderer>();
                if (sr != null && sr.enabled && sr.sprite != null) sb.Append(" sprite:").Append(sr.sprite.name);
                if (sr != null && sr.enabled && sr.color != Color.white) sb.Append(" color").Append(Rgb(sr.color)).Append(sr.color.a < 1 ? " alpha " + Num(sr.color.a) : "");
                Button b = g.GetComponent<Button>();
                if (b != null && b.enabled && b.interactable) sb.Append(" [button]");
                Vector3 p = g.transform.position;
                sb.Append(" @(").Append(Num(p.x)).Append(", ").Append(Num(p.y)).Append(")\n");
            }
            foreach (string s in GUI.drawn) sb.Append(s).Append('\n');
            if (GoogleMobileAds.Api.BannerView.Showing) sb.Append("[banner ad showing]\n");
            return sb.ToString();
        }
        static string Text(GameObject g)
        {
            Text t = g.GetComponent<Text>();
            if (t != null) return t.enabled ? t.text : null;
            TextMesh m = g.GetComponent<TextMesh>();
            if (m != null) return m.text;
            InputField f = g.GetComponent<InputField>();
            return f != null ? f.text : null;
        }
        static string Num(float f) { return Math.Round(f, 2).ToString(inv); }
        static string Rgb(Color c) { return "(" + Num(c.r) + "," + Num(c.g) + "," + Num(c.b) + ")"; }

        static string Click(string name)
        {
            GameObject g = Find(name);
            if (g == null)
            {
                if (!GUI.drawn.Contains("[gui button] \"" + name + "\"")) throw new ArgumentException("no active object named " + name);
                GUI.Click(name);
                Engine.Frame();
                return string.Empty;
            }
            Button b = g.GetComponent<Button>();
            // A Button's listeners are invoked directly, with no pointer events sent; in Unity a
            // tap on a Button also reaches the pointer-down and pointer-up handlers of that
            // object.
            if (b != null && b.enabled && b.interactable) b.onClick.Invoke();
            else
            {
                IPointerDownHandler h = Handler<IPointerDownHandler>(g);
                if (h == null) return name + " does not take a tap\n";
                h.OnPointerDown(new PointerEventData(null) { position = ScreenPoint(g) });
            }
            Engine.Frame();
            return string.Empty;
        }

        static T Handler<T>(GameObject g) where T : class
        {
            for (Transform t = g.transform; t != null; t = t.parent)
                foreach (Component c in t.gameObject.components)
                    if (c is T && (!(c is Behaviour) || ((Behaviour)c).enabled)) return c as T;
            return null;
        }

        static void Drag(GameObject g, float dx, float dy)
        {
            int n = Mathf.Max(1, Mathf.CeilToInt(Mathf.Max(Mathf.Abs(dx), Mathf.Abs(dy)) / 10f));
            PointerEventData e = new PointerEventData(null) { position = ScreenPoint(g), delta = new Vector2(dx / n, dy / n) };
            IBeginDragHandler begin = Handler<IBeginDragHandler>(g);
            IDragHandler drag = Handler<IDragHandler>(g);
            IEndDragHandler end = Handler<IEndDragHandler>(g);
            if (drag == null) throw new ArgumentException(g.name + " does not take a drag");
            if (begin != null) begin.OnBeginDrag(e);
            for (int i = 0; i < n; i++)
            {
                e.position = e.position + e.delta;
                drag.OnDrag(e);
                Engine.Frame();
            }
            if (end != null) end.OnEndDrag(e);
            Engine.Frame();
        }

        static void Slide(GameObject from, GameObject to)
        {
            Vector3 a = ScreenPoint(from), b = ScreenPoint(to);
            Input.SetMouse(a, true); Engine.Frame();
            for (int i = 1; i <= 10; i++) { Input.SetMouse(a + (b - a) * (i / 10f), true); Engine.Frame(); }
            Input.SetMouse(b, false); Engine.Frame();
        }

        // UI objects (under a Canvas) are laid out in screen pixels; others are seen by the camera.
        static Vector3 ScreenPoint(GameObject g)
        {
            for (Transform t = g.transform; t != null; t = t.parent)
                if (t.GetComponent<Canvas>() != null) return new Vector3(g.transform.position.x, g.transform.position.y, 0);
            Camera cam = Camera.main;
            return cam == null ? g.transform.position : cam.WorldToScreenPoint(g.transform.position);
        }
    }
}
