// Stands in for MAUI's XAML source generation: for each .xaml AdditionalFile whose root has x:Class it writes the
// partial class with the root's base type, a field per x:Name and InitializeComponent, which loads the embedded
// .xaml through the stand-in's runtime loader (Extensions.LoadFromXaml) and fills the fields (FindByName).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.Text;

namespace XamlGen
{
    [Generator(LanguageNames.CSharp)]
    public sealed class XamlGenerator : IIncrementalGenerator
    {
        const string XamlNs = "http://schemas.microsoft.com/winfx/2009/xaml";
        static readonly string[] MauiXmlns = { "http://schemas.microsoft.com/dotnet/2021/maui", "http://xamarin.com/schemas/2014/forms" };
        static readonly string[] MauiNamespaces = { "Microsoft.Maui.Controls", "Microsoft.Maui.Controls.Shapes", "Microsoft.Maui.Controls.Compatibility", "Microsoft.Maui" };
        static readonly string[] Toolkits = { "CommunityToolkit", "UraniumUI", "InputKit", "Mopups", "BarcodeScanning" };
        static readonly DiagnosticDescriptor BadXaml = Rule("XG0001", "not well-formed XML: {0}");
        static readonly DiagnosticDescriptor Unresolved = Rule("XG0002", "no type '{0}' for xmlns '{1}'; {2}");
        static readonly DiagnosticDescriptor Duplicate = Rule("XG0003", "x:Class '{0}' was already generated from another .xaml; this one is skipped");
        static readonly DiagnosticDescriptor OtherBase = Rule("XG0004", "the code-behind of '{0}' derives from '{1}', the XAML root is '{2}'; the generated part names no base");

        static DiagnosticDescriptor Rule(string id, string message) => new DiagnosticDescriptor(id, "XAML generation", message, "XamlGen", DiagnosticSeverity.Warning, true);

        public void Initialize(IncrementalGeneratorInitializationContext context)
        {
            var files = context.AdditionalTextsProvider.Where(t => t.Path.EndsWith(".xaml", StringComparison.OrdinalIgnoreCase))
                .Select((t, ct) => (t.Path, Text: t.GetText(ct)?.ToString() ?? "")).Collect();
            context.RegisterSourceOutput(files.Combine(context.CompilationProvider), (spc, pair) =>
            {
                var done = new HashSet<string>();
                foreach (var (path, text) in pair.Left)
                    Generate(spc, pair.Right, path, text, done);
            });
        }

        static void Generate(SourceProductionContext spc, Compilation compilation, string path, string text, HashSet<string> done)
        {
            XElement root;
            try { root = XDocument.Parse(text, LoadOptions.SetLineInfo).Root; }
            catch (XmlException e) { spc.ReportDiagnostic(Diagnostic.Create(BadXaml, At(path, null), e.Message)); return; }
            var cls = (string)root.Attribute(XName.Get("Class", XamlNs));
            if (cls == null) return;
            if (!done.Add(cls)) { spc.ReportDiagnostic(Diagnostic.Create(Duplicate, At(path, root), cls)); return; }
            int dot = cls.LastIndexOf('.');
            string ns = cls.Substring(0, Math.Max(dot, 0)), name = cls.Substring(dot + 1);

            var rootType = Resolve(compilation, root);
            if (rootType == null) spc.ReportDiagnostic(Diagnostic.Create(Unresolved, At(path, root), root.Name.LocalName, root.Name.NamespaceName, "the generated part names no base"));
            var declared = compilation.GetTypeByMetadataName(cls)?.BaseType;
            if (rootType != null && declared != null && declared.SpecialType != SpecialType.System_Object && !SymbolEqualityComparer.Default.Equals(declared, rootType))
            {
                spc.ReportDiagnostic(Diagnostic.Create(OtherBase, At(path, root), cls, declared.ToDisplayString(), rootType.ToDisplayString()));
                rootType = null;
            }

            var fields = new StringBuilder();
            var finds = new StringBuilder();
            foreach (var e in root.DescendantsAndSelf())
            {
                var field = (string)e.Attribute(XName.Get("Name", XamlNs));
                if (field == null || e.Ancestors().Any(a => a.Name.LocalName is "DataTemplate" or "ControlTemplate" or "ResourceDictionary" || a.Name.LocalName.EndsWith(".Resources")))
                    continue;
                var type = Resolve(compilation, e);
                if (type == null) { spc.ReportDiagnostic(Diagnostic.Create(Unresolved, At(path, e), e.Name.LocalName, e.Name.NamespaceName, "x:Name '" + field + "' gets no field")); continue; }
                var typeName = type.ToDisplayString(SymbolDisplayFormat.FullyQualifiedFormat);
                fields.Append($"        {Modifier((string)e.Attribute(XName.Get("FieldModifier", XamlNs)))} {typeName} {field};\n");
                finds.Append($"            {field} = global::Microsoft.Maui.Controls.NameScopeExtensions.FindByName<{typeName}>(this, \"{field}\");\n");
            }

            var baseClause = rootType == null ? "" : " : " + rootType.ToDisplayString(SymbolDisplayFormat.FullyQualifiedFormat);
            var body = $"    partial class {name}{baseClause}\n    {{\n{fields}        private void InitializeComponent()\n        {{\n"
                + $"            global::Microsoft.Maui.Controls.Xaml.Extensions.LoadFromXaml(this, typeof({name}));\n{finds}        }}\n    }}\n";
            spc.AddSource(cls + ".xaml.g.cs", $"// <auto-generated/> from {System.IO.Path.GetFileName(path)}\n" + (ns.Length == 0 ? body : $"namespace {ns}\n{{\n{body}}}\n"));
        }

        static string Modifier(string fieldModifier) => fieldModifier?.ToLowerInvariant() switch
        {
            "public" => "public", "notpublic" or "internal" => "internal", "protected" => "protected", _ => "private"
        };

        static INamedTypeSymbol Resolve(Compilation compilation, XElement element)
        {
            string xmlns = element.Name.NamespaceName, name = element.Name.LocalName;
            if (xmlns.StartsWith("clr-namespace:") || xmlns.StartsWith("using:"))
                return compilation.GetTypeByMetadataName(xmlns.Substring(xmlns.IndexOf(':') + 1).Split(';')[0].Trim() + "." + name);
            if (MauiXmlns.Contains(xmlns))
                return MauiNamespaces.Select(n => compilation.GetTypeByMetadataName(n + "." + name)).FirstOrDefault(t => t != null);
            var kit = Toolkits.FirstOrDefault(k => xmlns.IndexOf(k, StringComparison.OrdinalIgnoreCase) >= 0);
            return kit == null ? null : Find(compilation.GlobalNamespace, kit, name);
        }

        // A type of that simple name in a namespace whose name starts with the toolkit's name.
        static INamedTypeSymbol Find(INamespaceSymbol ns, string kit, string name)
        {
            var full = ns.IsGlobalNamespace ? "" : ns.ToDisplayString();
            return (full.StartsWith(kit) ? ns.GetTypeMembers(name).FirstOrDefault() : null)
                ?? ns.GetNamespaceMembers().Where(m => m.ToDisplayString().StartsWith(kit) || kit.StartsWith(m.ToDisplayString()))
                    .Select(m => Find(m, kit, name)).FirstOrDefault(t => t != null);
        }

        static Location At(string path, XElement element)
        {
            var line = (IXmlLineInfo)element;
            var position = line != null && line.HasLineInfo() ? new LinePosition(line.LineNumber - 1, line.LinePosition - 1) : default;
            return Location.Create(path, default, new LinePositionSpan(position, position));
        }
    }
}
