/*
 * Reuses the text cell's loading and string binding unchanged. Numeric input is kept exactly as
 * typed, with no parsing.
 */
using Telbevex.Base.Objects;
using Telbevex.MobileMAUI.Pages;
using Telbevex.TrafficRouter.BaseSQLite.SQLiteModels;

namespace Telbevex.MobileMAUI.Views.DataCarousel;

public class EditableNumericCell_VM : EditableTextCell_VM
{             
    public EditableNumericCell_VM(BasePage_VM parentPage_vm, DataAtt da, string? existing_changeset_value, List<DataSignoff_VM> signoffs)
        : base(parentPage_vm, da, existing_changeset_value, signoffs)
    {        
    }

    /// <summary>
    /// Identical string comparison to the text cell, returning null when BindableValue equals
    /// OriginalStringValue.
    /// </summary>
    public override ChangeSet_DataChange GetChange()
    {
        if (OriginalStringValue == BindableValue)
            return null;
        return new ChangeSet_DataChange() { DataAtt_id = da.id, v = BindableValue };
    }    
}
