/*
 * Keeps a custom shell title bar in step with whichever page is showing. After each navigation,
 * the title bar is refreshed from the current page's view model and the application object: title
 * text, menu button, travel-mode indicator, and an upload-queue badge with a spinner. Tapping the
 * menu, travel-mode or uploads area disables the tapped view while the matching popup is awaited,
 * then re-enables it.
 */
using Telbevex.MobileMAUI.Pages;
using System;
using System.Linq;
using Telbevex.MobileMAUI.Pages.OpeningPages;

namespace Telbevex.MobileMAUI
{
    public partial class AppShell : Shell
    {
        public const string Route_Activity = "activity";
        public const string Route_Dashboard = "dashboard";
        public const string Route_SearchResults = "searchresults";
        public const string Route_Splash = "splash";
        public const string Route_TeamSelection = "teamselection";

        public AppShell()
        {
            InitializeComponent();

            // The route is registered under the class name "SplashPage", not under the lowercase
            // Route_Splash value.
            Routing.RegisterRoute(nameof(SplashPage), typeof(SplashPage));
        }


        public void UpdateTitleView()
        {
            // The badge and spinner are hidden first, so a page without a view model never shows
            // the previous page's upload state.
            grid_Uploads.IsVisible = false;
            progress_Uploading.IsVisible = false;

            // With no view model, the title, travel-mode indicator and menu button keep whatever
            // values the previous page set.
            if (CurrentPageVM == null) { return; }
            var app = (App)Application.Current;

            pageTitle.Text = CurrentPageVM.Title;
            grid_TravelMode.IsVisible = app.IsTravelModeEnabled;
            pageButton_Menu.IsVisible = CurrentPageVM.HasMenu;

            // A missing uploader or item list makes the lifted comparison false, so the else
            // branch hides the badge.
            if (app.Uploader?.Items?.Count > 0)
            {
                grid_Uploads.IsVisible = true;
                label_UploadQueueCount.Text = app.Uploader.Items.Count.ToString();

                var NumberOfRunningItems = app.Uploader.Items.Where(x => x.ItemStatus == TrafficRouter.BaseSQLite.SQLiteModels.ChangeSetForMobile.UploadStatuses.Uploading).Count();
                // For example, three queued items with one uploading show "3" and a running
                // spinner; with none uploading, the spinner is hidden and stopped.
                progress_Uploading.IsVisible = progress_Uploading.IsRunning = NumberOfRunningItems > 0;
            }
            else
            {
                grid_Uploads.IsVisible = false;
            }
        }

        private void UpdateTitleView_Manually()
        {
            var stackLayout = new StackLayout();

            // Set the orientation of the StackLayout to horizontal
            stackLayout.Orientation = StackOrientation.Horizontal;

            // Create the label
            var label = new Label
            {
                Text = "Test",
                FontAttributes = FontAttributes.Bold,
                FontSize = 25
            };

            // Create the button
            var button = new Button
            {
                Text = "COLSE"
            };

            // Add the label and button to the StackLayout
            stackLayout.Children.Add(label);
            stackLayout.Children.Add(button);

            // Set the StackLayout as the Shell title view
            Shell.SetTitleView(this, stackLayout);
        }


        /// <summary>
        /// Reads Shell.Current, not this instance, and yields a view model only when the page's
        /// binding context derives from BasePage_VM.
        /// </summary>
        private BasePage_VM? CurrentPageVM
        {
            get
            {
                if (Shell.Current.CurrentPage == null) { return null; }
                if (Shell.Current.CurrentPage.BindingContext == null) { return null; }
                if (Shell.Current.CurrentPage.BindingContext is BasePage_VM vm) { return vm; }
                return null;
            }
        }

        protected override void OnNavigated(ShellNavigatedEventArgs args)
        {
            base.OnNavigated(args);

            // The title bar values are assigned directly in UpdateTitleView rather than bound.
            BindingContext = null;
            UpdateTitleView();
        }

        private async void MenuButton_Tapped(object sender, TappedEventArgs e)
        {
            (sender as View).IsEnabled = false;
            // Disabling the sender keeps repeated taps from opening a second popup before this one
            // completes; the view model may be null.
            await AppWorkflows.OpenPopup.PageMenu(CurrentPageVM);
            (sender as View).IsEnabled = true;
        }

        private async void TravelMode_Tapped(object sender, TappedEventArgs e)
        {
            (sender as View).IsEnabled = false;
            await AppWorkflows.OpenPopup.TravelMode(CurrentPageVM);
            (sender as View).IsEnabled = true;
        }

        private async void UploadsButton_Tapped(object sender, TappedEventArgs e)
        {
            (sender as View).IsEnabled = false;
            await AppWorkflows.OpenPopup.Uploads(CurrentPageVM);
            (sender as View).IsEnabled = true;
        }
    }
}
