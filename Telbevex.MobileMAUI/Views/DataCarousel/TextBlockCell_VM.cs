/*
 * Read-only text block taken from the first SystemAtts entry's record, or null when that entry or
 * record is missing.
 */
using Telbevex.Base.Objects;
using Telbevex.MobileMAUI.Pages;

namespace Telbevex.MobileMAUI.Views.DataCarousel;

public class TextBlockCell_VM : MobileDataAtt_VM
{       
    public string? BindableValue { get; set; }
 
    public TextBlockCell_VM(BasePage_VM parentPage_vm, DataAtt da)
        : base(parentPage_vm, da, null, true)
    {       
        BindableValue = da.SystemAtts[0]?.DataRec?.vString();
    }        
}
