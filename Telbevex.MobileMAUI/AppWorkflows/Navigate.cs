/*
 * Keeps the app's own back stack of Shell routes and sends every page change through one place.
 * Each page is a NavigatePageRoute: a route name plus an ordered list of query pairs, turned into
 * an absolute Shell URI. Go resets the page being left, pushes the route and navigates. GoBack
 * pops the stack to find the previous route, and the helpers below build the routes for named
 * pages. Splash and TeamSelection first release the uploader's context, and Splash also empties
 * the stack.
 */
using Telbevex.MobileMAUI.Pages;
using Telbevex.MobileMAUI.Popups;
using Telbevex.TrafficRouter.Base;

using Telbevex.MobileMAUI.Pages.DetailsActivity;

namespace Telbevex.MobileMAUI.AppWorkflows
{
    /// <summary>
    /// One navigation target; two routes count as the same page when their GetNavString results
    /// match.
    /// </summary>
    public class NavigatePageRoute
    {
        public string Route { get; set; }

        /// <summary>
        /// Order matters: it is the order of the pairs in the query string, and so it decides
        /// whether two routes compare equal in Go.
        /// </summary>
        public List<KeyValuePair<string, string>> QueryParams { get; set; }

        public NavigatePageRoute(string routePage)
        {
            Route = routePage;
            QueryParams = new List<KeyValuePair<string, string>>();
        }

        /// <summary>
        /// Replaces any entries with the same key and appends the new pair at the end, so an
        /// updated key moves to the end of the query. A null list is ignored; if the input repeats
        /// a key, its last value wins.
        /// </summary>
        public void AddOrUpdate(List<KeyValuePair<string, string>> QueryParamsToAddOrUpdate)
        {
            if (QueryParamsToAddOrUpdate == null)
                return;

            foreach (var item in QueryParamsToAddOrUpdate)
            {
                QueryParams.RemoveAll(x => x.Key == item.Key);
                QueryParams.Add(item);
            }
        }

        /// <summary>
        /// Builds an absolute Shell URI, for example
        /// "//dashboard?fromProjSelectionWindow=1&amp;includeAdhocs=1". With no params the result
        /// still ends in "?". Keys and values are joined exactly as stored.
        /// </summary>
        public string GetNavString()
        {
            return "//" + Route + "?" + GetQueryString();
        }

        public string GetQueryString()
        {
            return string.Join("&", QueryParams.Select(x => x.Key + "=" + x.Value));
        }

    }

    public static class Navigate
    {
        /// <summary>
        /// Shared by the whole app; the top entry is the current page.
        /// </summary>
        public static Stack<NavigatePageRoute> NavStack { get; set; } = new Stack<NavigatePageRoute>();

        public static async Task Go(NavigatePageRoute page)
        {
            // The page being left is reset on the UI thread before navigating, so its view model
            // does not keep data from the last visit.
            var callingVM = (Application.Current!.MainPage as AppShell).CurrentPage.BindingContext as BasePage_VM;

            if(callingVM!=null)
            {
                if (MainThread.IsMainThread) { callingVM.ResetOnMainThread(); } else { MainThread.BeginInvokeOnMainThread(callingVM.ResetOnMainThread); }
            }

            if (NavStack.Count == 0 || NavStack.Peek().GetNavString() != page.GetNavString()) // the same page again (a search's single hit opened, then tapped) is one step back
                NavStack.Push(page);
            // Pushing before navigating means the stack already names the target while GoToAsync
            // runs.
            await Microsoft.Maui.Controls.Shell.Current.GoToAsync(page.GetNavString());

            var appShell = (Microsoft.Maui.Controls.Shell.Current as AppShell);
            appShell.UpdateTitleView();
        }

        /// <summary>
        /// Pops the current page, then pops the one under it and goes there through Go, which
        /// pushes it back. Trace [splash, dashboard, activity]: activity is dropped, dashboard is
        /// popped, [splash] remains and Go pushes dashboard again. If the destination was the last
        /// entry, Splash is shown instead of it. The optional params are merged into the
        /// destination before navigating.
        /// </summary>
        public static async Task GoBack(List<KeyValuePair<string, string>> QueryParamsToAddOrUpdate = null)
        {
            try
            {
                if (NavStack.Count == 0)
                    return;

                // remove current
                NavStack.Pop();

                // if empty we cant go back, default to splash
                if (NavStack.Count == 0)
                {
                    await Splash();
                    return;
                }

                // On a Stack, First() gives the top entry, the same one Peek would.
                var destination = NavStack.First();

                NavStack.Pop();

                destination.AddOrUpdate(QueryParamsToAddOrUpdate);

                // if empty we cant go back, default to splash
                if (NavStack.Count == 0)
                {
                    await Splash();
                    return;
                }

                await Go(destination);
            }
            catch (Exception ex) { }
        }

        public static async Task ActivityDetails(int ai_id)
        {
            var page = new NavigatePageRoute("activity");

            page.QueryParams.Add(new KeyValuePair<string, string>(ActivityDetails2_VM.KEY_ai, ai_id.ToString()));

            await Navigate.Go(page);
        }

        public static async Task ActivityDetails_Adhoc(int template_id, int xo_id = 0)
        {
            var page = new NavigatePageRoute("activity");

            page.QueryParams.Add(new KeyValuePair<string, string>(ActivityDetails2_VM.KEY_template, template_id.ToString()));
            // The xo parameter is always sent, as "0" when no object is given.
            page.QueryParams.Add(new KeyValuePair<string, string>(ActivityDetails2_VM.KEY_xo, xo_id.ToString()));

            await Navigate.Go(page);
        }

        public static async Task ActivityDetails_XObj(int xo_id)
        {
            var page = new NavigatePageRoute("activity");

            page.QueryParams.Add(new KeyValuePair<string, string>(ActivityDetails2_VM.KEY_xo, xo_id.ToString()));

            await Navigate.Go(page);
        }
        public static async Task Dashboard()
        {
            var page = new NavigatePageRoute("dashboard");

            // These literal keys match the KEY_ constants that UserDashboard4_VM reads.
            page.QueryParams.Add(new KeyValuePair<string, string>("fromProjSelectionWindow", "1"));
            page.QueryParams.Add(new KeyValuePair<string, string>("includeAdhocs", "1"));

            await Navigate.Go(page);
        }

        public static async Task Splash()
        {
            var app = (App)App.Current;

            if (app.Uploader != null)
                await app.Uploader.LeaveContext();

            // Clearing before Go leaves splash as the only entry, so GoBack from it has nowhere to
            // go.
            NavStack.Clear();
            var page = new NavigatePageRoute("splash");

            page.QueryParams.Add(new KeyValuePair<string, string>("empty", "0"));

            await Navigate.Go(page);
        }

        public static async Task TeamSelection()
        {
            var app = (App)App.Current;

            if (app.Uploader != null)
                await app.Uploader.LeaveContext();

            var page = new NavigatePageRoute("teamselection");

            page.QueryParams.Add(new KeyValuePair<string, string>("empty", "0"));

            await Navigate.Go(page);
        }
    }
}
