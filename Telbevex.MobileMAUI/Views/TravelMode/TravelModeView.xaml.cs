namespace Telbevex.MobileMAUI.Views.TravelMode
{
    /// <summary>The dashboard's Travel Mode tab: the last sync, and the buttons that prepare, start and end travel mode.</summary>
    public partial class TravelModeView : ContentView
    {
        public TravelModeView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each handler casts BindingContext to TravelMode_VM, so any other binding context makes
        /// the tap throw.
        /// </summary>
        private async void Prepare_Tapped(object sender, EventArgs e) => await ((TravelMode_VM)BindingContext).PrepareForTravel();

        /// <summary>
        /// async void is needed to match the event signature. An exception from the view model is
        /// not returned to the caller.
        /// </summary>
        private async void Start_Tapped(object sender, EventArgs e) => await ((TravelMode_VM)BindingContext).StartTravelMode();

        private async void End_Tapped(object sender, EventArgs e) => await ((TravelMode_VM)BindingContext).EndTravelMode();
    }
}
