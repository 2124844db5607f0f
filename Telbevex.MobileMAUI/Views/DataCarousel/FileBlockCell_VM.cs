/*
 * Wraps a stored file reference in a FileAttachment_VM so a read-only cell can show and open the
 * file, labelled with a long description.
 */
using Telbevex.Base.Objects;
using Telbevex.MobileMAUI.Pages;
using Telbevex.MobileMAUI.Views.Attachments;
using static Telbevex.Base.TelbevexConstants;

namespace Telbevex.MobileMAUI.Views.DataCarousel;

public class FileBlockCell_VM : MobileDataAtt_VM
{
    public FileAttachment_VM BindableValue { get; set; }
    public string LongDescription { get; set; }

    public FileBlockCell_VM(
        BasePage_VM parentPage_vm,
        DataAtt da)
        : base(parentPage_vm, da, null, true)
    {
        // Without a record, LongDescription and BindableValue both stay null.
        if (da == null || da.DataRec == null)
            return;

        // The label comes from the first SystemAtts record and falls back to da.D when that is
        // null or empty.
        LongDescription = da.SystemAtts[0]?.DataRec?.vString();
        if (LongDescription == null || LongDescription.Length == 0)
            LongDescription = da.D;

        BlobFile bf = null;
        // The record may hold the id as an Int64 or as numeric text; anything else leaves bf null,
        // and that null is still passed to FileAttachment_VM.
        if (da.DataRec.v is Int64 fileId)
        {
            bf = new() { id = (int)fileId, D = LongDescription };                                            
        }
        else if(da.DataRec.v is string && Int64.TryParse((string)da.DataRec.v, out fileId))
        {
            bf = new() { id = (int)fileId, D = LongDescription };                                            
        }
        BindableValue = new FileAttachment_VM(parentPage_vm, bf);
    }
}
