using Telbevex.MobileMAUI.Views.CollectionList.CellDataTemplates;
using CommunityToolkit.Maui.Behaviors;
using Microsoft.Maui.Controls.PlatformConfiguration;
using Telbevex.Base.Objects;
using Microsoft.Maui.Controls.PlatformConfiguration.AndroidSpecific;

namespace Telbevex.MobileMAUI.Views.CollectionList
{
    public partial class CollectionListView : ContentView
    {
        public CollectionListView()
        {
            InitializeComponent();
        }
    }
}
