/*
 * View model for one change-log event. It keeps the event, the glyph icon and colour of the before
 * and after states when the state changed, and an attachments carousel over the event's files.
 */
using Telbevex.Base.Objects;
using Telbevex.MobileMAUI.Views.Attachments;
using Telbevex.MobileMAUI.Views.CollectionList;
using static Telbevex.Base.MobileUser.Browsing;

namespace Telbevex.MobileMAUI.Pages.DetailsActivity;

/// <summary>
/// One event of an activity's change log (UserDrivenEventCellDataTemplate): the event, the state it moved from and to, and its files.
/// </summary>
public class UserDrivenEventItem_VM : CollItem_VM
{
    public UserDrivenEvent ude { get; private set; }

    public string GlyphIcon2 { get; private set; }
    public Color GlyphColor2 { get; private set; }
    public string GlyphIcon3 { get; private set; }
    public Color GlyphColor3 { get; private set; }

    public AttachmentsCarousel_VM vm_Attachments { get; private set; }

    public UserDrivenEventItem_VM(BasePage_VM parentPage_vm, UserDrivenEvent ude, BrowseContexts context) : base(parentPage_vm, context, ude)
    {
        this.ude = ude;
        // When the state did not change, all four glyph properties stay null.
        if (ude.StateBefore != ude.StateAfter)
        {
            // A throwaway ActivityInstance with only its state set lets the shared glyph helpers
            // map a state to an icon and colour.
            GlyphIcon2 = Module1.GlyphIconForObj(new ActivityInstance { C = (ActivityInstance.State)ude.StateBefore });
            GlyphColor2 = Module1.GlyphColorForObj(new ActivityInstance { C = (ActivityInstance.State)ude.StateBefore });
            GlyphIcon3 = Module1.GlyphIconForObj(new ActivityInstance { C = (ActivityInstance.State)ude.StateAfter });
            GlyphColor3 = Module1.GlyphColorForObj(new ActivityInstance { C = (ActivityInstance.State)ude.StateAfter });
        }
        vm_Attachments = new AttachmentsCarousel_VM(parentPage_vm);
        // A null file list becomes an empty one, so the carousel is always initialised.
        vm_Attachments.Init(ude.Files ?? new List<BlobFile>());
    }
}
