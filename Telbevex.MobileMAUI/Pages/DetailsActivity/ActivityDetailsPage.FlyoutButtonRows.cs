/*
 * Receives an optional "uid" navigation query value into SelectUid and exposes the binding context
 * as the view model. It also builds the collection view's rows in code: each row is a flyout
 * button with a tap handler, enabled according to its item's vm_View.IsValid.
 */
namespace Telbevex.MobileMAUI.Pages.DetailsActivity
{
    [QueryProperty(nameof(SelectUid), "uid")]
    public partial class ActivityDetailsPage : BaseContentPage
    {
        #region Fields
        /// <summary>
        /// Stays null unless navigation supplies a "uid" query value.
        /// </summary>
        int? _selectUid = null;
        #endregion

        #region Properties
        public int? SelectUid
        {
            get { return _selectUid; }
            set { _selectUid = value; }
        }

        /// <summary>
        /// Yields null instead of throwing when the BindingContext is not a DetailsActivity_VM.
        /// </summary>
        public DetailsActivity_VM vm_ActivityDetails => this.BindingContext as DetailsActivity_VM;

        #endregion

        #region Constructor
        public ActivityDetailsPage()
        {
            InitializeComponent();



            // The factory runs once for each row created, so each row gets its own recognizer, all
            // wired to the same page handler.
            collectionview.ItemTemplate = new Microsoft.Maui.Controls.DataTemplate(() =>
            {
                Telbevex.MobileMAUI.Views.DetailsFlyout.DetailsFlyoutButton NewRow = new Telbevex.MobileMAUI.Views.DetailsFlyout.DetailsFlyoutButton();

                Microsoft.Maui.Controls.TapGestureRecognizer tapGesture = new Microsoft.Maui.Controls.TapGestureRecognizer();
                tapGesture.Tapped += TapGestureRecognizer_Tapped;
                NewRow.GestureRecognizers.Add(tapGesture);

                // The path resolves against each row's own item.
                NewRow.SetBinding(Microsoft.Maui.Controls.VisualElement.IsEnabledProperty, new Microsoft.Maui.Controls.Binding("vm_View.IsValid"));
                return NewRow;
            });
        }
        #endregion
    }
}
