/*
 * Handles the popup's two user actions by writing the outcome into the view model set as
 * BindingContext, then awaiting its PopupCallback with a text describing the action. Picking an
 * item counts as confirming with OK. Cancel only clears the OK flag. Both handlers cast
 * BindingContext to SelectPreviousValue_VM, so it must be one before either event fires.
 */
using Telbevex.MobileMAUI;
using Telbevex.MobileMAUI.Pages;
using Mopups.Pages;
using static System.Net.Mime.MediaTypeNames;

namespace Telbevex.MobileMAUI.Popups.SelectPreviousValue
{
    public partial class SelectPreviousValuePopup : PopupPage
    {
        public SelectPreviousValuePopup()
        {
            InitializeComponent();
        }

        async void OnSelectionChanged(System.Object sender, Microsoft.Maui.Controls.SelectionChangedEventArgs e)
        {
            var selectPreviousValue_VM = (SelectPreviousValue_VM)BindingContext;

            // FirstOrDefault with "as string" gives null when the selection is empty or the item
            // is not a string; that null is still stored and still raises ValueHasBeenSelected.
            selectPreviousValue_VM.SelectedValue = e.CurrentSelection.FirstOrDefault() as string;
            selectPreviousValue_VM.WasOkTapped = true;
            await selectPreviousValue_VM.PopupCallback(this.GetType().Name + " selection changed to '" + selectPreviousValue_VM.SelectedValue + "', ok said to be tapped");
        }

        async void Cancel_Tapped(object sender, EventArgs e)
        {
            var selectPreviousValue_VM = (SelectPreviousValue_VM)BindingContext;

            selectPreviousValue_VM.WasOkTapped = false;
            await selectPreviousValue_VM.PopupCallback(this.GetType().Name + " cancel tapped");
        }
    }
}
