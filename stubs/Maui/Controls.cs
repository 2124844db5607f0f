// Stands in for Microsoft.Maui.Controls' layouts and views (Layout, StackLayout, Grid, FlexLayout, ContentView,
// ScrollView, Border, Label, Button, Entry, Image and image sources, CheckBox, Switch, ActivityIndicator,
// BoxView, IndicatorView, brushes, shapes): their bindable properties and events, no drawing.
using System.Windows.Input;
using Microsoft.Maui.Graphics;

namespace Microsoft.Maui.Controls
{
    /// <summary>
    /// Stands in for MAUI's layout and view classes as objects that only hold values: some
    /// properties are bindable and raise change notifications, others are plain fields, and Button
    /// turns a click into its Clicked event and then its command.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ContentPropertyAttribute : Attribute
    {
        public ContentPropertyAttribute(string name) => Name = name;
        public string Name { get; }
    }

    [ContentProperty(nameof(Children))]
    public class Layout : View
    {
        public IList<IView> Children { get; }
        public Layout() => Children = new ElementCollection<IView>(this);
        protected internal override IEnumerable<Element> Kids => base.Kids.Concat(Children.OfType<Element>());
        /// <summary>
        /// Padding and IsClippedToBounds here, like the other plain auto-properties in these
        /// controls (Spacing, RowSpacing, Aspect, StrokeThickness on shapes and more), are not
        /// bindable in this stub. Setting them raises no PropertyChanged, and SetBinding cannot
        /// target them. In MAUI these are backed by BindableProperty fields.
        /// </summary>
        public Thickness Padding { get; set; }
        public bool IsClippedToBounds { get; set; }
    }

    public class StackBase : Layout { public double Spacing { get; set; } }
    public class StackLayout : StackBase { public StackOrientation Orientation { get; set; } }
    public class VerticalStackLayout : StackBase { }
    public class HorizontalStackLayout : StackBase { }
    public class AbsoluteLayout : Layout { }

    public class FlexLayout : Layout
    {
        public Layouts.FlexWrap Wrap { get; set; }
        public Layouts.FlexAlignItems AlignItems { get; set; }
        public Layouts.FlexJustify JustifyContent { get; set; }
        public Layouts.FlexDirection Direction { get; set; }
    }

    public class RowDefinition : BindableObject { public GridLength Height { get; set; } = GridLength.Star; }
    public class ColumnDefinition : BindableObject
    {
        public ColumnDefinition() { }
        public ColumnDefinition(GridLength width) => Width = width;
        public static readonly BindableProperty WidthProperty = P<ColumnDefinition>(nameof(Width), typeof(GridLength), GridLength.Star);
        public GridLength Width { get => (GridLength)GetValue(WidthProperty); set => SetValue(WidthProperty, value); }
    }
    public class RowDefinitionCollection : List<RowDefinition>
    {
        public static RowDefinitionCollection Parse(string s) { var c = new RowDefinitionCollection(); c.AddRange(s.Split(',').Select(x => new RowDefinition { Height = GridLength.Parse(x) })); return c; }
    }
    public class ColumnDefinitionCollection : List<ColumnDefinition>
    {
        public static ColumnDefinitionCollection Parse(string s) { var c = new ColumnDefinitionCollection(); c.AddRange(s.Split(',').Select(x => new ColumnDefinition(GridLength.Parse(x)))); return c; }
    }

    public class Grid : Layout
    {
        public Grid() => ColumnDefinitions = new();
        public RowDefinitionCollection RowDefinitions { get; set; } = new();
        public static readonly BindableProperty ColumnDefinitionsProperty = P<Grid>(nameof(ColumnDefinitions), typeof(ColumnDefinitionCollection));
        public ColumnDefinitionCollection ColumnDefinitions { get => (ColumnDefinitionCollection)GetValue(ColumnDefinitionsProperty); set => SetValue(ColumnDefinitionsProperty, value); }
        public double RowSpacing { get; set; }
        public double ColumnSpacing { get; set; }
        public static readonly BindableProperty RowProperty = BindableProperty.CreateAttached("Row", typeof(int), typeof(Grid), 0);
        public static readonly BindableProperty ColumnProperty = BindableProperty.CreateAttached("Column", typeof(int), typeof(Grid), 0);
        public static readonly BindableProperty RowSpanProperty = BindableProperty.CreateAttached("RowSpan", typeof(int), typeof(Grid), 1);
        public static readonly BindableProperty ColumnSpanProperty = BindableProperty.CreateAttached("ColumnSpan", typeof(int), typeof(Grid), 1);
        public static void SetRow(BindableObject b, int value) => b.SetValue(RowProperty, value);
        public static void SetColumn(BindableObject b, int value) => b.SetValue(ColumnProperty, value);
    }

    [ContentProperty(nameof(Content))]
    public class ContentView : View
    {
        public static readonly BindableProperty ContentProperty = BindableProperty.Child(nameof(Content), typeof(View), typeof(ContentView));
        public View Content { get => (View)GetValue(ContentProperty); set => SetValue(ContentProperty, value); }
        public Thickness Padding { get; set; }
    }

    [ContentProperty(nameof(Content))]
    public class ScrollView : View
    {
        public static readonly BindableProperty ContentProperty = BindableProperty.Child(nameof(Content), typeof(View), typeof(ScrollView));
        public View Content { get => (View)GetValue(ContentProperty); set => SetValue(ContentProperty, value); }
        public ScrollOrientation Orientation { get; set; }
        public ScrollBarVisibility VerticalScrollBarVisibility { get; set; }
    }

    [ContentProperty(nameof(Content))]
    public class Border : View
    {
        public static readonly BindableProperty ContentProperty = BindableProperty.Child(nameof(Content), typeof(View), typeof(Border));
        public View Content { get => (View)GetValue(ContentProperty); set => SetValue(ContentProperty, value); }
        public static readonly BindableProperty PaddingProperty = P<Border>(nameof(Padding), typeof(Thickness));
        public Thickness Padding { get => (Thickness)GetValue(PaddingProperty); set => SetValue(PaddingProperty, value); }
        public static readonly BindableProperty StrokeProperty = P<Border>(nameof(Stroke), typeof(Brush));
        public Brush Stroke { get => (Brush)GetValue(StrokeProperty); set => SetValue(StrokeProperty, value); }
        public static readonly BindableProperty StrokeThicknessProperty = P<Border>(nameof(StrokeThickness), typeof(double), 1d);
        public double StrokeThickness { get => (double)GetValue(StrokeThicknessProperty); set => SetValue(StrokeThicknessProperty, value); }
        public Shapes.IShape StrokeShape { get; set; }
    }

    [ContentProperty(nameof(Text))]
    public class Label : View
    {
        public static readonly BindableProperty TextProperty = P<Label>(nameof(Text), typeof(string));
        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public static readonly BindableProperty TextColorProperty = P<Label>(nameof(TextColor), typeof(Color));
        public Color TextColor { get => (Color)GetValue(TextColorProperty); set => SetValue(TextColorProperty, value); }
        public static readonly BindableProperty FontSizeProperty = P<Label>(nameof(FontSize), typeof(double), 14d);
        public double FontSize { get => (double)GetValue(FontSizeProperty); set => SetValue(FontSizeProperty, value); }
        public static readonly BindableProperty FontAttributesProperty = P<Label>(nameof(FontAttributes), typeof(FontAttributes));
        public FontAttributes FontAttributes { get => (FontAttributes)GetValue(FontAttributesProperty); set => SetValue(FontAttributesProperty, value); }
        public static readonly BindableProperty HorizontalTextAlignmentProperty = P<Label>(nameof(HorizontalTextAlignment), typeof(TextAlignment));
        public TextAlignment HorizontalTextAlignment { get => (TextAlignment)GetValue(HorizontalTextAlignmentProperty); set => SetValue(HorizontalTextAlignmentProperty, value); }
        public TextAlignment VerticalTextAlignment { get; set; }
        public string FontFamily { get; set; }
        public LineBreakMode LineBreakMode { get; set; }
        public int MaxLines { get; set; } = -1;
        public Thickness Padding { get; set; }
        public TextDecorations TextDecorations { get; set; }
    }

    [Flags] public enum TextDecorations { None = 0, Underline = 1, Strikethrough = 2 }

    public class Command : ICommand
    {
        readonly Action<object> execute;
        readonly Func<object, bool> canExecute;
        public Command(Action execute) : this(_ => execute()) { }
        /// <summary>
        /// A null execute action is stored without any check; MAUI's Command throws
        /// ArgumentNullException for it.
        /// </summary>
        public Command(Action<object> execute, Func<object, bool> canExecute = null) { this.execute = execute; this.canExecute = canExecute; }
        public event EventHandler CanExecuteChanged;
        public bool CanExecute(object parameter) => canExecute?.Invoke(parameter) ?? true;
        public void Execute(object parameter) => execute(parameter);
        public void ChangeCanExecute() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);
    }
    public sealed class Command<T> : Command { public Command(Action<T> execute) : base(o => execute((T)o)) { } }

    public class Button : View
    {
        public static readonly BindableProperty TextProperty = P<Button>(nameof(Text), typeof(string));
        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public static readonly BindableProperty CommandProperty = P<Button>(nameof(Command), typeof(ICommand));
        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
        public static readonly BindableProperty CommandParameterProperty = P<Button>(nameof(CommandParameter), typeof(object));
        public object CommandParameter { get => GetValue(CommandParameterProperty); set => SetValue(CommandParameterProperty, value); }
        public Color TextColor { get; set; }
        public double FontSize { get; set; } = 14;
        public Thickness Padding { get; set; }
        public event EventHandler Clicked;
        internal void SendClicked()
        {
            Clicked?.Invoke(this, EventArgs.Empty);
            if (Command?.CanExecute(CommandParameter) == true) Command.Execute(CommandParameter);
        }
    }

    public class Entry : View
    {
        public static readonly BindableProperty TextProperty = P<Entry>(nameof(Text), typeof(string), null, BindingMode.TwoWay);
        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
    }

    public class Image : View
    {
        public static readonly BindableProperty SourceProperty = BindableProperty.Child(nameof(Source), typeof(ImageSource), typeof(Image));
        public ImageSource Source { get => (ImageSource)GetValue(SourceProperty); set => SetValue(SourceProperty, value); }
        public Aspect Aspect { get; set; }
    }

    public abstract class ImageSource : Element
    {
        public static ImageSource FromFile(string file) => new FileImageSource { File = file };
        public static ImageSource FromStream(Func<Stream> stream) => new StreamImageSource { Stream = stream };
        /// <summary>
        /// Every string becomes a FileImageSource in this stub; MAUI turns an absolute, non-file
        /// URI into a UriImageSource instead.
        /// </summary>
        public static implicit operator ImageSource(string source) => FromFile(source);
    }
    public sealed class FileImageSource : ImageSource { public string File { get; set; } }
    public sealed class StreamImageSource : ImageSource { public Func<Stream> Stream { get; set; } }
    public class FontImageSource : ImageSource
    {
        public static readonly BindableProperty GlyphProperty = P<FontImageSource>(nameof(Glyph), typeof(string));
        public string Glyph { get => (string)GetValue(GlyphProperty); set => SetValue(GlyphProperty, value); }
        public static readonly BindableProperty ColorProperty = P<FontImageSource>(nameof(Color), typeof(Color));
        public Color Color { get => (Color)GetValue(ColorProperty); set => SetValue(ColorProperty, value); }
        public static readonly BindableProperty FontFamilyProperty = P<FontImageSource>(nameof(FontFamily), typeof(string));
        public string FontFamily { get => (string)GetValue(FontFamilyProperty); set => SetValue(FontFamilyProperty, value); }
    }

    public class BoxView : View
    {
        public static readonly BindableProperty ColorProperty = P<BoxView>(nameof(Color), typeof(Color));
        public Color Color { get => (Color)GetValue(ColorProperty); set => SetValue(ColorProperty, value); }
        public CornerRadius CornerRadius { get; set; }
    }

    public class CheckBox : View
    {
        public static readonly BindableProperty IsCheckedProperty = P<CheckBox>(nameof(IsChecked), typeof(bool), false, BindingMode.TwoWay);
        public bool IsChecked { get => (bool)GetValue(IsCheckedProperty); set => SetValue(IsCheckedProperty, value); }
        public static readonly BindableProperty ColorProperty = P<CheckBox>(nameof(Color), typeof(Color));
        public Color Color { get => (Color)GetValue(ColorProperty); set => SetValue(ColorProperty, value); }
    }

    public class Switch : View
    {
        public static readonly BindableProperty IsToggledProperty = P<Switch>(nameof(IsToggled), typeof(bool), false, BindingMode.TwoWay);
        public bool IsToggled { get => (bool)GetValue(IsToggledProperty); set => SetValue(IsToggledProperty, value); }
    }

    public class ActivityIndicator : View
    {
        public static readonly BindableProperty IsRunningProperty = P<ActivityIndicator>(nameof(IsRunning), typeof(bool));
        public bool IsRunning { get => (bool)GetValue(IsRunningProperty); set => SetValue(IsRunningProperty, value); }
        public Color Color { get; set; }
    }

    public class IndicatorView : View
    {
        public int Position { get; set; }
        public int Count { get; set; }
    }

    public abstract class Brush : Element
    {
        public static implicit operator Brush(Color color) => new SolidColorBrush(color);
    }
    public class SolidColorBrush : Brush
    {
        public SolidColorBrush(Color color) => Color = color;
        public Color Color { get; }
    }
}

namespace Microsoft.Maui.Layouts
{
    public enum FlexWrap { NoWrap, Wrap, Reverse }
    public enum FlexAlignItems { Stretch, Center, Start, End }
    public enum FlexJustify { Start = 1, Center, End, SpaceBetween, SpaceAround, SpaceEvenly }
    public enum FlexDirection { Column, ColumnReverse, Row, RowReverse }
}

namespace Microsoft.Maui.Controls.Shapes
{
    public interface IShape { }
    public class Shape : View, IShape
    {
        public Brush Fill { get; set; }
        public static readonly BindableProperty StrokeProperty = P<Shape>(nameof(Stroke), typeof(Brush));
        public Brush Stroke { get => (Brush)GetValue(StrokeProperty); set => SetValue(StrokeProperty, value); }
        public double StrokeThickness { get; set; } = 1;
    }
    public class Rectangle : Shape { }
    public class RoundRectangle : Shape { public CornerRadius CornerRadius { get; set; } }
    public class Line : Shape { }
}
