// Stands in for Microsoft.Maui.Controls' layouts and views (Layout, StackLayout, Grid, FlexLayout, ContentView,
// ScrollView, Border, Label, Button, Entry, Editor, Image and image sources, CheckBox, Switch, ActivityIndicator,
// BoxView, IndicatorView, brushes, shapes): their bindable properties and events, no drawing.
using System.Windows.Input;
using Microsoft.Maui.Graphics;

namespace Microsoft.Maui.Controls
{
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
        public static readonly BindableProperty PaddingProperty = P<Layout>(nameof(Padding), typeof(Thickness));
        public Thickness Padding { get => (Thickness)GetValue(PaddingProperty); set => SetValue(PaddingProperty, value); }
        public static readonly BindableProperty IsClippedToBoundsProperty = P<Layout>(nameof(IsClippedToBounds), typeof(bool));
        public bool IsClippedToBounds { get => (bool)GetValue(IsClippedToBoundsProperty); set => SetValue(IsClippedToBoundsProperty, value); }
    }

    public class StackBase : Layout
    {
        public static readonly BindableProperty SpacingProperty = P<StackBase>(nameof(Spacing), typeof(double));
        public double Spacing { get => (double)GetValue(SpacingProperty); set => SetValue(SpacingProperty, value); }
    }

    public class StackLayout : StackBase
    {
        public static readonly BindableProperty OrientationProperty = P<StackLayout>(nameof(Orientation), typeof(StackOrientation));
        public StackOrientation Orientation { get => (StackOrientation)GetValue(OrientationProperty); set => SetValue(OrientationProperty, value); }
    }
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

    public class RowDefinition : BindableObject
    {
        public RowDefinition() { }
        public RowDefinition(GridLength height) => Height = height;
        public GridLength Height { get; set; } = GridLength.Star;
    }
    public class ColumnDefinition : BindableObject
    {
        public ColumnDefinition() { }
        public ColumnDefinition(GridLength width) => Width = width;
        public GridLength Width { get; set; } = GridLength.Star;
    }
    public class RowDefinitionCollection : List<RowDefinition>
    {
        public static RowDefinitionCollection Parse(string s) { var c = new RowDefinitionCollection(); c.AddRange(s.Split(',').Select(x => new RowDefinition(GridLength.Parse(x)))); return c; }
    }
    public class ColumnDefinitionCollection : List<ColumnDefinition>
    {
        public static ColumnDefinitionCollection Parse(string s) { var c = new ColumnDefinitionCollection(); c.AddRange(s.Split(',').Select(x => new ColumnDefinition(GridLength.Parse(x)))); return c; }
    }

    public class Grid : Layout
    {
        public RowDefinitionCollection RowDefinitions { get; set; } = new();
        public ColumnDefinitionCollection ColumnDefinitions { get; set; } = new();
        public static readonly BindableProperty RowSpacingProperty = P<Grid>(nameof(RowSpacing), typeof(double));
        public double RowSpacing { get => (double)GetValue(RowSpacingProperty); set => SetValue(RowSpacingProperty, value); }
        public static readonly BindableProperty ColumnSpacingProperty = P<Grid>(nameof(ColumnSpacing), typeof(double));
        public double ColumnSpacing { get => (double)GetValue(ColumnSpacingProperty); set => SetValue(ColumnSpacingProperty, value); }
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
        public static readonly BindableProperty PaddingProperty = P<ContentView>(nameof(Padding), typeof(Thickness));
        public Thickness Padding { get => (Thickness)GetValue(PaddingProperty); set => SetValue(PaddingProperty, value); }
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
        public static readonly BindableProperty StrokeShapeProperty = P<Border>(nameof(StrokeShape), typeof(Shapes.IShape));
        public Shapes.IShape StrokeShape { get => (Shapes.IShape)GetValue(StrokeShapeProperty); set => SetValue(StrokeShapeProperty, value); }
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
        public static readonly BindableProperty FontFamilyProperty = P<Label>(nameof(FontFamily), typeof(string));
        public string FontFamily { get => (string)GetValue(FontFamilyProperty); set => SetValue(FontFamilyProperty, value); }
        public static readonly BindableProperty HorizontalTextAlignmentProperty = P<Label>(nameof(HorizontalTextAlignment), typeof(TextAlignment));
        public TextAlignment HorizontalTextAlignment { get => (TextAlignment)GetValue(HorizontalTextAlignmentProperty); set => SetValue(HorizontalTextAlignmentProperty, value); }
        public static readonly BindableProperty VerticalTextAlignmentProperty = P<Label>(nameof(VerticalTextAlignment), typeof(TextAlignment));
        public TextAlignment VerticalTextAlignment { get => (TextAlignment)GetValue(VerticalTextAlignmentProperty); set => SetValue(VerticalTextAlignmentProperty, value); }
        public static readonly BindableProperty LineBreakModeProperty = P<Label>(nameof(LineBreakMode), typeof(LineBreakMode));
        public LineBreakMode LineBreakMode { get => (LineBreakMode)GetValue(LineBreakModeProperty); set => SetValue(LineBreakModeProperty, value); }
        public static readonly BindableProperty PaddingProperty = P<Label>(nameof(Padding), typeof(Thickness));
        public Thickness Padding { get => (Thickness)GetValue(PaddingProperty); set => SetValue(PaddingProperty, value); }
        public static readonly BindableProperty TextDecorationsProperty = P<Label>(nameof(TextDecorations), typeof(TextDecorations));
        public TextDecorations TextDecorations { get => (TextDecorations)GetValue(TextDecorationsProperty); set => SetValue(TextDecorationsProperty, value); }
        public static readonly BindableProperty MaxLinesProperty = P<Label>(nameof(MaxLines), typeof(int), -1);
        public int MaxLines { get => (int)GetValue(MaxLinesProperty); set => SetValue(MaxLinesProperty, value); }
    }

    [Flags] public enum TextDecorations { None = 0, Underline = 1, Strikethrough = 2 }

    public class Command : ICommand
    {
        readonly Action<object> execute;
        readonly Func<object, bool> canExecute;
        public Command(Action execute) : this(_ => execute()) { }
        public Command(Action<object> execute, Func<object, bool> canExecute = null) { this.execute = execute; this.canExecute = canExecute; }
        public Command(Action execute, Func<bool> canExecute) : this(_ => execute(), _ => canExecute()) { }
        public event EventHandler CanExecuteChanged;
        public bool CanExecute(object parameter) => canExecute?.Invoke(parameter) ?? true;
        public void Execute(object parameter) => execute(parameter);
        public void ChangeCanExecute() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);
    }
    public sealed class Command<T> : Command
    {
        public Command(Action<T> execute) : base(o => execute((T)o)) { }
        public Command(Action<T> execute, Func<T, bool> canExecute) : base(o => execute((T)o), o => canExecute((T)o)) { }
    }

    public class Button : View
    {
        public static readonly BindableProperty TextProperty = P<Button>(nameof(Text), typeof(string));
        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public static readonly BindableProperty TextColorProperty = P<Button>(nameof(TextColor), typeof(Color));
        public Color TextColor { get => (Color)GetValue(TextColorProperty); set => SetValue(TextColorProperty, value); }
        public static readonly BindableProperty FontSizeProperty = P<Button>(nameof(FontSize), typeof(double), 14d);
        public double FontSize { get => (double)GetValue(FontSizeProperty); set => SetValue(FontSizeProperty, value); }
        public static readonly BindableProperty PaddingProperty = P<Button>(nameof(Padding), typeof(Thickness));
        public Thickness Padding { get => (Thickness)GetValue(PaddingProperty); set => SetValue(PaddingProperty, value); }
        public static readonly BindableProperty CommandProperty = P<Button>(nameof(Command), typeof(ICommand));
        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
        public static readonly BindableProperty CommandParameterProperty = P<Button>(nameof(CommandParameter), typeof(object));
        public object CommandParameter { get => GetValue(CommandParameterProperty); set => SetValue(CommandParameterProperty, value); }
        public event EventHandler Clicked;
        public void SendClicked()
        {
            Clicked?.Invoke(this, EventArgs.Empty);
            if (Command?.CanExecute(CommandParameter) == true) Command.Execute(CommandParameter);
        }
    }

    public class InputView : View
    {
        public static readonly BindableProperty TextProperty = P<InputView>(nameof(Text), typeof(string), null, BindingMode.TwoWay);
        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public static readonly BindableProperty PlaceholderProperty = P<InputView>(nameof(Placeholder), typeof(string));
        public string Placeholder { get => (string)GetValue(PlaceholderProperty); set => SetValue(PlaceholderProperty, value); }
        public static readonly BindableProperty KeyboardProperty = P<InputView>(nameof(Keyboard), typeof(Keyboard), Keyboard.Default);
        public Keyboard Keyboard { get => (Keyboard)GetValue(KeyboardProperty); set => SetValue(KeyboardProperty, value); }
        public static readonly BindableProperty TextColorProperty = P<InputView>(nameof(TextColor), typeof(Color));
        public Color TextColor { get => (Color)GetValue(TextColorProperty); set => SetValue(TextColorProperty, value); }
        public static readonly BindableProperty IsReadOnlyProperty = P<InputView>(nameof(IsReadOnly), typeof(bool));
        public bool IsReadOnly { get => (bool)GetValue(IsReadOnlyProperty); set => SetValue(IsReadOnlyProperty, value); }
    }
    public class Entry : InputView { }
    public class Editor : InputView { }

    public class Image : View
    {
        public static readonly BindableProperty SourceProperty = BindableProperty.Child(nameof(Source), typeof(ImageSource), typeof(Image));
        public ImageSource Source { get => (ImageSource)GetValue(SourceProperty); set => SetValue(SourceProperty, value); }
        public static readonly BindableProperty AspectProperty = P<Image>(nameof(Aspect), typeof(Aspect));
        public Aspect Aspect { get => (Aspect)GetValue(AspectProperty); set => SetValue(AspectProperty, value); }
    }

    public abstract class ImageSource : Element
    {
        public static ImageSource FromFile(string file) => new FileImageSource { File = file };
        public static ImageSource FromStream(Func<Stream> stream) => new StreamImageSource { Stream = _ => Task.FromResult(stream()) };
        public static ImageSource FromUri(Uri uri) => new UriImageSource { Uri = uri };
        public static implicit operator ImageSource(string source) => FromFile(source);
        public virtual bool IsEmpty => false;
    }
    public sealed class FileImageSource : ImageSource
    {
        public string File { get; set; }
        public override string ToString() => File;
    }
    public sealed class StreamImageSource : ImageSource { public Func<CancellationToken, Task<Stream>> Stream { get; set; } }
    public sealed class UriImageSource : ImageSource { public Uri Uri { get; set; } }
    public class FontImageSource : ImageSource
    {
        public static readonly BindableProperty GlyphProperty = P<FontImageSource>(nameof(Glyph), typeof(string));
        public string Glyph { get => (string)GetValue(GlyphProperty); set => SetValue(GlyphProperty, value); }
        public static readonly BindableProperty ColorProperty = P<FontImageSource>(nameof(Color), typeof(Color));
        public Color Color { get => (Color)GetValue(ColorProperty); set => SetValue(ColorProperty, value); }
        public static readonly BindableProperty FontFamilyProperty = P<FontImageSource>(nameof(FontFamily), typeof(string));
        public string FontFamily { get => (string)GetValue(FontFamilyProperty); set => SetValue(FontFamilyProperty, value); }
        public static readonly BindableProperty SizeProperty = P<FontImageSource>(nameof(Size), typeof(double), 30d);
        public double Size { get => (double)GetValue(SizeProperty); set => SetValue(SizeProperty, value); }
    }

    public class BoxView : View
    {
        public static readonly BindableProperty ColorProperty = P<BoxView>(nameof(Color), typeof(Color));
        public Color Color { get => (Color)GetValue(ColorProperty); set => SetValue(ColorProperty, value); }
        public static readonly BindableProperty CornerRadiusProperty = P<BoxView>(nameof(CornerRadius), typeof(CornerRadius));
        public CornerRadius CornerRadius { get => (CornerRadius)GetValue(CornerRadiusProperty); set => SetValue(CornerRadiusProperty, value); }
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
        public static readonly BindableProperty ColorProperty = P<ActivityIndicator>(nameof(Color), typeof(Color));
        public Color Color { get => (Color)GetValue(ColorProperty); set => SetValue(ColorProperty, value); }
    }

    public class IndicatorView : View
    {
        public Color IndicatorColor { get; set; }
        public Color SelectedIndicatorColor { get; set; }
        public int Position { get; set; }
        public int Count { get; set; }
    }

    public abstract class Brush : Element
    {
        public static implicit operator Brush(Color color) => new SolidColorBrush(color);
    }
    public class SolidColorBrush : Brush
    {
        public SolidColorBrush() { }
        public SolidColorBrush(Color color) => Color = color;
        public Color Color { get; set; }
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
        public static readonly BindableProperty FillProperty = P<Shape>(nameof(Fill), typeof(Brush));
        public Brush Fill { get => (Brush)GetValue(FillProperty); set => SetValue(FillProperty, value); }
        public static readonly BindableProperty StrokeProperty = P<Shape>(nameof(Stroke), typeof(Brush));
        public Brush Stroke { get => (Brush)GetValue(StrokeProperty); set => SetValue(StrokeProperty, value); }
        public static readonly BindableProperty StrokeThicknessProperty = P<Shape>(nameof(StrokeThickness), typeof(double), 1d);
        public double StrokeThickness { get => (double)GetValue(StrokeThicknessProperty); set => SetValue(StrokeThicknessProperty, value); }
    }
    public class Rectangle : Shape { }
    public class RoundRectangle : Shape
    {
        public static readonly BindableProperty CornerRadiusProperty = P<RoundRectangle>(nameof(CornerRadius), typeof(CornerRadius));
        public CornerRadius CornerRadius { get => (CornerRadius)GetValue(CornerRadiusProperty); set => SetValue(CornerRadiusProperty, value); }
    }
    public class Line : Shape
    {
        public double X1 { get; set; }
        public double Y1 { get; set; }
        public double X2 { get; set; }
        public double Y2 { get; set; }
    }
}
