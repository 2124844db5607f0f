using Telbevex.MobileMAUI.AppWorkflows;
using Telbevex.MobileMAUI.Pages.DetailsActivity;
using Telbevex.MobileMAUI.Views.SubmitActivity;

namespace Telbevex.MobileMAUI.Views
{
    /// <summary>
    /// The activity page's Finalise tab (over SubmitActivity_VM): comments, attachments, e-mail recipients and a button for each state the role may finalise to.
    /// </summary>
    public partial class PersonalActivitySubmitView : ContentView
    {
        /// <summary>
        /// The BindingContext must be a SubmitActivity_VM, and its parent page must be an
        /// ActivityDetails2_VM.
        /// </summary>
        SubmitActivity_VM vm => (SubmitActivity_VM)BindingContext;

        public PersonalActivitySubmitView()
        {
            InitializeComponent();
        }

        async void AttachFile_Tapped(object sender, EventArgs e) => await vm.vm_Attachments.AttachFile();

        async void TakePhoto_Tapped(object sender, EventArgs e) => await vm.vm_Attachments.TakePhoto();

        async void SubmitActionButton_Tapped(object sender, EventArgs e)
        {
            // The tapped button's BindingContext is the destination state chosen. The page goes
            // back only after the change set has been saved.
            await ((ActivityDetails2_VM)vm.parentPage_vm).SaveChangeSet((DestinationStatus_MAUI)((BindableObject)sender).BindingContext);
            await Navigate.GoBack();
        }
    }
}
