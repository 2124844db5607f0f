using AndroidX.ConstraintLayout.Core;
using Telbevex.Logger;
using Telbevex.MobileMAUI.Components.Dialogs;
using Telbevex.MobileMAUI.Components.Processes;
using Telbevex.MobileMAUI.Components.Processes.Models;
using Telbevex.MobileMAUI.Components.Responses;
using Telbevex.MobileMAUI.GPS.Coords;
using Telbevex.MobileMAUI.Pages.Dashboard4;
using Telbevex.MobileMAUI.Pages.MapPage;
using Telbevex.MobileMAUI.Resources;
using Telbevex.MobileMAUI.Shared.Models.UI;
using Telbevex.MobileMAUI.Util;
using Telbevex.MobileMAUI.Views.ActivityPending;
using Telbevex.MobileMAUI.Views.ActivityStatus;
using Telbevex.MobileMAUI.Views.CollectionList;
using Telbevex.MobileMAUI.Views.RaiseAdhoc;
using Telbevex.TrafficRouter.Base.SQLite.Attributes;
using Telbevex.TrafficRouter.Base.SQLite.Collections;
using Telbevex.TrafficRouter.Base.SQLite.Logic;
using Telbevex.TrafficRouter.Base.SQLite.Models.Procesos.RequestData;
using Microsoft.Maui.Controls;
using static System.Net.Mime.MediaTypeNames;

namespace Telbevex.MobileMAUI.Pages.DetailsActivity;

public partial class ActivityDetailsPage : BaseContentPage
{
    public ActivityDetailsPage()
    {
        InitializeComponent();
    }

    private static DataTemplate CreateCollectionListTemplate()
    {
        return new DataTemplate(() =>
        {
            var grid = new Grid();
            var collectionList = new CollectionListView();
            collectionList.SetBinding(BindableObject.BindingContextProperty, new Binding("vm_View.Items"));
            grid.Children.Add(collectionList);
            return grid;
        });
    }
}
