/*
 * Makes one dashboard tab from a Contexts value, giving it an icon and a label; the page keeps the
 * value so it can show the matching view. Contexts values with no case here, such as Assigned,
 * keep the base class's default icon and text.
 */
namespace Telbevex.MobileMAUI.Pages.Dashboard4
{
    public class UserDashboardItem_VM : MobileMAUI.Views.BaseTabItem_VM
    {
        /// <summary>
        /// SelectAndLoadTab reads this to choose which view model to show and load.
        /// </summary>
        public UserDashboard4_VM.Contexts Context;

        public UserDashboardItem_VM(UserDashboard4_VM.Contexts context)
        {
            Context = context;

            // The item count is hidden on every tab this class creates.
            isItemCountVisible = false;
            switch (context)
            {
                case UserDashboard4_VM.Contexts.RaiseAdhocs:
                    GlyphIcon = "\uEBA5";
                    Text = "Raise";
                    break;
                case UserDashboard4_VM.Contexts.SiteInfo:
                    GlyphIcon = "\uE078";
                    Text = "Site Info";
                    break;
                case UserDashboard4_VM.Contexts.WorkHistory:
                    GlyphIcon = "\uE078";
                    Text = "Work History";
                    break;

                case UserDashboard4_VM.Contexts.PivotBrowsing:
                    GlyphIcon = "\uED1F";
                    Text = "Browse";
                    break;

                case UserDashboard4_VM.Contexts.SearchForAssetItem:
                    GlyphIcon = "\uE57F";
                    Text = "Search";
                    break;

                case UserDashboard4_VM.Contexts.TravelMode:
                    GlyphIcon = "\uE902";
                    Text = "Travel Mode";
                    isItemCountVisible = false;
                    break;
            }
        }
    }
}
