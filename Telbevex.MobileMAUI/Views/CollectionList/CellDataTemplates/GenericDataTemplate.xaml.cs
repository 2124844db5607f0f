/*
 * Handles taps on list cells: it shows a busy indicator on the item's parent page, animates the
 * tap, and opens ad-hoc activity details for activity-template items.
 */
using System;
using Telbevex.Base.Objects;
using Microsoft.Maui.Controls;
using Telbevex.MobileMAUI.AppWorkflows;
using Telbevex.MobileMAUI.Pages.DetailsActivity;

namespace Telbevex.MobileMAUI.Views.CollectionList.CellDataTemplates
{
    public partial class GenericDataTemplate : DataTemplate
    {
        public GenericDataTemplate()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The sender's BindingContext must be a CollItem_VM with a non-null parentPage_vm, or the
        /// cast or busy update throws outside the try.
        /// </summary>
        private async void OnTapped(object sender, EventArgs e)
        {
            var iv = (VisualElement)sender;

            // Access the item view model instance
            var vm = (CollItem_VM)iv.BindingContext;
            vm.parentPage_vm.Update_Busy_Status(true, "Loading...");
            try
            {
                await VisualElementHelpers.AnimateTap(iv);

                // A null o1 makes this false, so only the animation runs.
                if (vm.o1?.A == ObjTypes.ActivityTemplate)
                {

                    int xo_id = 0;
                    // xo_id stays 0 unless the parent is an ActivityDetails2_VM.
                    if (vm.parentPage_vm is ActivityDetails2_VM vm2)
                        xo_id = vm2._xo_id;
                    await Navigate.ActivityDetails_Adhoc(vm.o1.id, xo_id);
                }
            }
            finally
            {
                // Clears the busy state even if the animation or navigation throws.
                vm.parentPage_vm.Update_Busy_Status(false, "");
            }


        }
    }
}
