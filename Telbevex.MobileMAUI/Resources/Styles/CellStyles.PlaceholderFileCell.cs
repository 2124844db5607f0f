/*
 * Builds in code the view tree for one file cell: a single-cell Grid whose children have no row or
 * column set, so all share one cell and each later child draws over the earlier ones. A themed
 * rounded border comes first, then a centered placeholder icon, the file image and a busy overlay
 * on top. Every binding reads through the BindableValue path of the cell's binding context, and a
 * single tap goes to the tap handler on root.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace Telbevex.MobileMAUI.Resources.Styles {

    public partial class CellStyles : ResourceDictionary {

        private sealed partial class PlaceholderFileCellTemplate {

            internal object LoadDataTemplate() {
                var cellGrid = new Grid {
                    Margin = new Thickness(0d, 0d),
                    Padding = new Thickness(5d)
                };

                var tapGestureRecognizer = new TapGestureRecognizer();
                // The handler lives on root rather than on this template.
                tapGestureRecognizer.Tapped += root.OnFileCellTapGestureRecognizerTapped;
                tapGestureRecognizer.NumberOfTapsRequired = 1;
                cellGrid.GestureRecognizers.Add(tapGestureRecognizer);

                // The outer box fills the cell, and the inner box, inset by a 1-unit margin,
                // covers all of it but a 1-unit rim. Because their light and dark colors are
                // swapped, the rim shows DarkGray around #EEEEEE in the light theme and the
                // reverse in the dark theme.
                var outerFrame = new BoxView {
                    CornerRadius = new CornerRadius(5d)
                };
                outerFrame.SetAppThemeColor(VisualElement.BackgroundColorProperty, Colors.DarkGray, Color.FromArgb("#EEEEEE"));
                cellGrid.Children.Add(outerFrame);

                var innerFrame = new BoxView {
                    CornerRadius = new CornerRadius(5d),
                    Margin = new Thickness(1d)
                };
                innerFrame.SetAppThemeColor(VisualElement.BackgroundColorProperty, Color.FromArgb("#EEEEEE"), Colors.DarkGray);
                cellGrid.Children.Add(innerFrame);

                // A fixed 160 by 160 centered area holds a 64 by 64 icon, so the icon sits in the
                // middle of the cell.
                var placeholderGrid = new Grid {
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    WidthRequest = 160d,
                    HeightRequest = 160d
                };

                var placeholderImage = new Image {
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Center,
                    Aspect = Aspect.AspectFit,
                    WidthRequest = 64d,
                    HeightRequest = 64d
                };
                placeholderImage.SetBinding(Image.SourceProperty, new Binding("BindableValue.placeholderSource"));
                placeholderImage.SetBinding(VisualElement.IsVisibleProperty, new Binding("BindableValue.placeholderVisible"));
                placeholderGrid.Children.Add(placeholderImage);
                cellGrid.Children.Add(placeholderGrid);

                // With no size request and a 5-unit margin, the file image fills the cell and
                // covers the placeholder once its source is set.
                var fileImage = new Image {
                    Aspect = Aspect.AspectFit,
                    Margin = new Thickness(5d)
                };
                fileImage.SetBinding(Image.SourceProperty, new Binding("BindableValue.imageSource"));
                cellGrid.Children.Add(fileImage);

                // Added last so it draws over the images; its visibility and the spinner's
                // IsRunning both follow IsBusy.
                var busyLayout = new StackLayout {
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center
                };
                busyLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("BindableValue.IsBusy"));

                var busyLabel = new Label {
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                    Margin = new Thickness(10d)
                };
                // The fallback text is shown when the caption binding cannot resolve.
                busyLabel.SetBinding(Label.TextProperty, new Binding("BindableValue.IsBusy_Caption") { FallbackValue = "Loading..." });
                busyLayout.Children.Add(busyLabel);

                var busyIndicator = new ActivityIndicator {
                    Color = Colors.DarkGray,
                    HorizontalOptions = LayoutOptions.Center,
                    HeightRequest = 60d,
                    WidthRequest = 60d
                };
                busyIndicator.SetBinding(ActivityIndicator.IsRunningProperty, new Binding("BindableValue.IsBusy"));
                busyLayout.Children.Add(busyIndicator);

                cellGrid.Children.Add(busyLayout);
                return cellGrid;
            }
        }
    }
}
