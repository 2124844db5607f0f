/*
 * Read-only date cell that reuses the editable date cell's loading and shows the result as a short
 * date string.
 */
using Telbevex.Base.Objects;
using Telbevex.MobileMAUI.Pages;

namespace Telbevex.MobileMAUI.Views.DataCarousel;

public class ReadOnlyDateCell_VM : EditableDateCell_VM
{           
    public new string BindableValue { get; set; }
    
    public ReadOnlyDateCell_VM(BasePage_VM parentPage_vm, DataAtt da)
        : base(parentPage_vm, da, null, null)
    {
        // The hiding BindableValue and ReadOnlyStringValue remain unset when there is no date.
        if (base.BindableValue != null)
        {
            BindableValue = base.BindableValue.Value.ToShortDateString();
            ReadOnlyStringValue = BindableValue;
        }
    }          
}
