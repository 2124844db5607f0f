/*
 * View model holding one file attachment for the popup, passing its parent page view model to the
 * base.
 */
using Telbevex.MobileMAUI.Pages;
using Telbevex.MobileMAUI.Views.Attachments;
using Telbevex.MobileMAUI.Popups;

namespace Telbevex.MobileMAUI.Popups.FileAttachment
{
    public class FileAttachmentPopup_VM : BasePopupPage_VM
    {
        public FileAttachment_VM File { get; set; }

        public FileAttachmentPopup_VM(BasePage_VM parentPage_vm, FileAttachment_VM file) : base(parentPage_vm, null)
        {
            this.File = file;
        }

        /// <summary>
        /// Leaves File null and passes no parent.
        /// </summary>
        public FileAttachmentPopup_VM() : base(null, null)
        {

        }
    }
}
