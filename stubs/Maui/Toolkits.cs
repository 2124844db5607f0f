// Stands in for the toolkits the app uses on top of MAUI: Mopups (PopupPage, the popup stack, ScaleAnimation),
// CommunityToolkit.Maui (UseMauiCommunityToolkit), UraniumUI (material fields incl. date and drop-down, StyleResource), InputKit's
// validations and BarcodeScanning.Native.Maui (CameraView, its detection event, the camera permission).
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Hosting;

namespace Mopups.Enums
{
    public enum MoveAnimationOptions { Center, Left, Right, Top, Bottom }
}

namespace Mopups.Animations
{
    public interface IPopupAnimation { }
    public class ScaleAnimation : IPopupAnimation
    {
        public uint DurationIn { get; set; }
        public Easing EasingIn { get; set; }
        public Enums.MoveAnimationOptions PositionIn { get; set; }
        public Enums.MoveAnimationOptions PositionOut { get; set; }
        public double ScaleIn { get; set; }
        public double ScaleOut { get; set; }
    }
}

namespace Mopups.Pages
{
    public class PopupPage : ContentPage
    {
        public Animations.IPopupAnimation Animation { get; set; } = new Animations.ScaleAnimation();
    }
}

namespace Mopups.Interfaces
{
    public interface IPopupNavigation
    {
        Task PushAsync(Pages.PopupPage page, bool animate = true);
        Task PopAsync(bool animate = true);
    }
}

namespace Mopups.Services
{
    /// <summary>The one popup stack of the app, shown over the Shell's current page.</summary>
    public class PopupNavigation : Interfaces.IPopupNavigation
    {
        internal static readonly List<Pages.PopupPage> Stack = new();
        /// <summary>
        /// Here the animate argument is ignored and nothing is drawn: the page joins Stack and gets
        /// its Appearing event, and the returned task is already complete. Mopups instead animates
        /// the popup onto a native window.
        /// </summary>
        public Task PushAsync(Pages.PopupPage page, bool animate = true)
        {
            lock (Stack) Stack.Add(page);
            if (page.Parent == null) page.Parent = Application.Current;
            page.SendAppearing();
            Microsoft.Maui.StandIn.PhoneScreen.Changed();
            return Task.CompletedTask;
        }
        public Task PopAsync(bool animate = true)
        {
            Pages.PopupPage top;
            lock (Stack) top = Stack.LastOrDefault();
            if (top != null) Remove(top);
            return Task.CompletedTask;
        }
        internal static void Remove(Pages.PopupPage page)
        {
            bool removed;
            lock (Stack) removed = Stack.Remove(page);
            if (removed) page.SendDisappearing();
            Microsoft.Maui.StandIn.PhoneScreen.Changed();
        }
    }

    public static class MopupService
    {
        public static Interfaces.IPopupNavigation Instance { get; } = new PopupNavigation();
    }
}

namespace Mopups.Hosting
{
    public static class AppHostBuilderExtensions
    {
        /// <summary>
        /// Returns the builder untouched here; Mopups registers its platform handlers in this call.
        /// </summary>
        public static MauiAppBuilder ConfigureMopups(this MauiAppBuilder builder) => builder;
    }
}

namespace CommunityToolkit.Maui
{
    public static class AppBuilderExtensions
    {
        /// <summary>
        /// Returns the builder untouched here, unlike CommunityToolkit.Maui, which registers its
        /// handlers and services.
        /// </summary>
        public static MauiAppBuilder UseMauiCommunityToolkit(this MauiAppBuilder builder) => builder;
    }
}

namespace UraniumUI
{
    public static class MauiProgramExtensions
    {
        /// <summary>
        /// Both return the builder untouched here; UraniumUI registers its control handlers in
        /// them.
        /// </summary>
        public static MauiAppBuilder UseUraniumUI(this MauiAppBuilder builder) => builder;
        public static MauiAppBuilder UseUraniumUIMaterial(this MauiAppBuilder builder) => builder;
    }
}

namespace UraniumUI.Material.Resources
{
    /// <summary>UraniumUI's material styles: here only the colours and styles it is told to build on.</summary>
    public class StyleResource : ResourceDictionary
    {
        /// <summary>
        /// These two are only stored and the dictionary itself stays empty here, while UraniumUI
        /// fills it with its material styles.
        /// </summary>
        public ResourceDictionary ColorsOverride { get; set; }
        public ResourceDictionary BasedOn { get; set; }
    }
}

namespace UraniumUI.Material.Controls
{
    public class InputField : View
    {
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(InputField));
        public string Title { get => (string)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }
        public static readonly BindableProperty IconProperty = BindableProperty.Child(nameof(Icon), typeof(ImageSource), typeof(InputField));
        public ImageSource Icon { get => (ImageSource)GetValue(IconProperty); set => SetValue(IconProperty, value); }
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor), typeof(Microsoft.Maui.Graphics.Color), typeof(InputField));
        public Microsoft.Maui.Graphics.Color TextColor { get => (Microsoft.Maui.Graphics.Color)GetValue(TextColorProperty); set => SetValue(TextColorProperty, value); }
        public static readonly BindableProperty AllowClearProperty = BindableProperty.Create(nameof(AllowClear), typeof(bool), typeof(InputField), true);
        public bool AllowClear { get => (bool)GetValue(AllowClearProperty); set => SetValue(AllowClearProperty, value); }
        public List<InputKit.Shared.Validations.IValidation> Validations { get; } = new();
        /// <summary>The text the field holds, as the screen shows it and types into it.</summary>
        internal virtual string Value { get => null; set { } }
        internal bool IsValid => Validations.All(v => v.Validate(Value));
    }

    public class TextField : InputField
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(TextField), null, BindingMode.TwoWay);
        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public Keyboard Keyboard { get; set; } = Keyboard.Default;
        public TextAlignment HorizontalTextAlignment { get; set; }
        internal override string Value { get => Text; set => Text = value; }
    }

    public class EditorField : InputField
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(EditorField), null, BindingMode.TwoWay);
        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        internal override string Value { get => Text; set => Text = value; }
    }

    public class DatePickerField : InputField
    {
        public static readonly BindableProperty DateProperty = BindableProperty.Create(nameof(Date), typeof(DateTime?), typeof(DatePickerField), null, BindingMode.TwoWay);
        public DateTime? Date { get => (DateTime?)GetValue(DateProperty); set => SetValue(DateProperty, value); }
        /// <summary>Typing a date (yyyy-MM-dd) picks it.</summary>
        internal override string Value
        {
            get => Date?.ToString("yyyy-MM-dd");
            set => Date = DateTime.TryParse(value, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var d) ? d : null;
        }
    }

    public class DropdownField : InputField
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(System.Collections.IList), typeof(DropdownField));
        public System.Collections.IList ItemsSource { get => (System.Collections.IList)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(DropdownField), null, BindingMode.TwoWay);
        public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }
        /// <summary>Typing picks the item whose text matches.</summary>
        internal override string Value
        {
            get => SelectedItem?.ToString();
            set => SelectedItem = ItemsSource?.Cast<object>().FirstOrDefault(i => string.Equals(i?.ToString(), value, StringComparison.OrdinalIgnoreCase));
        }
    }
}

namespace InputKit.Shared.Validations
{
    public interface IValidation
    {
        string Message { get; }
        bool Validate(object value);
    }
    public class MinValueValidation : IValidation
    {
        public double MinValue { get; set; }
        public string Message { get; set; } = "The value is too small.";
        public bool Validate(object value) => double.TryParse(value?.ToString(), out var d) && d >= MinValue;
    }
    public class MaxValueValidation : IValidation
    {
        public double MaxValue { get; set; }
        public string Message { get; set; } = "The value is too large.";
        public bool Validate(object value) => double.TryParse(value?.ToString(), out var d) && d <= MaxValue;
    }
    public class DigitsOnlyValidation : IValidation
    {
        public string Message { get; set; } = "Only digits are allowed.";
        public bool Validate(object value) => value?.ToString()?.All(char.IsDigit) != false;
    }
}

namespace BarcodeScanning
{
    public class BarcodeResult
    {
        public string RawValue { get; set; }
        public override string ToString() => RawValue;
    }

    public class OnDetectionFinishedEventArg : EventArgs
    {
        public HashSet<BarcodeResult> BarcodeResults { get; set; } = new();
    }

    /// <summary>A camera that "sees" the barcodes the screen's scan command shows it.</summary>
    public class CameraView : View
    {
        public static readonly BindableProperty CameraEnabledProperty = BindableProperty.Create(nameof(CameraEnabled), typeof(bool), typeof(CameraView));
        public bool CameraEnabled { get => (bool)GetValue(CameraEnabledProperty); set => SetValue(CameraEnabledProperty, value); }
        public event EventHandler<OnDetectionFinishedEventArg> OnDetectionFinished;
        /// <summary>
        /// In this stub, detections come only from calls to Detect and not from a camera, whereas
        /// the library's CameraView raises OnDetectionFinished from camera frames.
        /// </summary>
        internal void Detect(string value)
        {
            if (!CameraEnabled) return;
            var e = new OnDetectionFinishedEventArg();
            e.BarcodeResults.Add(new BarcodeResult { RawValue = value });
            OnDetectionFinished?.Invoke(this, e);
        }
    }

    /// <summary>
    /// Nothing is asked of the user here; the permission result is just whether the device has a
    /// camera, whereas the library requests the platform camera permission.
    /// </summary>
    public static class Methods
    {
        /// <summary>The camera permission: granted when the device has a camera.</summary>
        public static Task<bool> AskForRequiredPermissionAsync() => Task.FromResult(Microsoft.Maui.StandIn.DeviceStandIn.CameraAvailable);
    }

    public static class AppBuilderExtensions
    {
        /// <summary>
        /// Returns the builder untouched, where the library registers the CameraView handler.
        /// </summary>
        public static MauiAppBuilder UseBarcodeScanning(this MauiAppBuilder builder) => builder;
    }
}
