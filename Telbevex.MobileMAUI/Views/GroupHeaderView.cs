namespace Telbevex.MobileMAUI.Views
{
    /// <summary>
    /// The header of a group box: its title in bold.
    /// </summary>
    public class GroupHeaderView : ContentView
    {
        /// <summary>
        /// Setting Text writes straight into the bold label, which is the view's only content.
        /// </summary>
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(GroupHeaderView), propertyChanged: (b, o, n) => ((GroupHeaderView)b).label.Text = (string)n);

        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }

        readonly Label label = new Label { FontAttributes = FontAttributes.Bold, FontSize = 16, Margin = new Thickness(10, 8, 10, 4) };

        public GroupHeaderView()
        {
            Content = label;
        }
    }
}

// The XAML of the activity status and DAD views names the header under their own namespaces.
namespace Telbevex.MobileMAUI.Views.ActivityStatus
{
    public class GroupHeaderView : Views.GroupHeaderView { }
}

namespace Telbevex.MobileMAUI.Views.DAD
{
    public class GroupHeaderView : Views.GroupHeaderView { }
}
