/*
 * Handles taps on items of a carousel of attachments. A tap on a removable item deletes its view
 * model from the carousel's Attachments collection and recomputes FilesVisible. A tap on an item
 * opens it, either in a file-attachment popup or through the item's own OpenFile.
 */
using System;
using System.Collections.Generic;
using System.Net.Http.Headers;

using Microsoft.Maui.Controls;
using Microsoft.Maui.Storage;
using Microsoft.Maui.Graphics;

using CommunityToolkit.Maui;


namespace Telbevex.MobileMAUI.Views.Attachments
{
    /// <summary>
    /// This ContentView lists the attached files, each shown with a
    /// preview, its caption and its size.
    /// </summary>
    public partial class AttachmentsCarouselView
    {
        public AttachmentsCarouselView() => InitializeComponent();

        private void OnRemoveButtonTapped(object sender, EventArgs e)
        {
            if (sender is Grid SelectedGrid)
            {
                // The as-cast gives null for any other item type, so nothing is removed, but
                // FilesVisible is still recomputed below.
                CarouselItemChangeSet_VM    ICarouselItemChangeSet_VM   = SelectedGrid.BindingContext as CarouselItemChangeSet_VM;
                // A direct cast, so this throws if the view's BindingContext is not an
                // AttachmentsCarousel_VM.
                AttachmentsCarousel_VM      IAttachmentsCarousel_VM     = (AttachmentsCarousel_VM)BindingContext;
                if (ICarouselItemChangeSet_VM is not null)
                {
                    IAttachmentsCarousel_VM.Attachments.Remove(ICarouselItemChangeSet_VM);
                }
                // Removing the only remaining item leaves Count at 0, which hides the files.
                IAttachmentsCarousel_VM.FilesVisible = (IAttachmentsCarousel_VM.Attachments.Count > 0);
            }
        }

        private async void OnTapGestureRecognizerTapped(object sender, EventArgs e)
        {
            if (sender is Grid SelectedGrid)
            {
                // CarouselItemObj_VM is tested first, so a context matching both types takes the
                // popup path.
                if (SelectedGrid.BindingContext is CarouselItemObj_VM ICarouselItemObj_VM)
                {
                    await AppWorkflows.OpenPopup.FileAttachment(ICarouselItemObj_VM.parentPage_vm, new FileAttachment_VM(ICarouselItemObj_VM.parentPage_vm, ICarouselItemObj_VM._file));
                }
                else if (SelectedGrid.BindingContext is CarouselItemBase_VM ICarouselItemChangeSet_VM)
                {
                    await ICarouselItemChangeSet_VM.OpenFile();
                }
            }
        }
    }
}
