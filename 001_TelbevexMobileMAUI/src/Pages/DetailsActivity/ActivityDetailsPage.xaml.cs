using Telbevex.EBA;
using Telbevex.Multilingual;
using Telbevex.MobileMAUI.ViewModels;
using Telbevex.Tr.Base.Net7;
using Telbevex.Tr.Net7;
using Telbevex.MobileMAUI.Views.DetailsFlyout;
using Telbevex.MSALInterface;
using Telbevex.TrafficRouter.Net7;
using Microsoft.Maui.Controls.Shapes;
using Telbevex.MobileMAUI.Views.DAD;
using Telbevex.Messenger;
using Telbevex.MobileMAUI.Views;
using static Telbevex.Tr.Td_UserId;

namespace Telbevex.MobileMAUI.Pages.DetailsActivity;

[XamlCompilation(XamlCompilationOptions.Compile)] 
public partial class ActivityDetailsPage : BaseContentPage
{
    public ActivityDetailsPage()
    {
        InitializeComponent();
    }

    private static DataTemplate CreateObjectFilesTemplate()
    {
        return new DataTemplate(() =>
        {
            var grid = new Grid();
            var filesView = new SimObjectFilesView();
            filesView.SetBinding(BindableObject.BindingContextProperty, nameof(DetailsTabItem_VM.vm_View));
            grid.Children.Add(filesView);
            return grid;
        });
    }
}
