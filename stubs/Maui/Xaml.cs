// Stands in for MAUI's XAML: LoadFromXaml builds, at run time, the element tree of the embedded .xaml whose x:Class
// is the calling type onto the existing instance (xmlns mapping, type converters, property elements, attached and
// content properties, x:Name scopes, resources, the markup extensions the app uses, deferred DataTemplates, event
// handlers wired to the code-behind, ResourceDictionary Source). Also the Xaml attribute/extension types the app names.
using System.Collections;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Microsoft.Maui.Devices;

namespace Microsoft.Maui.Controls.Xaml
{
    public enum XamlCompilationOptions { Skip = 1, Compile = 2 }

    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Module | AttributeTargets.Class)]
    public sealed class XamlCompilationAttribute : Attribute
    {
        /// <summary>
        /// The setting is only stored; LoadFromXaml here parses the .xaml at run time either way,
        /// while MAUI compiles XAML at build time when Compile is set.
        /// </summary>
        public XamlCompilationAttribute(XamlCompilationOptions xamlCompilationOptions) => XamlCompilationOptions = xamlCompilationOptions;
        public XamlCompilationOptions XamlCompilationOptions { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class XamlFilePathAttribute : Attribute { public XamlFilePathAttribute(string filePath = "") { } }

    public class XamlParseException : Exception { public XamlParseException(string message) : base(message) { } }

    public interface IMarkupExtension { object ProvideValue(IServiceProvider serviceProvider); }
    public interface IMarkupExtension<out T> : IMarkupExtension { new T ProvideValue(IServiceProvider serviceProvider); }
    public interface IProvideValueTarget
    {
        object TargetObject { get; }
        object TargetProperty { get; }
    }

    public class AppThemeBindingExtension : IMarkupExtension<BindingBase>
    {
        public object Light { get; set; }
        public object Dark { get; set; }
        public object Default { get; set; }
        public BindingBase ProvideValue(IServiceProvider serviceProvider) => new AppThemeBinding { Light = Light, Dark = Dark, Default = Default };
        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider) => ProvideValue(serviceProvider);
    }

    public static class Extensions
    {
        /// <summary>Builds the tree of the embedded .xaml whose x:Class is callingType onto view.</summary>
        public static TXaml LoadFromXaml<TXaml>(this TXaml view, Type callingType)
        {
            var xml = XamlReader.Find(callingType.Assembly, callingType.FullName) ?? throw new XamlParseException($"No embedded .xaml resource has x:Class=\"{callingType.FullName}\"");
            new XamlReader(callingType.Assembly, view).LoadRoot(xml.Root);
            return view;
        }
    }

    internal sealed class XamlReader
    {
        const string X = "http://schemas.microsoft.com/winfx/2009/xaml";
        static readonly string[] mauiNamespaces = { "Microsoft.Maui.Controls", "Microsoft.Maui.Controls.Shapes", "Microsoft.Maui", "Microsoft.Maui.Graphics", "Microsoft.Maui.Layouts" };
        /// <summary>
        /// Only these two xmlns URIs map to CLR namespaces by table. MAUI also reads
        /// XmlnsDefinition attributes from referenced libraries, which this reader does not, so
        /// other libraries' types need clr-namespace or using: URIs here.
        /// </summary>
        static readonly Dictionary<string, string[]> knownXmlns = new()
        {
            ["http://schemas.microsoft.com/dotnet/2021/maui"] = mauiNamespaces,
            ["http://schemas.enisn-projects.io/dotnet/maui/uraniumui/material"] = new[] { "UraniumUI.Material.Controls", "UraniumUI.Material.Resources" },
        };
        /// <summary>
        /// Only these x: type names resolve here. Others that MAUI accepts, such as x:Int64,
        /// x:Decimal, x:Byte or x:Uri, fall through to the "not found" XamlParseException.
        /// </summary>
        static readonly Dictionary<string, Type> xTypes = new() { ["String"] = typeof(string), ["Double"] = typeof(double), ["Int32"] = typeof(int), ["Boolean"] = typeof(bool), ["Object"] = typeof(object), ["Single"] = typeof(float), ["TimeSpan"] = typeof(TimeSpan), ["Char"] = typeof(char) };
        static readonly Dictionary<Assembly, Dictionary<string, string>> classIndex = new();
        static readonly Dictionary<(string, string), Type> typeCache = new();

        readonly Assembly asm;
        readonly object root;
        Dictionary<string, object> names = new();
        List<object> parents = new();
        readonly List<Action> deferred = new();

        public XamlReader(Assembly asm, object root) { this.asm = asm; this.root = root; }

        /// <summary>The text of the embedded .xaml with this x:Class (manifest resources scanned once per assembly).</summary>
        public static XDocument Find(Assembly asm, string xClass)
        {
            Dictionary<string, string> index;
            lock (classIndex)
                if (!classIndex.TryGetValue(asm, out index))
                {
                    classIndex[asm] = index = new();
                    foreach (var res in asm.GetManifestResourceNames().Where(n => n.EndsWith(".xaml", StringComparison.OrdinalIgnoreCase)))
                    {
                        using var r = XmlReader.Create(asm.GetManifestResourceStream(res)!);
                        r.MoveToContent();
                        var cls = r.GetAttribute("Class", X);
                        if (cls != null) index.TryAdd(cls, res);
                    }
                }
            return index.TryGetValue(xClass, out var name) ? Read(asm, name) : null;
        }

        static XDocument Read(Assembly asm, string resource) { using var s = asm.GetManifestResourceStream(resource)!; return XDocument.Load(s); }

        public void LoadRoot(XElement e)
        {
            if (root is DataTemplate dt) Defer(dt, e);
            else Populate(root, e);
            Finish(root);
        }

        void Finish(object top)
        {
            foreach (var a in deferred) a();
            deferred.Clear();
            if (top is Element el && names.Count > 0) el.Names = names;
        }

        // ---- types ----

        IEnumerable<Assembly> Assemblies() => new[] { asm, typeof(Element).Assembly, typeof(Graphics.Color).Assembly }
            .Concat(asm.GetReferencedAssemblies().Select(n => { try { return Assembly.Load(n); } catch { return null; } }).Where(a => a != null))
            .Concat(AppDomain.CurrentDomain.GetAssemblies()).Distinct();

        Type ResolveType(XNamespace ns, string name)
        {
            lock (typeCache) if (typeCache.TryGetValue((ns.NamespaceName, name), out var cached)) return cached;
            Type t = null;
            if (ns.NamespaceName == X) xTypes.TryGetValue(name, out t);
            else
            {
                var uri = ns.NamespaceName;
                var clrs = knownXmlns.TryGetValue(uri, out var k) ? k
                    : new[] { uri.StartsWith("using:") ? uri[6..] : uri.Replace("clr-namespace:", "").Split(';')[0] };
                t = clrs.SelectMany(c => Assemblies().Select(a => a.GetType(c + "." + name))).FirstOrDefault(x => x != null);
            }
            if (t == null) throw new XamlParseException($"Type {name} not found in xmlns {ns.NamespaceName}");
            lock (typeCache) typeCache[(ns.NamespaceName, name)] = t;
            return t;
        }

        Type ResolveTypeName(string qname, XElement ctx)
        {
            int i = qname.IndexOf(':');
            return i < 0 ? ResolveType(ctx.GetDefaultNamespace(), qname) : ResolveType(ctx.GetNamespaceOfPrefix(qname[..i]) ?? XNamespace.None, qname[(i + 1)..]);
        }

        static BindableProperty FindBP(Type t, string name)
        {
            for (var x = t; x != null; x = x.BaseType)
                if (x.GetField(name + "Property", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.DeclaredOnly)?.GetValue(null) is BindableProperty bp) return bp;
            return null;
        }

        static PropertyInfo FindProp(Type t, string name) =>
            t.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.Name == name).OrderBy(p => p.DeclaringType == t ? 0 : 1).FirstOrDefault();

        // ---- elements ----

        object Build(XElement e)
        {
            if (e.Name.LocalName is "StaticResource" or "DynamicResource" && knownXmlns.ContainsKey(e.Name.NamespaceName))
            {
                var key = (string)e.Attribute("Key");
                return e.Name.LocalName == "StaticResource" ? FindStatic(key) : new DynamicResourceBinding { Key = key };
            }
            var t = ResolveType(e.Name.Namespace, e.Name.LocalName);
            if (t == typeof(string) || t.IsPrimitive || t == typeof(TimeSpan)
                || !e.HasElements && !string.IsNullOrWhiteSpace(e.Value) && t.GetCustomAttribute<ContentPropertyAttribute>(true) == null) return Conv.FromString(e.Value, t);
            object obj;
            var targetType = (string)e.Attribute("TargetType");
            if (t.GetConstructor(Type.EmptyTypes) == null && t.GetConstructor(new[] { typeof(Type) }) != null)
                obj = Activator.CreateInstance(t, targetType == null ? null : ResolveTypeName(targetType, e));
            else obj = Activator.CreateInstance(t, true);
            if (obj is DataTemplate dt && t == typeof(DataTemplate)) { Defer(dt, e); return dt; }
            Populate(obj, e);
            return obj;
        }

        /// <summary>A DataTemplate's content is built anew, with its own name scope, each time it is realised.</summary>
        void Defer(DataTemplate dt, XElement e)
        {
            var body = e.Elements().FirstOrDefault(c => !c.Name.LocalName.Contains('.'));
            if (body == null) return;
            var outer = parents.ToList();
            dt.LoadTemplate = () =>
            {
                var r = new XamlReader(asm, root) { parents = new List<object>(outer) { dt } };
                var v = r.Build(body);
                r.Finish(v);
                return v;
            };
        }

        void Populate(object obj, XElement e)
        {
            var t = obj.GetType();
            var name = (string)e.Attribute(XName.Get("Name", X));
            if (name != null) { names[name] = obj; if (obj is Element el) el.StyleId ??= name; }
            parents.Add(obj);
            foreach (var c in e.Elements().Where(c => c.Name.LocalName.EndsWith(".Resources"))) PropertyElement(obj, t, c);
            foreach (var a in e.Attributes().Where(a => !a.IsNamespaceDeclaration && a.Name.NamespaceName != X && !(a.Name.LocalName == "TargetType" && obj is Style or TriggerBase)).OrderBy(a => a.Name.LocalName == "Value" ? 1 : 0))
                SetMember(obj, t, a.Name.LocalName, a.Value, e, a.Name.Namespace == XNamespace.None ? e.GetDefaultNamespace() : a.Name.Namespace);
            foreach (var c in e.Elements().Where(c => !c.Name.LocalName.EndsWith(".Resources")))
            {
                if (c.Name.LocalName.Contains('.')) PropertyElement(obj, t, c);
                else AddContent(obj, t, Build(c), c);
            }
            if (!e.HasElements && !string.IsNullOrWhiteSpace(e.Value) && t.GetCustomAttribute<ContentPropertyAttribute>(true) is { } cp)
                SetMember(obj, t, cp.Name, e.Value, e, e.GetDefaultNamespace());
            parents.RemoveAt(parents.Count - 1);
        }

        void PropertyElement(object obj, Type t, XElement c)
        {
            var dot = c.Name.LocalName.LastIndexOf('.');
            var owner = ResolveType(c.Name.Namespace, c.Name.LocalName[..dot]);
            var prop = c.Name.LocalName[(dot + 1)..];
            var bp = owner.IsAssignableFrom(t) ? FindBP(t, prop) : FindBP(owner, prop);
            var pi = owner.IsAssignableFrom(t) ? FindProp(t, prop) : null;
            if (bp == null && pi == null) throw new XamlParseException($"No property {prop} on {t.Name}");
            var type = bp?.ReturnType ?? pi.PropertyType;
            if (!c.HasElements) { SetValue(obj, bp, pi, Conv.To(c.Value, type)); return; }
            var kids = c.Elements().ToList();
            var current = pi != null && pi.CanRead ? pi.GetValue(obj) : bp != null ? ((BindableObject)obj).GetValue(bp) : null;
            if (current == null || !(current is ResourceDictionary || typeof(IEnumerable).IsAssignableFrom(type) && type != typeof(string))) { SetValue(obj, bp, pi, Build(kids[0])); return; }
            foreach (var k in kids)
            {
                var o = Build(k);
                if (kids.Count == 1 && type.IsInstanceOfType(o) && !(current is ResourceDictionary && k.Attribute(XName.Get("Key", X)) != null)) SetValue(obj, bp, pi, o);
                else AddTo(current, o, k);
            }
        }

        void AddContent(object obj, Type t, object value, XElement c)
        {
            if (obj is ResourceDictionary || obj is IList && obj is not Element) { AddTo(obj, value, c); return; }
            var cp = t.GetCustomAttribute<ContentPropertyAttribute>(true) ?? throw new XamlParseException($"{t.Name} takes no content");
            var bp = FindBP(t, cp.Name);
            var pi = FindProp(t, cp.Name);
            var current = pi?.GetValue(obj);
            if (current is IEnumerable && current is not string && !(pi.PropertyType.IsInstanceOfType(value))) AddTo(current, value, c);
            else SetValue(obj, bp, pi, value);
        }

        void AddTo(object collection, object value, XElement c)
        {
            if (collection is ResourceDictionary rd)
            {
                var key = (string)c.Attribute(XName.Get("Key", X));
                if (key != null) rd.Add(key, value);
                else if (value is Style s) rd.Add(s);
                else if (value is ResourceDictionary d) rd.MergedDictionaries.Add(d);
                else throw new XamlParseException($"Resources need an x:Key ({c.Name.LocalName})");
                return;
            }
            var add = collection.GetType().GetMethods().FirstOrDefault(m => m.Name == "Add" && m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType.IsInstanceOfType(value));
            if (add == null) throw new XamlParseException($"Cannot add {value?.GetType().Name} to {collection.GetType().Name}");
            add.Invoke(collection, new[] { value });
        }

        // ---- members ----

        void SetMember(object obj, Type t, string name, string raw, XElement e, XNamespace ns)
        {
            if (obj is ResourceDictionary rd && name == "Source") { LoadSource(rd, raw); return; }
            if (name.Contains('.'))
            {
                var dot = name.LastIndexOf('.');
                var owner = ResolveType(ns, name[..dot]);
                var abp = FindBP(owner, name[(dot + 1)..]) ?? throw new XamlParseException($"No attached property {name}");
                Apply(obj, abp, null, Value(raw, abp.ReturnType, e, obj));
                return;
            }
            var ev = t.GetEvent(name);
            if (ev != null) { Wire(obj, ev, raw); return; }
            var bp = FindBP(t, name);
            var pi = FindProp(t, name);
            if (bp == null && pi == null) throw new XamlParseException($"No property, BindableProperty, or event found for \"{name}\" on {t.Name}");
            Apply(obj, bp, pi, Value(raw, bp?.ReturnType ?? pi.PropertyType, e, obj));
        }

        void Wire(object obj, EventInfo ev, string method)
        {
            MethodInfo m = null;
            for (var x = root.GetType(); x != null && m == null; x = x.BaseType)
                m = x.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly).FirstOrDefault(mi => mi.Name == method);
            if (m == null) throw new XamlParseException($"No method {method} on {root.GetType().Name} for event {ev.Name}");
            ev.AddEventHandler(obj, Delegate.CreateDelegate(ev.EventHandlerType, root, m));
        }

        sealed class Pending { public string Name; }

        void Apply(object obj, BindableProperty bp, PropertyInfo pi, object v)
        {
            var p = v as Pending ?? (v as Binding)?.Source as Pending;
            if (p != null)
            {
                deferred.Add(() =>
                {
                    var found = names.GetValueOrDefault(p.Name) ?? throw new XamlParseException($"x:Reference {p.Name} not found");
                    if (v is Binding b) { b.Source = found; Apply(obj, bp, pi, b); } else Apply(obj, bp, pi, found);
                });
                return;
            }
            if (v is BindingBase b2 && bp != null && !typeof(BindingBase).IsAssignableFrom(bp.ReturnType)) ((BindableObject)obj).SetBinding(bp, b2);
            else SetValue(obj, bp, pi, v);
        }

        static void SetValue(object obj, BindableProperty bp, PropertyInfo pi, object v)
        {
            if (bp != null && obj is BindableObject b) b.SetValue(bp, v);
            else if (pi?.CanWrite == true) pi.SetValue(obj, Conv.To(v, pi.PropertyType));
            else throw new XamlParseException($"Cannot set {pi?.Name ?? bp?.PropertyName}");
        }

        object Value(string raw, Type type, XElement e, object target)
        {
            if (raw.StartsWith("{}")) return raw[2..];
            if (raw.StartsWith("{")) return Markup(raw, e);
            if (type == typeof(Type)) return ResolveTypeName(raw, e);
            if (type == typeof(BindableProperty))
            {
                var owner = parents.AsEnumerable().Reverse().Select(o => (o as Style)?.TargetType ?? (o as TriggerBase)?.TargetType).FirstOrDefault(x => x != null)
                            ?? throw new XamlParseException($"No TargetType for property {raw}");
                return FindBP(owner, raw.Contains('.') ? raw[(raw.LastIndexOf('.') + 1)..] : raw) ?? throw new XamlParseException($"No property {raw} on {owner.Name}");
            }
            return type == typeof(object) ? raw : Conv.To(raw, type);
        }

        // ---- markup extensions ----

        static List<(string Key, string Value)> Args(string s)
        {
            var list = new List<(string, string)>();
            int depth = 0; bool quoted = false; var cur = new StringBuilder();
            void Flush()
            {
                var part = cur.ToString().Trim(); cur.Clear();
                if (part.Length == 0) return;
                int eq = -1, d = 0;
                for (int i = 0; i < part.Length && eq < 0; i++) { if (part[i] == '{') d++; else if (part[i] == '}') d--; else if (part[i] == '=' && d == 0) eq = i; }
                list.Add(eq < 0 ? (null, part) : (part[..eq].Trim(), part[(eq + 1)..].Trim()));
            }
            foreach (var ch in s)
            {
                if (ch == '\'' && depth == 0) quoted = !quoted;
                else if (!quoted && ch == '{') depth++;
                else if (!quoted && ch == '}') depth--;
                if (ch == ',' && depth == 0 && !quoted) Flush(); else cur.Append(ch);
            }
            Flush();
            return list;
        }

        object Arg(string v, XElement e) => v.StartsWith("{") ? Markup(v, e) : v.Length > 1 && v[0] == '\'' && v[^1] == '\'' ? v[1..^1] : v;

        object Markup(string text, XElement e)
        {
            var inner = text.Trim()[1..^1].Trim();
            int sp = inner.IndexOfAny(new[] { ' ', ',' });
            var name = sp < 0 ? inner : inner[..sp];
            var args = Args(sp < 0 ? "" : inner[sp..]);
            int colon = name.IndexOf(':');
            if (colon > 0 && e.GetNamespaceOfPrefix(name[..colon])?.NamespaceName == X) name = "x:" + name[(colon + 1)..];
            string Positional() => args.FirstOrDefault(a => a.Key == null).Value;
            object Named(string k) => args.Where(a => a.Key == k).Select(a => Arg(a.Value, e)).FirstOrDefault();
            bool Has(string k) => args.Any(a => a.Key == k);
            switch (name)
            {
                case "Binding":
                    // Only Path, Mode, Converter, ConverterParameter, StringFormat, FallbackValue,
                    // TargetNullValue and Source are read. Other named arguments that MAUI
                    // applies, such as UpdateSourceEventName, are silently dropped.
                    var b = new Binding((string)(Named("Path") ?? Positional()) ?? ".");
                    if (Has("Mode")) b.Mode = Enum.Parse<BindingMode>((string)Named("Mode"));
                    b.Converter = (IValueConverter)Named("Converter");
                    b.ConverterParameter = Named("ConverterParameter");
                    b.StringFormat = (string)Named("StringFormat");
                    b.FallbackValue = Named("FallbackValue");
                    b.TargetNullValue = Named("TargetNullValue");
                    b.Source = Named("Source");
                    return b;
                case "StaticResource": return FindStatic((string)(Named("Key") ?? Positional()));
                case "DynamicResource": return new DynamicResourceBinding { Key = (string)(Named("Key") ?? Positional()) };
                case "x:Null": return null;
                case "x:Type": return ResolveTypeName((string)(Named("TypeName") ?? Positional()), e);
                case "x:Reference":
                    var n = (string)(Named("Name") ?? Positional());
                    return names.TryGetValue(n, out var found) ? found : new Pending { Name = n };
                case "x:Static":
                    var member = (string)(Named("Member") ?? Positional());
                    var dot = member.LastIndexOf('.');
                    var st = ResolveTypeName(member[..dot], e);
                    var mn = member[(dot + 1)..];
                    return st.GetField(mn, BindingFlags.Public | BindingFlags.Static)?.GetValue(null) ?? st.GetProperty(mn, BindingFlags.Public | BindingFlags.Static)?.GetValue(null)
                           ?? throw new XamlParseException($"x:Static {member} not found");
                case "AppThemeBinding": return new AppThemeBinding { Light = Named("Light"), Dark = Named("Dark"), Default = Named("Default") };
                case "OnIdiom":
                    return Has(DeviceInfo.Idiom.ToString()) ? Named(DeviceInfo.Idiom.ToString()) : Named("Default");
                // Here OnPlatform always takes the Android value, falling back to Default,
                // whatever the host. MAUI picks the value for the current platform, so iOS, WinUI
                // or MacCatalyst arguments are never used by this reader.
                case "OnPlatform": return Has("Android") ? Named("Android") : Named("Default");
                case "DataTemplate": return new DataTemplate(ResolveTypeName((string)(Named("TypeName") ?? Positional()), e));
                // Any other markup extension, such as RelativeSource, TemplateBinding or x:Array,
                // throws here even though MAUI supports it. Custom IMarkupExtension classes named
                // in braces are not instantiated either.
                default: throw new XamlParseException($"Markup extension {name} is not supported");
            }
        }

        object FindStatic(string key)
        {
            for (int i = parents.Count - 1; i >= 0; i--)
            {
                var rd = parents[i] as ResourceDictionary ?? (parents[i] as Element)?.OwnResources;
                if (rd != null && rd.TryGetValue(key, out var v)) return v;
            }
            if (Application.Current?.Resources.TryGetValue(key, out var av) == true) return av;
            throw new XamlParseException($"StaticResource not found for key {key}");
        }

        /// <summary>ResourceDictionary Source="path": the embedded .xaml whose name ends with that path.</summary>
        void LoadSource(ResourceDictionary rd, string path)
        {
            // The first embedded resource whose name ends with the normalised path wins, wherever
            // it sits in the project, whereas MAUI resolves Source relative to the XAML file that
            // declares it.
            var norm = "." + path.TrimStart('/').Replace('/', '.').Replace('\\', '.');
            var res = asm.GetManifestResourceNames().FirstOrDefault(n => ("." + n.Replace('/', '.').Replace('\\', '.')).EndsWith(norm, StringComparison.OrdinalIgnoreCase))
                      ?? throw new XamlParseException($"ResourceDictionary Source {path}: no embedded resource");
            var doc = Read(asm, res);
            rd.Source = new Uri(path, UriKind.Relative);
            var cls = (string)doc.Root.Attribute(XName.Get("Class", X));
            var type = cls == null ? null : Assemblies().Select(a => a.GetType(cls)).FirstOrDefault(x => x != null);
            if (type != null) { rd.MergedDictionaries.Add((ResourceDictionary)Activator.CreateInstance(type, true)); return; }
            var r = new XamlReader(asm, rd) { parents = new List<object>(parents) };
            r.Populate(rd, doc.Root);
            r.Finish(rd);
        }
    }
}

namespace Microsoft.Maui.Controls.Xaml.Internals
{
    public class XamlServiceProvider : IServiceProvider
    {
        readonly Dictionary<Type, object> services = new();
        public void Add(Type type, object service) => services[type] = service;
        public object GetService(Type serviceType) => services.GetValueOrDefault(serviceType);
    }

    public class ValueTargetProvider : IProvideValueTarget
    {
        public ValueTargetProvider(object targetObject, object targetProperty) { TargetObject = targetObject; TargetProperty = targetProperty; }
        public object TargetObject { get; }
        public object TargetProperty { get; }
    }
}

namespace Microsoft.Maui.Controls.PlatformConfiguration.AndroidSpecific
{
    public enum WindowSoftInputModeAdjust { Pan, Resize, Unspecified }
    public static class Application
    {
        public static readonly BindableProperty WindowSoftInputModeAdjustProperty = BindableProperty.CreateAttached("WindowSoftInputModeAdjust", typeof(WindowSoftInputModeAdjust), typeof(Application), WindowSoftInputModeAdjust.Pan);
    }
}
