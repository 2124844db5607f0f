/*
 * Shows a data cell as a nullable bool that is stored as text. The cell starts from the record,
 * overridden by any pending changeset value. GetChange writes "1" or "0" back only when that text
 * differs from OriginalStringValue.
 */
using Telbevex.Base.Objects;
using Telbevex.MobileMAUI.Pages;
using Telbevex.TrafficRouter.BaseSQLite.SQLiteModels;

namespace Telbevex.MobileMAUI.Views.DataCarousel;

public class BooleanCell_VM : MobileDataAtt_VM
{       
    public bool? BindableValue { get; set; }
    
    public BooleanCell_VM(BasePage_VM parentPage_vm, DataAtt da, string? existing_changeset_value, bool isReadOnly, List<DataSignoff_VM> signoffs)
        : base(parentPage_vm, da, existing_changeset_value, isReadOnly)
    {
        string str_value = null;
        if (da != null && da.DataRec != null)
            str_value = da.DataRec.vString();
        if (existing_changeset_value != null)
            str_value = existing_changeset_value;
        
        // Only the exact text "1" gives true; null, "0", "true" or anything else becomes false, so
        // the value is never left null after construction.
        if(str_value != null && str_value == "1")
            BindableValue = true;
        else
            BindableValue = false;
        this.signoffs = signoffs;
    }


    public override ChangeSet_DataChange GetChange()
    {
        string valStr = GetBoolValue();
        if (OriginalStringValue == valStr)
            return null;
        return new ChangeSet_DataChange() { DataAtt_id = da.id, v = valStr };
    }

    /// <summary>
    /// Maps true to "1", and both false and null to "0", giving the same two-value encoding the
    /// constructor reads.
    /// </summary>
    private string GetBoolValue()
    {
        if (BindableValue == null)
            return "0";
        if (BindableValue.Value)
            return "1";
        return "0";
    }
}
