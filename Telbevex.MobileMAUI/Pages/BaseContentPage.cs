/*
 * Routes the hardware back press through Navigate.GoBack and reports it handled.
 */
using Telbevex.MobileMAUI.AppWorkflows;

namespace Telbevex.MobileMAUI.Pages;

public class BaseContentPage : ContentPage
{

    protected override bool OnBackButtonPressed()
    {
        Navigate.GoBack(null);
        return true;
    }

}
