/*
 * A tab menu group: header text that raises change notification, plus an observable list of tab
 * items that starts empty.
 */
using System.Collections.ObjectModel;

namespace Telbevex.MobileMAUI.Views;


public class BaseTabItemList_VM : Base_VM
{
    private string _Text;

    #region INotifyPropertyChanged_Properties

    public string Text
    {
        set { _Text = value; RaisePropertyChanged("Text"); }
        get { return _Text; }
    }

    #endregion

    /// <summary>
    /// Adding or removing items notifies bindings, but assigning a new collection raises no
    /// notification.
    /// </summary>
    public ObservableCollection<BaseTabItem_VM> PageMenuItems { get; set; } = new ObservableCollection<BaseTabItem_VM>();

    public BaseTabItemList_VM(string headerText) : base(false)
    {
        Text = headerText;
    }
}
