/*
 * Edits a picklist cell. Its options are read from da.SystemAtts[2] and its selection is loaded
 * from the record, then from any pending changeset value. GetChange sends the selection's text
 * back only when it differs from OriginalStringValue.
 */
using Telbevex.Base.Objects;
using Telbevex.MobileMAUI.Pages;
using Telbevex.TrafficRouter.BaseSQLite.SQLiteModels;

namespace Telbevex.MobileMAUI.Views.DataCarousel;

public class EditablePicklistCell_VM : MobileDataAtt_VM
{   
    private object _BindableValue;
    
    public object BindableValue
    {
        get => _BindableValue;
        set
        {
            _BindableValue = value;
            RaisePropertyChanged(nameof(BindableValue));
        }
    }
    public List<string> PicklistItems { get; set; }
    
    public EditablePicklistCell_VM(BasePage_VM parentPage_vm, DataAtt da, string? existing_changeset_value, List<DataSignoff_VM> signoffs)
        : base(parentPage_vm, da, existing_changeset_value, false)
    {        
        try
        {
            // The list exists before the lookup, so a failure still leaves an empty list for the
            // picker.
            PicklistItems = new List<string>();
            // Options are split on ';', trimmed and blank entries dropped; for example " A; B;;C "
            // gives A, B and C.
            string[] splitted = da.SystemAtts[2].DataRec.vString().Split(';');
            foreach (string splittedLine in splitted)
            {
                if (splittedLine.Trim().Length > 0)
                    PicklistItems.Add(splittedLine.Trim());
            }
        }
        catch(Exception ex) 
        {
            // Any failure, such as a missing SystemAtts entry or record, leaves no options rather
            // than stopping construction.
            PicklistItems.Clear();
        }
        if (da.DataRec != null)
            BindableValue = da.DataRec.vString();
        if (existing_changeset_value != null)
            BindableValue = existing_changeset_value;
        this.signoffs = signoffs;
    }


    public override ChangeSet_DataChange GetChange()
    {
        // A null selection becomes "", so clearing the pick compares against OriginalStringValue
        // as empty text.
        string str = "";
        if(BindableValue != null)
            str = BindableValue.ToString();
        if (OriginalStringValue == str)
            return null;
        return new ChangeSet_DataChange() { DataAtt_id = da.id, v = str};
    }
}
