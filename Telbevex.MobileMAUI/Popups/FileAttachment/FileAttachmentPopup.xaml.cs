/*
 * Tap handlers for a popup page: open and share first await that action on the bound view model's
 * file, then each handler sets WasOkTapped and awaits PopupCallback with a message naming the
 * page's runtime type.
 */
using Mopups.Pages;

namespace Telbevex.MobileMAUI.Popups.FileAttachment
{
    public partial class FileAttachmentPopup : PopupPage
	{
		public FileAttachmentPopup()
		{
			InitializeComponent();
		}

        #region Events from XAML
        private async void Cancel_Tapped(object sender, EventArgs e)
        {
            var popup_vm = (BasePopupPage_VM)BindingContext;
            // The flag is set before the callback, so the callback can read the outcome.
            popup_vm.WasOkTapped = false;
            await popup_vm.PopupCallback(this.GetType().Name + " cancel tapped");
        }

        private async void Open_Tapped(object sender, EventArgs e)
        {
            // Open and share need a FileAttachmentPopup_VM as BindingContext; any other type
            // throws here.
            var popup_vm = (FileAttachmentPopup_VM)BindingContext;
            await popup_vm.File.Open();
            popup_vm.WasOkTapped = true;
            await popup_vm.PopupCallback(this.GetType().Name + " open tapped");
        }

        private async void Share_Tapped(object sender, EventArgs e)
        {
            var popup_vm = (FileAttachmentPopup_VM)BindingContext;
            await popup_vm.File.Share();
            popup_vm.WasOkTapped = true;
            await popup_vm.PopupCallback(this.GetType().Name + " share tapped");
        }
        #endregion
    }
}
