/*
 * Read-only text cell whose value is the record's string, or an empty string when there is no data
 * or record.
 */
using Telbevex.Base.Objects;
using Telbevex.MobileMAUI.Pages;

namespace Telbevex.MobileMAUI.Views.DataCarousel;

public class ReadOnlyTextCell_VM : MobileDataAtt_VM
{       
    public string BindableValue { get; set; }
 
    public ReadOnlyTextCell_VM(BasePage_VM parentPage_vm, DataAtt da)
        : base(parentPage_vm, da, null, true)
    {
        if (da != null && da.DataRec != null)
            BindableValue = da.DataRec.vString();
        else
            BindableValue = "";
    }  
}
