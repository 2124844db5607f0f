/*
 * Picks the DataTemplate for a details tab by reading the Context value of a DetailsTabItem_VM and
 * returning the matching template property. The templates are plain settable properties, so they
 * must be assigned before MAUI asks the selector for a template. OnSelectTemplate only reads them
 * and keeps no other state.
 */
using Microsoft.Maui.Controls;
using Telbevex.MobileMAUI.Views.DetailsFlyout;

namespace Telbevex.MobileMAUI.Pages.DetailsActivity
{
    public class ActivityDetailsDataTemplateSelector : DataTemplateSelector
    {
        #region ------ Properties -------
        /// <summary>
        /// Each template property is returned exactly as set, so if one is left unassigned, tabs
        /// whose context maps to it get null.
        /// </summary>
        public DataTemplate ActivitySummaryTemplate { get; set; }
        public DataTemplate ActivityDataTemplate { get; set; }
        public DataTemplate ActivityFilesTemplate { get; set; }
        public DataTemplate ActivityHistoryTemplate { get; set; }
        public DataTemplate ActivityRaiseAdhocTemplate { get; set; }
        public DataTemplate ActivitySubmitTemplate { get; set; }
        public DataTemplate DADSummaryTemplate { get; set; }
        public DataTemplate DADDataTemplate { get; set; }
        public DataTemplate DADAttachmentsTemplate { get; set; }
        public DataTemplate DADConnectionsTemplate { get; set; }
        public DataTemplate DADRelationshipsTemplate { get; set; }
        public DataTemplate DADContainedChildrenTemplate { get; set; }
        public DataTemplate DADRelatedActivitiesTemplate { get; set; }
        public DataTemplate DADRaiseAdhocTemplate { get; set; }
        public DataTemplate GeoPositionTemplate { get; set; }
        #endregion

        #region ------- Methods -------
        /// <summary>
        /// MAUI calls this for each item it displays. The container argument is never read, so the
        /// choice depends only on the item's Context value.
        /// </summary>
        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // An item that is not a DetailsTabItem_VM, including a null item, skips the switch and
            // gets null.
            if (item is DetailsTabItem_VM)
            {
                switch (((DetailsTabItem_VM)item).Context)
                {
                    case DetailsTabItem_VM.Contexts.ActivitySummary:
                        return ActivitySummaryTemplate;
                    case DetailsTabItem_VM.Contexts.ActivityData:
                        return ActivityDataTemplate;
                    case DetailsTabItem_VM.Contexts.ActivityFiles:
                        return ActivityFilesTemplate;
                    case DetailsTabItem_VM.Contexts.ActivityHistory:
                        return ActivityHistoryTemplate;
                    case DetailsTabItem_VM.Contexts.ActivitySubmit:
                        return ActivitySubmitTemplate;
                    // The enum member is named ActivityRaiseNewAdhoc, but it maps to
                    // ActivityRaiseAdhocTemplate.
                    case DetailsTabItem_VM.Contexts.ActivityRaiseNewAdhoc:
                        return ActivityRaiseAdhocTemplate;
                    case DetailsTabItem_VM.Contexts.DADSummary:
                        return DADSummaryTemplate;
                    case DetailsTabItem_VM.Contexts.DADData:
                        return DADDataTemplate;
                    case DetailsTabItem_VM.Contexts.DADAttachments:
                        return DADAttachmentsTemplate;
                    case DetailsTabItem_VM.Contexts.DADConnections:
                        return DADConnectionsTemplate;
                    case DetailsTabItem_VM.Contexts.DADRelationships1:
                        return DADRelationshipsTemplate;
                    // Contained components and contained connectors share one template, so
                    // DADContainedChildrenTemplate has to display both kinds of children.
                    case DetailsTabItem_VM.Contexts.DADContainedComponents:
                    case DetailsTabItem_VM.Contexts.DADContainedConnectors:
                        return DADContainedChildrenTemplate;
                    case DetailsTabItem_VM.Contexts.DADRelatedActivities:
                        return DADRelatedActivitiesTemplate;
                    case DetailsTabItem_VM.Contexts.DADRaiseAdhoc:
                        return DADRaiseAdhocTemplate;
                    case DetailsTabItem_VM.Contexts.GeoPosition:
                        return GeoPositionTemplate;
                    // Any Context value without a case here breaks out of the switch and reaches
                    // the null return below.
                    default:
                        break;
                }
            }
            // Null is the result for every item that no case above matched.
            return null;
        }
        #endregion
    }
}
