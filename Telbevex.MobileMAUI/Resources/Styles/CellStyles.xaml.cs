/*
 * Builds a file-attachment cell entirely in code and returns its root Grid, whose children share
 * one cell and stack in insertion order. Each visual binds to paths under "BindableValue", so the
 * binding context must expose that member. A tap on the cell is routed to the tap handler on root.
 * Styles and the icon glyph are looked up by key, first in root and then in the application's
 * resources.
 */
namespace Telbevex.MobileMAUI.Resources.Styles;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui;
using Microsoft.Maui.Storage;
using Telbevex.MobileMAUI.Views.GeoCoords;
using Telbevex.MobileMAUI.Views.Barcodes;
using Telbevex.MobileMAUI.Views;
using Telbevex.MobileMAUI.Views.Signoffs;
using Telbevex.MobileMAUI.Views.DataCarousel;
using UraniumUI;

public partial class CellStyles : ResourceDictionary {
  private sealed partial class FileCellTemplate {
    internal object LoadDataTemplate() {
      // Keys found in root take priority; any other key is read through the application resource
      // indexer, which has no fallback of its own.
      object FindResource(string key) =>
        root.TryGetValue(key, out var value) ? value : Application.Current.Resources[key];

      var grid = new Grid {
        Margin = new Thickness(0.0, 0.0),
        Padding = new Thickness(5.0)
      };

      var tapGestureRecognizer = new TapGestureRecognizer();
      // One tap is enough, and the recognizer sits on the whole grid, so taps on any child raise
      // the same handler.
      tapGestureRecognizer.Tapped += root.OnFileCellTapGestureRecognizerTapped;
      tapGestureRecognizer.NumberOfTapsRequired = 1;
      grid.GestureRecognizers.Add(tapGestureRecognizer);

      // The outer and inner boxes swap the same two colors between light and dark themes; the
      // inner box's 1-unit margin lets the outer one show as a thin rounded border.
      var outerBox = new BoxView();
      outerBox.SetAppThemeColor(VisualElement.BackgroundColorProperty, Colors.DarkGray, Color.FromArgb("#EEEEEE"));
      outerBox.CornerRadius = new CornerRadius(5.0);
      grid.Children.Add(outerBox);

      var innerBox = new BoxView();
      innerBox.SetAppThemeColor(VisualElement.BackgroundColorProperty, Color.FromArgb("#EEEEEE"), Colors.DarkGray);
      innerBox.CornerRadius = new CornerRadius(5.0);
      innerBox.Margin = new Thickness(1.0);
      grid.Children.Add(innerBox);

      // The preview is drawn above both boxes and below the text, scaled to fit without cropping.
      var previewImage = new Image();
      previewImage.SetBinding(Image.SourceProperty, "BindableValue.imageSource");
      previewImage.Aspect = Aspect.AspectFit;
      previewImage.Margin = new Thickness(5.0);
      grid.Children.Add(previewImage);

      // The icon, caption and size text sit top-centred, over the preview image.
      var infoLayout = new StackLayout {
        VerticalOptions = LayoutOptions.Start,
        HorizontalOptions = LayoutOptions.Center
      };

      var iconImage = new Image {
        HeightRequest = 32.0,
        WidthRequest = 32.0,
        Margin = new Thickness(2.0, 5.0, 2.0, 0.0),
        HorizontalOptions = LayoutOptions.Center,
        VerticalOptions = LayoutOptions.Center
      };
      var iconSource = new FontImageSource();
      // The glyph comes from the "FontIcon_Attachment" resource and is drawn with the
      // MaterialIcons font.
      iconSource.SetValue(FontImageSource.GlyphProperty, FindResource("FontIcon_Attachment"));
      iconSource.Color = Colors.DodgerBlue;
      iconSource.FontFamily = "MaterialIcons";
      iconImage.Source = iconSource;
      infoLayout.Children.Add(iconImage);

      var captionLabel = new Label();
      captionLabel.SetBinding(Label.TextProperty, "BindableValue.fileCaption");
      captionLabel.SetValue(VisualElement.StyleProperty, FindResource("GroupBoxGrayHeaderLabel"));
      captionLabel.HorizontalTextAlignment = TextAlignment.Center;
      captionLabel.HorizontalOptions = LayoutOptions.Center;
      captionLabel.Margin = new Thickness(0.0, 5.0, 0.0, 0.0);
      infoLayout.Children.Add(captionLabel);

      var sizeLabel = new Label();
      sizeLabel.SetBinding(Label.TextProperty, "BindableValue.fileSizeDescription");
      sizeLabel.SetValue(VisualElement.StyleProperty, FindResource("MutedText"));
      sizeLabel.HorizontalTextAlignment = TextAlignment.Center;
      sizeLabel.HorizontalOptions = LayoutOptions.Center;
      sizeLabel.Margin = new Thickness(0.0, 5.0, 0.0, 0.0);
      infoLayout.Children.Add(sizeLabel);
      grid.Children.Add(infoLayout);

      // The busy overlay is added last, so it draws above everything else; IsBusy drives both its
      // visibility and the spinner.
      var busyLayout = new StackLayout();
      busyLayout.SetBinding(VisualElement.IsVisibleProperty, "BindableValue.IsBusy");
      busyLayout.HorizontalOptions = LayoutOptions.Center;
      busyLayout.VerticalOptions = LayoutOptions.Center;

      var busyLabel = new Label {
        HorizontalOptions = LayoutOptions.Center,
        VerticalOptions = LayoutOptions.Center,
        VerticalTextAlignment = TextAlignment.Center,
        Margin = new Thickness(10.0)
      };
      // "Loading..." appears whenever the caption path cannot be resolved.
      busyLabel.SetBinding(Label.TextProperty, new Binding("BindableValue.IsBusy_Caption") {
        FallbackValue = "Loading..."
      });
      busyLayout.Children.Add(busyLabel);

      var activityIndicator = new ActivityIndicator {
        Color = Colors.DarkGray
      };
      activityIndicator.SetBinding(ActivityIndicator.IsRunningProperty, "BindableValue.IsBusy");
      activityIndicator.HorizontalOptions = LayoutOptions.Center;
      activityIndicator.HeightRequest = 60.0;
      activityIndicator.WidthRequest = 60.0;
      busyLayout.Children.Add(activityIndicator);
      grid.Children.Add(busyLayout);

      // The caller receives this grid as the cell's visual content.
      return grid;
    }
  }
}
