// Stands in for the phone's screen and touch: prints what is shown (a pending alert, else the top popup, else the
// Shell's current page, its toolbar items under the title) as text whenever it changes, and takes plain commands (tap, type, answer, back, scan, swipe,
// pick, gps, offline, show, wait, quit, plus any the host adds) from a TextReader or from code; the renderer walks any
// element tree generically.
using System.Text;
using Microsoft.Maui.Controls;
using Mopups.Services;

namespace Microsoft.Maui.StandIn;

public static class PhoneScreen
{
    internal sealed class Alert
    {
        public string Title, Message;
        public string[] Buttons;
        public TaskCompletionSource<string> Answer = new(TaskCreationOptions.RunContinuationsAsynchronously);
    }

    sealed record Target(Element Element, string Text, string Name);

    public static TextWriter Output { get; set; } = Console.Out;
    /// <summary>Commands the host adds: name -> handler of the rest of the line (run on the UI loop).</summary>
    public static readonly Dictionary<string, Action<string>> Commands = new(StringComparer.OrdinalIgnoreCase);
    /// <summary>Exceptions that reached the UI loop unhandled.</summary>
    public static readonly List<Exception> Errors = new();
    static readonly List<Alert> alerts = new();
    static volatile bool dirty;
    static string shown;
    static List<Target> targets = new();
    static Dictionary<string, string> glyphNames;

    internal static void Changed()
    {
        dirty = true;
        if (UiLoop.Running && !UiLoop.IsUiThread) UiLoop.Post(() => { });
    }

    internal static void Note(string text) => Output.WriteLine("  (device) " + text);

    internal static Task<string> Ask(string title, string message, params string[] buttons)
    {
        var a = new Alert { Title = title, Message = message, Buttons = buttons.Where(b => b != null).ToArray() };
        lock (alerts) alerts.Add(a);
        Changed();
        return a.Answer.Task;
    }

    static PhoneScreen()
    {
        UiLoop.Idle += () => { if (dirty) Show(false); };
        UiLoop.Crashed += e => { lock (Errors) Errors.Add(e); Output.WriteLine("! unhandled exception: " + e); Android.Runtime.AndroidEnvironment.Raise(e); };
    }

    // ---- running ----

    /// <summary>Runs the phone on this thread: start runs first on the UI loop, then commands are read from input (stdin) until quit
    /// or its end; each command is followed by a moment of quiet, and "wait text" waits until the screen shows text.</summary>
    public static void Run(Action start = null, TextReader input = null)
    {
        input ??= Console.In;
        new Thread(() =>
        {
            string line;
            UiLoop.InvokeAndSettle(() => { });
            while ((line = input.ReadLine()) != null)
            {
                var l = line.Trim();
                if (l.Equals("quit", StringComparison.OrdinalIgnoreCase)) break;
                if (l.StartsWith("wait ", StringComparison.OrdinalIgnoreCase)) { if (!WaitFor(l[5..].Trim())) Output.WriteLine($"  '{l[5..].Trim()}' did not show"); continue; }
                UiLoop.InvokeAndSettle(() => Execute(l));
            }
            UiLoop.Stop();
        }) { IsBackground = true, Name = "phone touch" }.Start();
        UiLoop.Run(start);
    }

    /// <summary>Starts the phone's UI loop on a thread of its own (tests), running start on it.</summary>
    public static void Start(Action start = null) => UiLoop.Start(start);
    public static void Stop() => UiLoop.Stop();

    /// <summary>Runs one command line as if typed; returns what it reported ("" when it just did it).</summary>
    public static string Do(string command)
    {
        string said = "";
        UiLoop.Invoke(() => said = Execute(command));
        return said;
    }

    public static void Tap(string target) => Check(Do("tap " + target));
    public static void Type(string target, string text) => Check(Do($"type {target} {text}"));
    public static void Answer(string button) => Check(Do("answer " + button));
    public static void Back() => Check(Do("back"));
    static void Check(string said) { if (said != "") throw new InvalidOperationException(said); }

    /// <summary>The text of what the screen shows now.</summary>
    public static string Text { get { string t = null; UiLoop.Invoke(() => t = Render()); return t; } }

    /// <summary>Waits until the screen shows text (true), or the timeout passes (false).</summary>
    public static bool WaitFor(string text, int timeoutMs = 15000)
    {
        var end = DateTime.UtcNow.AddMilliseconds(timeoutMs);
        while (DateTime.UtcNow < end)
        {
            if (Text.Contains(text, StringComparison.OrdinalIgnoreCase)) return true;
            Thread.Sleep(50);
        }
        return false;
    }

    static void Show(bool always)
    {
        dirty = false;
        var text = Render();
        if (!always && text == shown) return;
        shown = text;
        Output.WriteLine(text);
        Output.Flush();
    }

    static string Execute(string line)
    {
        var parts = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0) return "";
        var arg = parts.Length > 1 ? parts[1].Trim() : "";
        var said = Command(parts[0].ToLowerInvariant(), arg);
        if (said != "") Output.WriteLine("  " + said);
        return said;
    }

    static string Command(string verb, string arg)
    {
        if (Commands.TryGetValue(verb, out var custom)) { custom(arg); return ""; }
        var alert = Top();
        switch (verb)
        {
            case "show": Show(true); return "";
            case "answer":
                if (alert == null) return "no alert is shown";
                var button = alert.Buttons.FirstOrDefault(b => b.Equals(arg, StringComparison.OrdinalIgnoreCase));
                if (button == null) return $"the alert has no button '{arg}' ({string.Join(", ", alert.Buttons)})";
                lock (alerts) alerts.Remove(alert);
                Changed();
                alert.Answer.SetResult(button);
                return "";
            case "back":
                if (alert != null) return "answer the alert first";
                var popup = PopupNavigation.Stack.LastOrDefault();
                if (popup != null) { if (!popup.SendBackButtonPressed()) PopupNavigation.Remove(popup); return ""; }
                var shell = Shell.Current;
                if (shell?.CurrentPage?.SendBackButtonPressed() == true) return "";
                if (shell?.Depth > 1) { shell.GoToAsync(".."); return ""; }
                return "nothing to go back to";
            case "tap": return alert != null ? "answer the alert first" : Tap(Locate(arg) ?? Locate(arg, true), arg);
            case "type": return alert != null ? "answer the alert first" : TypeInto(arg);
            case "scan":
                var cam = Walked().OfType<BarcodeScanning.CameraView>().FirstOrDefault(c => c.CameraEnabled);
                if (cam == null) return "no camera is shown";
                cam.Detect(arg);
                return "";
            case "swipe": return Swipe(arg);
            case "pick": DeviceStandIn.NextPickedFiles.Enqueue(Path.GetFullPath(arg)); return "";
            case "gps":
                var ll = arg.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries).Select(x => double.Parse(x, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
                DeviceStandIn.Location = new(ll[0], ll[1]);
                return "";
            case "offline": DeviceStandIn.Offline = arg != "off"; return "";
            default: return $"unknown command '{verb}' (tap, type, answer, back, scan, swipe, pick, gps, offline, show, wait, quit{string.Concat(Commands.Keys.Select(k => ", " + k))})";
        }
    }

    static Alert Top() { lock (alerts) return alerts.LastOrDefault(); }

    // ---- touch ----

    /// <summary>The element on screen with this text (whole, else part) or x:Name, as tap and type find it.</summary>
    public static Element Find(string textOrName)
    {
        Element found = null;
        UiLoop.Invoke(() => found = (Locate(textOrName) ?? Locate(textOrName, true))?.Element);
        return found;
    }

    static Target Locate(string what, bool partly = false)
    {
        Render();
        return targets.FirstOrDefault(t => Matches(t, what, partly));
    }

    static bool Matches(Target t, string what, bool partly) =>
        t.Name != null && t.Name.Equals(what.TrimStart('#'), StringComparison.OrdinalIgnoreCase)
        || (partly ? t.Text.Contains(what, StringComparison.OrdinalIgnoreCase) : t.Text.Equals(what, StringComparison.OrdinalIgnoreCase));

    static bool Enabled(Element e)
    {
        for (; e != null; e = e.Parent) if (e is VisualElement { IsEnabled: false } or VisualElement { InputTransparent: true }) return false;
        return true;
    }

    static string Tap(Target t, string what)
    {
        if (t == null) return $"nothing to tap called '{what}'";
        if (!Enabled(t.Element)) return $"'{t.Text}' is disabled";
        switch (t.Element)
        {
            case Button b: b.SendClicked(); break;
            case ToolbarItem ti: ti.SendClicked(); break;
            case CheckBox c: c.IsChecked = !c.IsChecked; break;
            case Switch s: s.IsToggled = !s.IsToggled; break;
            case View v when v.GestureRecognizers.OfType<TapGestureRecognizer>().Any():
                foreach (var g in v.GestureRecognizers.OfType<TapGestureRecognizer>().ToList()) g.Tap(v);
                break;
            // Sets SelectedItem whatever the SelectionMode, while with SelectionMode.Multiple a
            // tap on a device adds the item to SelectedItems or removes it.
            case View item when item.Parent is SelectableItemsView list: list.SelectedItem = item.BindingContext; break;
        }
        return "";
    }

    static string TypeInto(string arg)
    {
        Render();
        var inputs = targets.Where(t => t.Element is Entry or UraniumUI.Material.Controls.InputField).ToList();
        var words = arg.Split(' ');
        for (int n = words.Length - 1; n >= 1; n--)
        {
            var name = string.Join(' ', words[..n]).Trim('"');
            var hit = inputs.FirstOrDefault(t => Matches(t, name, false)) ?? inputs.FirstOrDefault(t => t.Text.StartsWith(name, StringComparison.OrdinalIgnoreCase));
            if (hit != null) return Enter(hit, string.Join(' ', words[n..]));
        }
        return inputs.Count == 1 ? Enter(inputs[0], arg) : $"no field called '{words[0]}' (say: type <name or placeholder> <text>)";
    }

    static string Enter(Target t, string text)
    {
        if (!Enabled(t.Element)) return $"'{t.Text}' is disabled";
        // Sets the whole text in one assignment and sends nothing for Completed, while typing on a
        // device changes Text key by key.
        if (t.Element is Entry entry) entry.Text = text;
        else ((UraniumUI.Material.Controls.InputField)t.Element).Value = text;
        return "";
    }

    static string Swipe(string arg)
    {
        var words = arg.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || !Enum.TryParse<SwipeDirection>(words[0], true, out var dir)) return "say: swipe <left|right|up|down> [target]";
        var walked = Walked();
        var swiper = walked.OfType<View>().FirstOrDefault(v => v.GestureRecognizers.OfType<SwipeGestureRecognizer>().Any(g => g.Direction.HasFlag(dir))
            && (words.Length == 1 || v.StyleId == words[1] || TextOf(v).Contains(words[1], StringComparison.OrdinalIgnoreCase)));
        if (swiper != null) { foreach (var g in swiper.GestureRecognizers.OfType<SwipeGestureRecognizer>().Where(g => g.Direction.HasFlag(dir))) g.Swipe(swiper, dir); return ""; }
        var carousel = walked.OfType<CarouselView>().FirstOrDefault();
        if (carousel == null || dir is SwipeDirection.Up or SwipeDirection.Down) return "nothing to swipe";
        var next = carousel.Position + (dir == SwipeDirection.Left ? 1 : -1);
        // Stops at both ends whatever Loop is set to, while a MAUI CarouselView loops by default,
        // so on a device a swipe past the last item wraps to the first.
        if (next < 0 || next >= carousel.Items.Count()) return "no more items that way";
        carousel.Position = next;
        return "";
    }

    // ---- rendering ----

    static Element Screen(out string header)
    {
        var popup = PopupNavigation.Stack.LastOrDefault();
        var shell = Shell.Current;
        Page page = popup ?? shell?.CurrentPage ?? Application.Current?.MainPage;
        header = page == null ? "" : page == popup ? "popup: " + (page.Title ?? page.GetType().Name) : null;
        if (header == null)
        {
            var titleView = Shell.GetTitleView(page) ?? (shell != null ? Shell.GetTitleView(shell) : null);
            var lines = titleView == null ? new List<string>() : Walk(titleView, 0);
            header = lines.Count > 0 ? string.Join("  ", lines.Select(l => l.Trim())) : page.Title ?? page.GetType().Name;
        }
        return page;
    }

    static List<Element> Walked()
    {
        var all = new List<Element>();
        void Go(Element e) { if (e is VisualElement { IsVisible: false }) return; all.Add(e); if (e is CarouselView c) { var cur = c.Realized.ElementAtOrDefault(c.Position); if (cur != null) Go(cur); } else foreach (var k in e.Kids) Go(k); }
        var page = Screen(out _);
        if (page != null) Go(page);
        if (Shell.Current != null && Shell.GetTitleView(Shell.Current) is { } tv) Go(tv);
        return all;
    }

    static string Render()
    {
        targets = new List<Target>();
        var sb = new StringBuilder();
        var alert = Top();
        var page = Screen(out var header);
        sb.AppendLine("==== " + header + " ====");
        if (alert != null)
        {
            sb.AppendLine("ALERT: " + alert.Title);
            if (!string.IsNullOrEmpty(alert.Message)) sb.AppendLine("  " + alert.Message.Replace("\n", "\n  "));
            sb.AppendLine("  " + string.Join("  ", alert.Buttons.Select(b => $"< {b} >")) + "   (answer <button>)");
            return sb.ToString().TrimEnd();
        }
        if (page is Page { ToolbarItems.Count: > 0 } p)
        {
            foreach (var t in p.ToolbarItems) targets.Add(new Target(t, t.Text ?? "", t.StyleId));
            sb.AppendLine("toolbar: " + string.Join("  ", p.ToolbarItems.Select(t => $"[ {t.Text} ]")));
        }
        if (page != null) foreach (var l in Walk(page, 0)) sb.AppendLine(l);
        return sb.ToString().TrimEnd();
    }

    static string Named(Element e) => e.StyleId != null ? "  #" + e.StyleId : "";

    static bool Tappable(Element e) => e is Button || e is View v && (v.GestureRecognizers.OfType<TapGestureRecognizer>().Any()
        || v.Parent is SelectableItemsView { SelectionMode: not SelectionMode.None } && !Descendants(v).Any(d => d != v && Tappable(d)));

    static IEnumerable<Element> Descendants(Element e) => new[] { e }.Concat(e.Kids.Where(k => k is not VisualElement { IsVisible: false }).SelectMany(Descendants));

    /// <summary>The words a composite shows: its labels, buttons and fields, else the names of its icons.</summary>
    static string TextOf(Element e)
    {
        var words = Descendants(e).Select(d => d switch
        {
            Label l => l.Text,
            Button b => b.Text,
            Entry i => i.Text,
            UraniumUI.Material.Controls.InputField f => f.Value,
            _ => null
        }).Where(s => !string.IsNullOrWhiteSpace(s)).ToList();
        if (words.Count == 0) words = Descendants(e).Select(d => (d as FontImageSource)?.Glyph).Where(g => g != null).Select(g => "icon " + GlyphName(g)).ToList();
        return string.Join(" ", words).Replace('\n', ' ');
    }

    static string GlyphName(string glyph)
    {
        if (glyphNames == null)
        {
            glyphNames = new();
            void Scan(ResourceDictionary d) { foreach (var kv in d) if (kv.Value is string s) glyphNames.TryAdd(s, kv.Key.Replace("FontIcon_", "")); foreach (var m in d.MergedDictionaries) Scan(m); }
            if (Application.Current != null) Scan(Application.Current.Resources);
        }
        return glyphNames.GetValueOrDefault(glyph, "?");
    }

    static List<string> Walk(Element e, int indent)
    {
        var pad = new string(' ', indent);
        var lines = new List<string>();
        if (e is VisualElement { IsVisible: false }) return lines;
        if (Tappable(e))
        {
            var text = TextOf(e);
            targets.Add(new Target(e, text, e.StyleId));
            var selected = e.Parent is SelectableItemsView s && s.SelectedItem != null && s.SelectedItem == e.BindingContext ? " *" : "";
            lines.Add($"{pad}[ {text} ]{selected}{(Enabled(e) ? "" : " (disabled)")}{Named(e)}");
            return lines;
        }
        switch (e)
        {
            case Label l when !string.IsNullOrWhiteSpace(l.Text):
                lines.AddRange(l.Text.Split('\n').Select(x => pad + x.TrimEnd('\r')));
                return lines;
            case Entry i:
                targets.Add(new Target(e, "text", e.StyleId));
                lines.Add($"{pad}text: [{i.Text}]{Named(e)}");
                return lines;
            case UraniumUI.Material.Controls.InputField f:
                targets.Add(new Target(e, f.Title ?? "field", e.StyleId));
                lines.Add($"{pad}{f.Title ?? "field"}: [{f.Value}]{(f.IsValid ? "" : " (invalid)")}{Named(e)}");
                return lines;
            case CheckBox or Switch:
                var on = e is CheckBox c ? c.IsChecked : ((Switch)e).IsToggled;
                var sibs = e.Parent?.Kids.ToList() ?? new();
                var at = sibs.IndexOf(e);
                var near = sibs.Skip(at + 1).Concat(sibs.Take(at).Reverse()).OfType<Label>().Select(TextOf).FirstOrDefault(t => t != "") ?? "";
                targets.Add(new Target(e, near, e.StyleId));
                lines.Add($"{pad}[{(on ? "x" : " ")}]{Named(e)}");
                return lines;
            case Image { Source: FileImageSource or StreamImageSource } img:
                lines.Add($"{pad}image{(img.Source is FileImageSource file ? ": " + Path.GetFileName(file.File) : "")}{Named(e)}");
                return lines;
            case ActivityIndicator { IsRunning: true }: lines.Add(pad + "(busy...)"); return lines;
            case BarcodeScanning.CameraView { CameraEnabled: true }: lines.Add(pad + "(camera on: scan <code>)"); return lines;
            case CarouselView cv:
                var count = cv.Items.Count();
                if (count > 0) lines.Add($"{pad}< {cv.Position + 1}/{count} >   (swipe left|right)");
                var current = cv.Realized.ElementAtOrDefault(cv.Position);
                if (current != null) lines.AddRange(Walk(current, indent + 2));
                return lines;
            case ItemsView iv:
                foreach (var item in iv.Realized) Bullet(lines, Walk(item, indent + 2), pad);
                return lines;
            case Layout lay when BindableLayout.GetItemsSource(lay) != null:
                foreach (var item in lay.Children.OfType<Element>()) Bullet(lines, Walk(item, indent + 2), pad);
                return lines;
            case StackLayout { Orientation: StackOrientation.Horizontal } or HorizontalStackLayout or FlexLayout:
                var parts = e.Kids.Select(k => Walk(k, 0)).Where(x => x.Count > 0).ToList();
                if (parts.All(x => x.Count == 1)) { if (parts.Count > 0) lines.Add(pad + string.Join("  ", parts.Select(x => x[0]))); return lines; }
                break;
        }
        foreach (var k in e.Kids) lines.AddRange(Walk(k, indent));
        return lines;
    }

    static void Bullet(List<string> lines, List<string> item, string pad)
    {
        if (item.Count == 0) return;
        lines.Add(pad + "* " + item[0].TrimStart());
        lines.AddRange(item.Skip(1));
    }
}
