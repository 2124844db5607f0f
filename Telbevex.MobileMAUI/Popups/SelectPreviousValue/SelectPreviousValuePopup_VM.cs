/*
 * Holds the state behind the previous-value picker: the category it was built for, the list of
 * values shown, and the chosen value. The constructor only records the category. LoadAsync must
 * then be awaited to fill Values with up to 10 stored values of that category, fetched through the
 * app's pipeAE. Setting SelectedValue notifies subscribers of ValueHasBeenSelected.
 */
using Telbevex.MobileMAUI.Pages;
using Telbevex.MobileMAUI.Views;
using Telbevex.MobileMAUI.Views.TravelMode;
using Telbevex.TrafficRouter.Base;
using static Telbevex.TrafficRouter.BaseSQLite.SQLiteFunctionLibrary.PreviousValueFunctions;
using Telbevex.TrafficRouter.MobileAE;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;

namespace Telbevex.MobileMAUI.Popups.SelectPreviousValue
{
    class SelectPreviousValue_VM : BasePopupPage_VM
    {
        private string _SelectedValue;

        public event EventHandler PopupClosed;

        /// <summary>
        /// Event raised when a value has been selected
        /// </summary>
        public event EventHandler ValueHasBeenSelected;

        /// <summary>
        /// This is fixed at construction and decides which kind of stored values LoadAsync fetches.
        /// </summary>
        public TypeOfPreviousValues typeOfPreviousValues { get; private set; }

        public ObservableCollection<string> Values { get; set; } = new();

        public string SelectedValue
        {
            get => _SelectedValue;
            set
            {
                _SelectedValue = value;
                // This fires on every set, including null or a repeat of the current value, and
                // passes null as the EventArgs.
                this.ValueHasBeenSelected?.Invoke(this, null);
            }
        }

        /// <summary>
        /// constructor
        /// </summary>
        public SelectPreviousValue_VM(BasePage_VM parentPage_vm, BaseView_VM parentView_vm, TypeOfPreviousValues typeOfPreviousValues) : base(parentPage_vm, parentView_vm)
        {
            this.typeOfPreviousValues = typeOfPreviousValues;
        }

        /// <summary>
        /// read up to 10 previous values and add them to the ObservableCollection
        /// </summary>
        public async Task LoadAsync()
        {
            // The cast requires the running application to be App.
            var values = await Telbevex.TrafficRouter.MobileAE.PreviousValues.GetValues(((App)App.Current).pipeAE, typeOfPreviousValues, 10);


            // Values is appended to without being cleared first, so calling LoadAsync twice lists
            // each value twice.
            foreach (var value in values)
            {
                this.Values.Add(value);
            }
        }
    }
}
