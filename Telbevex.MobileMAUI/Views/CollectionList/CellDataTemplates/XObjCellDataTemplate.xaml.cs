/*
 * Cell template whose tap handler animates the tapped element, then, when the item belongs to a
 * search popup, marks it as the popup's confirmed choice and runs the popup callback.
 */
using Telbevex.MobileMAUI.Popups.SearchResults;

namespace Telbevex.MobileMAUI.Views.CollectionList.CellDataTemplates;

public partial class XObjCellDataTemplate : DataTemplate
{
    public XObjCellDataTemplate()
    {
        InitializeComponent();
    }

    private async void OnTapped(object sender, EventArgs e)
    {
        var send = (VisualElement)sender;
        // Throws InvalidCastException if the sender's BindingContext is not a CollItem_VM.
        CollItem_VM vm = (CollItem_VM)send.BindingContext;
        await VisualElementHelpers.AnimateTap(send);
        // Without a popup, a tap only animates.
        if (vm.searchPopup != null)
        {
            SearchResults_VM my_popup_vm = vm.searchPopup;
            my_popup_vm.TappedItem = vm;
            my_popup_vm.WasOkTapped = true;
            await my_popup_vm.PopupCallback(GetType().Name + " CollItem_VM " + vm.D + " tapped");
        }
    }
}
