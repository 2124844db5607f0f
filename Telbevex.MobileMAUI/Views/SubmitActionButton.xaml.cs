/*
 * A reusable button view with bindable Text and GlyphIcon properties that plays a short pulse
 * animation when tapped and then raises SubmitActionButtonWasTapped. The tap handler awaits the
 * animation first, so subscribers run only after the element has grown, faded and returned to
 * normal.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Maui.Controls;

namespace Telbevex.MobileMAUI.Views
{
    public partial class SubmitActionButton : ContentView
    {

        public event EventHandler SubmitActionButtonWasTapped;

        /// <summary>
        /// TwoWay as the default binding mode lets changes made on the control flow back to the
        /// bound source.
        /// </summary>
        public static readonly BindableProperty TextProperty =
            BindableProperty.Create(nameof(Text), typeof(string), typeof(SubmitActionButton), string.Empty, BindingMode.TwoWay);


        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public static readonly BindableProperty GlyphIconProperty =
            BindableProperty.Create(nameof(GlyphIcon), typeof(string), typeof(SubmitActionButton), string.Empty, BindingMode.TwoWay);

        public string GlyphIcon
        {
            get => (string)GetValue(GlyphIconProperty);
            set => SetValue(GlyphIconProperty, value);
        }


        public SubmitActionButton()
        {
            InitializeComponent();

        }
        /// <summary>
        /// The event is raised only after both animation phases finish, roughly 260 ms at 130 ms
        /// each.
        /// </summary>
        async void TapGestureRecognizer_Tapped(object sender, TappedEventArgs e)
        {
            await VisualElementHelpers.AnimateTap((VisualElement)sender);
            SubmitActionButtonWasTapped?.Invoke(this, e);
        }
    }
    internal static class VisualElementHelpers
    {
        internal static async Task AnimateTap(VisualElement sender)
        {

            // A null or non-Layout sender skips the animation, but the caller still raises the
            // event.
            if (sender == null || sender is not Layout) return;

            var stack = (Layout)sender;

            var timeframe = (uint)130;

            // Scale and fade run together, and the restore phase starts only when both have
            // completed.
            await Task.WhenAll(
                [
                stack.ScaleTo( 1.05, timeframe),
                stack.FadeTo( .5, timeframe)
                ]
            );

            await Task.WhenAll([
                stack.ScaleTo( 1, timeframe),
            stack.FadeTo( 1, timeframe)]);

        }
    }

}
