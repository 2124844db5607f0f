using Telbevex.MobileMAUI.Models;
using Telbevex.MobileMAUI.Models.Activity;
using Telbevex.MobileMAUI.Utilities;
using Telbevex.MobileMAUI.ViewModels;

namespace Telbevex.MobileMAUI.Pages.DetailsActivity;

public partial class ActivityDetailsPage : BaseContentPage
{
    public ActivityDetailsPage()
    {
        InitializeComponent();
    }
}
