/*
 * Handles taps on a cell: after the tap animation, an item that belongs to a search popup is
 * stored as that popup's tapped item, flagged as OK, and passed back through the popup's callback.
 */
namespace Telbevex.MobileMAUI.Views.CollectionList.CellDataTemplates;

public partial class ActivityCellDataTemplate : DataTemplate
{
	public ActivityCellDataTemplate()
	{
        InitializeComponent();
	}


    async void OnTapped(object? sender, EventArgs e)
    {
        VisualElement ve = (VisualElement)sender!;
        CollItem_VM? vm = (CollItem_VM?)ve.BindingContext;

        await Telbevex.MobileMAUI.VisualElementHelpers.AnimateTap(ve);

        // An item with no search popup gets only the animation.
        if (vm?.searchPopup != null)
        {
            Popups.SearchResults.SearchResults_VM searchResultsVM = vm.searchPopup;
            searchResultsVM.TappedItem = vm;
            searchResultsVM.WasOkTapped = true;
            await searchResultsVM.PopupCallback(this.GetType().Name + " CollItem_VM " + vm.D + " tapped");

            return;
        }
    }
}
