// The host's typed commands: run frames, tap controls, call view handlers, type, select, show the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// Each command line becomes a handler call that drives the engine directly, and each handler then
/// advances the engine by at least one frame. That way the effect has run before the next line is
/// read. Every error is caught in Execute and shown as one line, so a bad command never ends the
/// run.
/// </summary>
public static class Commands
{
    /// <summary>
    /// The one frame length used everywhere: each Engine.Step, each touch's deltaTime, and each
    /// real-time sleep, which is (int)(Dt * 1000) = 33 ms.
    /// </summary>
    const float Dt = 1f / 30;
    /// <summary>
    /// Writes to the same stdout as Program's "&gt; command" echo, so each command's output
    /// directly follows its echo.
    /// </summary>
    static void Say(string s) { Console.Out.WriteLine(s); }
    // A mistake in the command itself: shown as one line.
    class Fail : Exception { public Fail(string m) : base(m) { } }

    /// <summary>
    /// The command word is the text up to the first space, and the rest is trimmed. For example,
    /// "click   Foo/Bar" gives cmd "click" and rest "Foo/Bar". A Fail prints only its message; any
    /// other exception prints in full, with the command name in front.
    /// </summary>
    public static void Execute(string line)
    {
        // Null is treated as empty, and a blank line does nothing.
        line = (line ?? "").Trim();
        if (line.Length == 0) return;
        int sp = line.IndexOf(' ');
        string cmd = sp < 0 ? line : line.Substring(0, sp), rest = sp < 0 ? "" : line.Substring(sp + 1).Trim();
        try
        {
            switch (cmd)
            {
                case "wait": Wait(rest); break;
                case "click": Click(rest); break;
                case "tap": Tap(rest); break;
                case "drag": Drag(rest); break;
                case "key": Key(rest); break;
                case "type": Type(rest); break;
                case "select": Select(rest); break;
                case "dump": Dump(rest); break;
                // Resolve's Fail, when the path matches no object or several, is caught below like
                // any other command's.
                case "pos": { Transform t = Resolve(rest).transform; Say(PathOf(t.gameObject) + " local " + t.localPosition + " world " + t.position + " scale " + t.localScale); break; }
                case "quit": Engine.Quit(); break;
                default: Say("error: unknown command '" + cmd + "' (wait, click, tap, drag, key, type, select, dump, quit)"); break;
            }
        }
        catch (Fail e) { Say("error: " + e.Message); }
        catch (Exception e)
        {
            // Reflection wraps exceptions thrown by invoked game code, so the inner one is shown
            // instead, since it names the real cause.
            if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Say("error: " + cmd + ": " + e);
        }
    }

    // "wait S real": the frames keep pace with the clock, so the game's threads (the socket's) have time to answer.
    static void Wait(string s)
    {
        float t;
        // The suffix needs its leading space: "wait 2 real" is real time, while "wait real" leaves
        // "real" as the number and fails to parse.
        bool real = s.EndsWith(" real");
        if (real) s = s.Substring(0, s.Length - 5).Trim();
        // An unparsable or negative value gives the usage line and runs no frames.
        if (!float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out t) || t < 0) { Say("error: wait SECONDS [real]"); return; }
        // Simulated time: Engine.Run advances t seconds in Dt frames without sleeping.
        if (!real) { Engine.Run(t, Dt); return; }
        // Each frame is followed by a real 33 ms sleep. With t = 0.1, d is 0, 0.033 and 0.067, so
        // three frames run. The 1e-4 margin stops float drift, where d reaches 0.09999 instead of
        // 0.1, from adding a fourth.
        for (float d = 0; d < t - 1e-4f; d += Dt) { Engine.Step(Dt); System.Threading.Thread.Sleep((int)(Dt * 1000)); }
    }

    // ---- finding objects ----
    static string PathOf(GameObject g) { return g.transform.parent == null ? g.name : PathOf(g.transform.parent.gameObject) + "/" + g.name; }

    /// <summary>The one active object at PATH ("A/B/C", matched from the end as GameObject.Find does; "/A/B" from a root) or of that unique name; "Unit#2" picks the third of same-named ones.</summary>
    public static GameObject Resolve(string path)
    {
        // An empty path is refused before path[0] is read.
        if (string.IsNullOrEmpty(path)) throw new Fail("no object path given");
        // A rooted path also requires that the object matched by the first part has no parent.
        bool rooted = path[0] == '/';
        string[] parts = path.Trim('/').Split('/');
        // The index is taken only when '#' is not the first character. So "Unit#2" searches for
        // "Unit" with nth = 2, while "#2" stays a plain name.
        int hash = parts[parts.Length - 1].LastIndexOf('#'), nth = -1; // "Name#k": the k-th (from 0) of same-named objects
        if (hash > 0 && int.TryParse(parts[parts.Length - 1].Substring(hash + 1), out nth)) parts[parts.Length - 1] = parts[parts.Length - 1].Substring(0, hash);
        var found = new List<GameObject>();
        foreach (GameObject g in Engine.AllObjects)
        {
            // !g skips destroyed objects; inactive objects and those whose own name differs from
            // the last part are skipped too.
            if (!g || !g.activeInHierarchy || g.name != parts[parts.Length - 1]) continue;
            Transform t = g.transform; bool ok = true;
            // Walks up one parent per earlier part, from the end. So "B/C" matches any C whose
            // parent is named B, at any depth.
            for (int i = parts.Length - 2; i >= 0 && ok; i--) { t = t.parent; ok = t != null && t.name == parts[i]; }
            // After the walk, t is the object that matched parts[0], so the rooted check applies
            // to it.
            if (ok && (!rooted || t.parent == null)) found.Add(g);
        }
        // With an index, several matches are allowed; they are counted in the order
        // Engine.AllObjects yields them.
        if (nth >= 0) { if (nth < found.Count) return found[nth]; throw new Fail("'" + path + "': only " + found.Count + " such objects"); }
        if (found.Count == 1) return found[0];
        if (found.Count == 0) throw new Fail("no active object '" + path + "'");
        // Ambiguity is an error, and up to five full paths are listed so the user can write a
        // longer path or a #k index.
        throw new Fail("'" + path + "' names " + found.Count + " objects: " + string.Join(", ", found.Take(5).Select(PathOf)));
    }

    // Existing components only (a blank placeholder would make one on GetComponent).
    static T Get<T>(GameObject g) where T : Component { return g.GetComponents<T>().FirstOrDefault(); }

    // ---- click ----
    static void Click(string target)
    {
        // "View.Method" is treated as a handler call only when there is a dot after the first
        // character, no slash, and the text before the dot is a MonoBehaviour type. Otherwise the
        // text is tried as a GUI button caption and then as an object path.
        int dot = target.IndexOf('.');
        // Handler steps its own frame, so this returns at once.
        if (dot > 0 && target.IndexOf('/') < 0 && FindType(target.Substring(0, dot)) != null) { Handler(target.Substring(0, dot), target.Substring(dot + 1)); return; }
        // A button that code draws with GUI.Button, named by its text: pressed on the next frame's OnGUI pass.
        if (Engine.PressGUIButton(target)) { Engine.Step(Dt); return; }
        GameObject g = Resolve(target);
        // UIButton is tried first, then tk2dUIItem. Only if neither exists is OnClick sent as a
        // message.
        UIButton b = Get<UIButton>(g);
        tk2dUIItem item;
        if (b != null)
        {
            // A disabled button is reported as a note and not pressed, but the frame below still
            // runs.
            if (!b.isEnabled) Say("note: button " + PathOf(g) + " is disabled");
            else b.OnClick();
        }
        else if ((item = Get<tk2dUIItem>(g)) != null) item.SimulateClick();
        else g.SendMessage("OnClick", null, SendMessageOptions.RequireReceiver);
        // One frame after the press lets the handler's effects run before the next command.
        Engine.Step(Dt);
    }

    /// <summary>
    /// Matches the simple class name, without namespace, in the game's assembly and then the one
    /// holding UIButton. The first match is used, and only MonoBehaviour types count.
    /// </summary>
    static Type FindType(string name)
    {
        foreach (Assembly a in new[] { typeof(GameMain).Assembly, typeof(UIButton).Assembly })
            foreach (Type t in a.GetTypes()) if (t.Name == name && typeof(MonoBehaviour).IsAssignableFrom(t)) return t;
        return null;
    }

    /// <summary>
    /// Calls the method on the first instance FindObjectsOfType returns. Only methods whose
    /// parameters are all optional qualify, and the one with the fewest parameters wins.
    /// </summary>
    static void Handler(string view, string method)
    {
        Type t = FindType(view);
        var c = UnityEngine.Object.FindObjectsOfType(t).OfType<MonoBehaviour>().FirstOrDefault();
        if (c == null) { Say("error: no active " + view); return; }
        MethodInfo m = null;
        // The search starts at the type itself and climbs to its bases, stopping before
        // MonoBehaviour. It ends at the first class that declares a match, so a derived class's
        // method hides a base one.
        for (Type b = t; b != null && m == null && b != typeof(MonoBehaviour); b = b.BaseType)
            m = b.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                .Where(x => x.Name == method && !x.IsGenericMethodDefinition && x.GetParameters().All(p => p.IsOptional))
                .OrderBy(x => x.GetParameters().Length).FirstOrDefault();
        if (m == null) { Say("error: " + view + " has no method " + method + " callable without arguments"); return; }
        // Each optional parameter receives its declared default; a method with no parameters gets
        // an empty array.
        object[] args = m.GetParameters().Select(p => p.DefaultValue).ToArray();
        // An exception inside the method is reported here, and the frame below still runs.
        try { m.Invoke(c, args); }
        catch (TargetInvocationException e) { Say("error: " + view + "." + method + ": " + e.InnerException); }
        Engine.Step(Dt);
    }

    // ---- touches ----
    static Vector2 ScreenPoint(GameObject g)
    {
        // A camera renders the object when its cullingMask has the bit for the object's layer. For
        // example, layer 5 gives bit 32.
        int bit = 1 << g.layer;
        // Among the cameras that render that layer, one tagged MainCamera comes first, then the
        // one with the higher depth. Camera.main is used only when none renders the layer.
        Camera cam = Camera.allCameras.Where(c => (c.cullingMask & bit) != 0)
            .OrderByDescending(c => c.gameObject.tag == "MainCamera").ThenByDescending(c => c.depth).FirstOrDefault() ?? Camera.main;
        if (cam == null) throw new Fail("no camera renders " + PathOf(g));
        // The object's pivot is projected, not the centre of its bounds, and depth is dropped.
        Vector3 p = cam.WorldToScreenPoint(g.transform.position);
        return new Vector2(p.x, p.y);
    }

    /// <summary>
    /// Mouse and touch input are both set to the same point, so code reading either sees the same
    /// finger. The button goes down only on Began and up only on Ended.
    /// </summary>
    static void Touch(Vector2 p, TouchPhase phase, Vector2 delta)
    {
        Engine.SetMousePosition(new Vector3(p.x, p.y, 0));
        if (phase == TouchPhase.Began) Engine.MouseButton(0, true);
        if (phase == TouchPhase.Ended) Engine.MouseButton(0, false);
        // A single finger with id 0. tapCount is 1 in every phase.
        Engine.SetTouches(new UnityEngine.Touch { fingerId = 0, position = p, deltaPosition = delta, deltaTime = Dt, tapCount = 1, phase = phase });
    }

    static void Raise(EasyTouch.EvtType e, Vector2 p, Vector2 start, Vector2 delta) { EasyTouch.Raise(e, p, start, delta, 1); }

    /// <summary>
    /// Three frames: the press; then the release together with SimpleTap and TouchUp; then one
    /// frame with no touches, so nothing still reads as held.
    /// </summary>
    static void Tap(string path)
    {
        Vector2 p = ScreenPoint(Resolve(path));
        Touch(p, TouchPhase.Began, Vector2.zero);
        Raise(EasyTouch.EvtType.On_TouchStart, p, p, Vector2.zero);
        Engine.Step(Dt);
        Touch(p, TouchPhase.Ended, Vector2.zero);
        Raise(EasyTouch.EvtType.On_SimpleTap, p, p, Vector2.zero);
        Raise(EasyTouch.EvtType.On_TouchUp, p, p, Vector2.zero);
        Engine.Step(Dt);
        // With no arguments, this empties the touch list.
        Engine.SetTouches();
        Engine.Step(Dt);
    }

    /// <summary>
    /// One press frame, ten move frames, one release frame and one empty frame: thirteen in all.
    /// </summary>
    static void Drag(string args)
    {
        string[] a = args.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        // Paths are split on spaces, so neither path may contain one.
        if (a.Length != 2) { Say("error: drag PATH PATH"); return; }
        Vector2 from = ScreenPoint(Resolve(a[0])), to = ScreenPoint(Resolve(a[1])), last = from;
        Touch(from, TouchPhase.Began, Vector2.zero);
        Raise(EasyTouch.EvtType.On_TouchStart, from, from, Vector2.zero);
        Engine.Step(Dt);
        const int steps = 10;
        for (int i = 1; i <= steps; i++)
        {
            // Points are evenly spaced on a straight line, and d is the step from the previous
            // point. For example, from (100,100) to (200,100), each of the ten steps is (10,0).
            Vector2 p = Vector2.Lerp(from, to, (float)i / steps), d = p - last; last = p;
            Touch(p, TouchPhase.Moved, d);
            // EasyTouch sends On_TouchDown each frame the finger stays down, beside On_Drag.
            Raise(EasyTouch.EvtType.On_TouchDown, p, from, d);
            Raise(EasyTouch.EvtType.On_Drag, p, from, d);
            Engine.Step(Dt);
        }
        // The release is at the end point with zero delta. DragEnd is raised before TouchUp, and
        // both keep `from` as the start.
        Touch(to, TouchPhase.Ended, Vector2.zero);
        Raise(EasyTouch.EvtType.On_DragEnd, to, from, Vector2.zero);
        Raise(EasyTouch.EvtType.On_TouchUp, to, from, Vector2.zero);
        Engine.Step(Dt);
        Engine.SetTouches();
        Engine.Step(Dt);
    }

    // ---- keys and fields ----
    static void Key(string name)
    {
        KeyCode k;
        // Names are matched case-insensitively, so "return" gives KeyCode.Return. None is refused.
        if (!Enum.TryParse(name, true, out k) || k == KeyCode.None) { Say("error: no key '" + name + "'"); return; }
        // The key is down for one frame and up the next, so code checking for a press or a release
        // within a frame sees each.
        Engine.Key(k, true); Engine.Step(Dt);
        Engine.Key(k, false); Engine.Step(Dt);
    }

    /// <summary>
    /// Splits at the first space only. "type Name hello world" gives ["Name", "hello world"]. With
    /// no space, it throws the usage text as a Fail.
    /// </summary>
    static string[] PathAndRest(string args, string usage)
    {
        int sp = args.IndexOf(' ');
        if (sp < 0) throw new Fail(usage);
        return new[] { args.Substring(0, sp), args.Substring(sp + 1).Trim() };
    }

    static void Type(string args)
    {
        string[] a = PathAndRest(args, "type PATH TEXT");
        GameObject g = Resolve(a[0]);
        // The text is assigned whole, with no per-key input; UIInput is preferred when the object
        // has both kinds.
        UIInput ui = Get<UIInput>(g); tk2dUITextInput ti;
        if (ui != null) ui.value = a[1];
        else if ((ti = Get<tk2dUITextInput>(g)) != null) ti.Text = a[1];
        else { Say("error: " + PathOf(g) + " has no UIInput or tk2dUITextInput"); return; }
        Engine.Step(Dt);
    }

    static void Select(string args)
    {
        int sp = args.IndexOf(' ');
        GameObject g = Resolve(sp < 0 ? args : args.Substring(0, sp));
        // The item may be left out. Then it is "", which a toggle reads as on and a list reads as
        // an empty choice.
        string item = sp < 0 ? "" : args.Substring(sp + 1).Trim();
        UIPopupList pl = Get<UIPopupList>(g); tk2dUIDropDownMenu dd; UIToggle tg; tk2dUIToggleButton tb;
        // Only "off" and "false" turn a toggle off; any other word, including the empty one, turns
        // it on.
        bool on = !(item == "off" || item == "false");
        if (pl != null)
        {
            // A popup list takes the value even when it is not one of its items, with only a note.
            // A drop-down menu below refuses such a value and runs no frame.
            if (!pl.items.Contains(item)) Say("note: '" + item + "' is not in the list (" + string.Join(", ", pl.items) + ")");
            pl.value = item;
        }
        else if ((dd = Get<tk2dUIDropDownMenu>(g)) != null)
        {
            int i = dd.ItemList.IndexOf(item);
            if (i < 0) { Say("error: no item '" + item + "' (" + string.Join(", ", dd.ItemList) + ")"); return; }
            dd.Index = i;
        }
        else if ((tg = Get<UIToggle>(g)) != null) tg.value = on;
        else if ((tb = Get<tk2dUIToggleButton>(g)) != null) tb.IsOn = on;
        else { Say("error: " + PathOf(g) + " has no list, drop-down menu or toggle"); return; }
        Engine.Step(Dt);
    }

    // ---- dump: the screen ----
    static readonly HashSet<Type> Controls = new HashSet<Type> { typeof(UIButton), typeof(UIInput), typeof(UIPopupList), typeof(UIToggle), typeof(UISlider),
        typeof(tk2dUIItem), typeof(tk2dUITextInput), typeof(tk2dUIDropDownMenu), typeof(tk2dUIToggleButton) };

    static void Dump(string path)
    {
        var sb = new StringBuilder();
        // With a path, only that object's subtree is shown; otherwise every active root is shown.
        if (path.Length > 0) DumpTree(Resolve(path), 0, sb);
        else foreach (GameObject g in Engine.Roots) if (g.activeInHierarchy) DumpTree(g, 0, sb);
        Console.Out.Write(sb.ToString());
        // After the tree comes each clip playing now, named once even if several sources play it.
        var audio = UnityEngine.Object.FindObjectsOfType<AudioSource>().Where(a => a.isPlaying && a.clip != null).Select(a => a.clip.name).Distinct().ToList();
        Say("audio: " + (audio.Count > 0 ? string.Join(", ", audio) : "(none)"));
    }

    /// <summary>
    /// Writes one line per active object, indented two spaces per level, then recurses into its
    /// children. An inactive object's whole subtree is skipped.
    /// </summary>
    static void DumpTree(GameObject g, int depth, StringBuilder sb)
    {
        if (!g.activeInHierarchy) return;
        // A line reads, for example, `  btnLoad "text" sprite=bg [UIButton]`: name, label texts in
        // quotes, sprite names, then the listed component types.
        sb.Append(' ', depth * 2).Append(g.name);
        foreach (UILabel l in g.GetComponents<UILabel>()) sb.Append(" \"").Append(Short(l.text)).Append('"');
        foreach (tk2dTextMesh t in g.GetComponents<tk2dTextMesh>()) sb.Append(" \"").Append(Short(t.text)).Append('"');
        foreach (UISprite s in g.GetComponents<UISprite>()) if (!string.IsNullOrEmpty(s.spriteName)) sb.Append(" sprite=").Append(s.spriteName);
        foreach (tk2dBaseSprite s in g.GetComponents<tk2dBaseSprite>()) if (!string.IsNullOrEmpty(s.CurrentSpriteName)) sb.Append(" sprite=").Append(s.CurrentSpriteName);
        Assembly game = typeof(GameMain).Assembly;
        // Only types from the game's assembly or in Controls are listed, so engine parts such as
        // Transform or Camera never clutter the line.
        var types = g.GetComponents<Component>().Select(c => c.GetType()).Where(t => t.Assembly == game || Controls.Contains(t)).Select(t => t.Name).ToList();
        if (types.Count > 0) sb.Append(" [").Append(string.Join(", ", types)).Append(']');
        sb.Append('\n');
        for (int i = 0; i < g.transform.childCount; i++) DumpTree(g.transform.GetChild(i).gameObject, depth + 1, sb);
    }

    static string Short(string s)
    {
        // Carriage returns are removed and newlines shown as \n, so each object stays on one
        // output line.
        s = (s ?? "").Replace("\r", "").Replace("\n", "\\n");
        // Text over 60 characters keeps its first 57 plus "...", which makes exactly 60.
        return s.Length > 60 ? s.Substring(0, 57) + "..." : s;
    }
}
