/*
 * Builds the visual content of a picklist cell: a vertical stack holding a bold header, a smaller
 * gray long header, a dropdown and a signoffs view, all bound to the cell's binding context. The
 * dropdown takes its choices from PicklistItems and keeps its selection in sync with BindableValue
 * in both directions. Styles, the converter and the icon glyph are looked up by key through
 * FindResource.
 */
namespace Telbevex.MobileMAUI.Resources.Styles {
    [global::Microsoft.Maui.Controls.Xaml.XamlFilePathAttribute("Resources\\Styles\\CellStyles.xaml")]
    public partial class CellStyles : global::Microsoft.Maui.Controls.ResourceDictionary {
        private sealed partial class PicklistCellTemplate {

            internal object LoadDataTemplate() {
                global::Microsoft.Maui.Controls.StackLayout stack = new global::Microsoft.Maui.Controls.StackLayout();
                // If no resource named "stack" exists, FindResource returns null and the stack
                // gets no style.
                stack.SetValue(global::Microsoft.Maui.Controls.VisualElement.StyleProperty, FindResource("stack"));

                global::Microsoft.Maui.Controls.Label headerLabel = new global::Microsoft.Maui.Controls.Label();
                headerLabel.SetBinding(global::Microsoft.Maui.Controls.Label.TextProperty, new global::Microsoft.Maui.Controls.Binding("MobileHeader"));
                headerLabel.SetValue(global::Microsoft.Maui.Controls.Label.FontAttributesProperty, global::Microsoft.Maui.Controls.FontAttributes.Bold);
                stack.Children.Add(headerLabel);

                global::Microsoft.Maui.Controls.Label headerLongLabel = new global::Microsoft.Maui.Controls.Label();
                headerLongLabel.SetBinding(global::Microsoft.Maui.Controls.Label.TextProperty, new global::Microsoft.Maui.Controls.Binding("MobileHeaderLong"));
                headerLongLabel.SetValue(global::Microsoft.Maui.Controls.Label.TextColorProperty, global::Microsoft.Maui.Graphics.Colors.DarkGray);
                headerLongLabel.SetValue(global::Microsoft.Maui.Controls.Label.FontSizeProperty, 11.0);
                // Visibility binds to the same MobileHeaderLong path as the text, so the
                // StringNullOrEmptyBoolConverter decides from that text whether this label shows.
                headerLongLabel.SetBinding(global::Microsoft.Maui.Controls.VisualElement.IsVisibleProperty, new global::Microsoft.Maui.Controls.Binding("MobileHeaderLong") {
                    Converter = FindResource("StringNullOrEmptyBoolConverter") as global::Microsoft.Maui.Controls.IValueConverter
                });
                stack.Children.Add(headerLongLabel);

                global::UraniumUI.Material.Controls.DropdownField dropdown = new global::UraniumUI.Material.Controls.DropdownField();
                dropdown.SetBinding(global::UraniumUI.Material.Controls.DropdownField.ItemsSourceProperty, new global::Microsoft.Maui.Controls.Binding("PicklistItems"));
                // Two-way binding pushes a picked item back into BindableValue, and a change to
                // BindableValue updates the shown selection.
                dropdown.SetBinding(global::UraniumUI.Material.Controls.DropdownField.SelectedItemProperty, new global::Microsoft.Maui.Controls.Binding("BindableValue") {
                    Mode = global::Microsoft.Maui.Controls.BindingMode.TwoWay
                });
                global::Microsoft.Maui.Controls.FontImageSource expandIcon = new global::Microsoft.Maui.Controls.FontImageSource();
                expandIcon.SetValue(global::Microsoft.Maui.Controls.FontImageSource.FontFamilyProperty, "MaterialIcons");
                expandIcon.SetValue(global::Microsoft.Maui.Controls.FontImageSource.GlyphProperty, FindResource("FontIcon_Expand_more"));
                dropdown.SetValue(global::UraniumUI.Material.Controls.InputField.IconProperty, expandIcon);
                // Clearing the selection also flows back to BindableValue through the two-way
                // binding above.
                dropdown.SetValue(global::UraniumUI.Material.Controls.DropdownField.AllowClearProperty, true);
                stack.Children.Add(dropdown);

                global::Telbevex.MobileMAUI.Views.Signoffs.SignoffsView signoffsView = new global::Telbevex.MobileMAUI.Views.Signoffs.SignoffsView();
                // The "." path hands the cell's whole binding context to the signoffs view rather
                // than one property of it.
                signoffsView.SetBinding(global::Microsoft.Maui.Controls.BindableObject.BindingContextProperty, new global::Microsoft.Maui.Controls.Binding("."));
                signoffsView.SetValue(global::Microsoft.Maui.Controls.View.HorizontalOptionsProperty, global::Microsoft.Maui.Controls.LayoutOptions.EndAndExpand);
                stack.Children.Add(signoffsView);

                // The stack is returned as object, with its children in the order they were added.
                return stack;
            }

            /// <summary>
            /// Keys in the root dictionary take precedence over application-wide resources. The
            /// result is null when neither holds the key, or when there is no current application.
            /// </summary>
            private object FindResource(string key) {
                if (root is global::Microsoft.Maui.Controls.ResourceDictionary dictionary && dictionary.TryGetValue(key, out object value))
                    return value;
                if (global::Microsoft.Maui.Controls.Application.Current != null && global::Microsoft.Maui.Controls.Application.Current.Resources.TryGetValue(key, out value))
                    return value;
                return null;
            }
        }
    }
}
