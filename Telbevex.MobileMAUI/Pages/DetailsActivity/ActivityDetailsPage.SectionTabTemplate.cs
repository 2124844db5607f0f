/*
 * Sets up the details page with its view model and builds a template that shows each section tab
 * inside a grid with bottom margin.
 */
using Telbevex.MobileMAUI.Views.DataFlat;
using Telbevex.MobileMAUI.Views.DetailsFlyout;
using CommunityToolkit.Maui.Layouts;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Layouts;

namespace Telbevex.MobileMAUI.Pages.DetailsActivity;

public partial class ActivityDetailsPage
{
    public ActivityDetailsPage(DetailsVM detailsVM)
    {
        BindingContext = detailsVM;

        InitializeComponent();
      
    }

    private static DataTemplate CreateSectionTabTemplate()
    {
        return new DataTemplate(() =>
        {
            var sectionView = new DataFlatForSectionView();
            // The section view binds to the tab item's vm_View rather than the tab item itself.
            sectionView.SetBinding(BindableObject.BindingContextProperty, static (DetailsTabItem_VM tabItem) => tabItem.vm_View);

            // The 250-unit bottom margin leaves empty space below the section content.
            var grid = new Grid
            {
                Margin = new Thickness(0, 0, 0, 250)
            };
            grid.Children.Add(sectionView);

            return grid;
        });
    }
}
