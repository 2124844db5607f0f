/*
 * Edits a free-text data cell. The text is loaded from the record, then from a non-null pending
 * changeset value. GetChange returns a change only when it differs from OriginalStringValue.
 */
using Telbevex.Base.Objects;
using Telbevex.MobileMAUI.Pages;
using Telbevex.TrafficRouter.BaseSQLite.SQLiteModels;

namespace Telbevex.MobileMAUI.Views.DataCarousel;

public class EditableTextCell_VM : MobileDataAtt_VM
{    
    public string BindableValue { get; set; }
    /// <summary>
    /// The cell is always constructed as editable, since false is passed to the base for
    /// isReadOnly.
    /// </summary>
    public EditableTextCell_VM(BasePage_VM parentPage_vm, DataAtt da, string? existing_changeset_value, List<DataSignoff_VM> signoffs)
        : base(parentPage_vm, da, existing_changeset_value, false)
    {        
        if (da != null && da.DataRec != null)
            BindableValue = da.DataRec.vString();
        if (existing_changeset_value != null)
            BindableValue = existing_changeset_value;
        this.signoffs = signoffs;
    }


    public override ChangeSet_DataChange GetChange()
    {
        // Null is returned for no change; a null BindableValue equals a null original and also
        // yields null.
        if(OriginalStringValue == BindableValue)
            return null;
        return new ChangeSet_DataChange() { DataAtt_id = da.id, v = BindableValue};
    }    
}
