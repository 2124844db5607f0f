/*
 * Edits a date cell whose value is exchanged as UTC tick counts in text form. The constructor
 * merges the stored date with any pending changeset value and shows the result in local time.
 * GetChange converts back to UTC ticks and compares them with the stored record.
 */
using Telbevex.Base.Objects;
using Telbevex.MobileMAUI.Pages;
using Telbevex.TrafficRouter.BaseSQLite.SQLiteModels;

namespace Telbevex.MobileMAUI.Views.DataCarousel;

public class EditableDateCell_VM : MobileDataAtt_VM
{   
    private DateTime? _BindableValue = null;

    public DateTime? BindableValue
    {
        get => _BindableValue;
        set
        {
            _BindableValue = value;
            RaisePropertyChanged(nameof(BindableValue));
        }
    }
    
    public EditableDateCell_VM(BasePage_VM parentPage_vm, DataAtt da, string? existing_changeset_value, List<DataSignoff_VM> signoffs)
        : base(parentPage_vm, da, existing_changeset_value, false)
    {        
        // Start from the stored date; the changeset rules below may replace it.
        DateTime? val = null;
        if (da != null && da.DataRec != null)
            val = da.DataRec.vDate();
        // An empty changeset string means the date was cleared and overrides any stored date with
        // null.
        if (existing_changeset_value == "")
            val = null;
        else if (existing_changeset_value != null)
        {
            // Non-numeric text makes Int64.Parse throw; a tick count of zero or less keeps the
            // stored date instead of replacing it.
            Int64 val64 = Int64.Parse(existing_changeset_value);
            if (val64 > 0)
                val = new DateTime(val64, DateTimeKind.Utc);
        }
        if (val != null)
            BindableValue = val.Value.ToLocalTime();
        else
            BindableValue = null;   // nullable DateTime
        this.signoffs = signoffs;
    }


    public override ChangeSet_DataChange GetChange()
    {
        string str = GetDateTicksValue();
        DateTime? original = da.DataRec?.vDate();
        // The comparison is against the stored record rather than OriginalStringValue; a date with
        // no stored value compares as "". For example, clearing a date that was never stored gives
        // "" on both sides, and null is returned.
        if (str == (original == null ? "" : $"{original.Value.ToUniversalTime().Ticks}"))
            return null;
        return new ChangeSet_DataChange() { DataAtt_id = da.id, v = str};
    }

    /// <summary>
    /// Empty text stands for no date; otherwise the local value is converted back to UTC ticks, the
    /// same encoding the constructor parses.
    /// </summary>
    private string GetDateTicksValue()
    {
        if (BindableValue == null)
            return "";
        return $"{BindableValue.Value.ToUniversalTime().Ticks}";
    }
}
