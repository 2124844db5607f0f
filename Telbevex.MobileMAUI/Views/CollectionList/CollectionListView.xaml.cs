/*
 * Code-behind for the collection list view, whose constructor only loads the layout defined in
 * XAML through InitializeComponent.
 */
using Telbevex.MobileMAUI.Views.CollectionList.CellDataTemplates;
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
