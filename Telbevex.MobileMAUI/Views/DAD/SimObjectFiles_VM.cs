/*
 * Shows a wrapper's reference files through an attachments carousel that is created once and kept
 * for the view model's life. Init replaces the carousel's content. ResetOnMainThread resets this
 * view model and then the carousel.
 */
using Telbevex.Base.CompositeObjects;
using Telbevex.MobileMAUI.Pages;
using Telbevex.MobileMAUI.Views.Attachments;

namespace Telbevex.MobileMAUI.Views.DAD;

/// <summary>
/// The reference files of an external (DAD) object, shown by SimObjectFilesView in an attachments carousel.
/// </summary>
public class SimObjectFiles_VM : BaseView_VM
{
    public AttachmentsCarousel_VM AttachmentsCarousel { get; private set; }

    public SimObjectFiles_VM(BasePage_VM parentPage_vm) : base(parentPage_vm)
    {
        AttachmentsCarousel = new AttachmentsCarousel_VM(parentPage_vm);
    }

    public async Task Init(SimObjectWrapper sw)
    {
        // A missing wrapper or file list becomes an empty list, so the carousel is still
        // initialised and drops any earlier files.
        AttachmentsCarousel.Init(sw?.RefFiles ?? new List<Telbevex.Base.External.XObj>());
        // A null list makes the comparison false, so no files means invalid.
        IsValid = sw?.RefFiles?.Count > 0;
        Update_Busy_Status(false);
    }

    public override void ResetOnMainThread()
    {
        base.ResetOnMainThread();
        AttachmentsCarousel.ResetOnMainThread();
    }
}
