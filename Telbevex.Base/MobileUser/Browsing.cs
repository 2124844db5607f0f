namespace Telbevex.Base.MobileUser
{
    public static class Browsing
    {
        #region Enums

        /// <summary>
        /// Several members are aliases sharing a value; Activity_History,
        /// OfflineActivityUserDrivenEvents and ActivityHistory are all 4. A switch cannot list two
        /// of them, and ToString of an aliased value may print any of its names. Value 9 has no
        /// member.
        /// </summary>
        public enum BrowseContexts
        {
            /// <summary>
            /// Only to be used as a contextless default, or exception.
            /// </summary>
            NotDefined = 0,
            /// <summary>List of available assigned activities</summary>
            AssignedActivities = 1,
            /// <summary>List of adhocs raised in context to search</summary>
            RaiseAdhocs = 2,
            /// <summary>Allows browsing of available simrefs, which live in same folders as pdfsetc</summary>
            SimRefFiles = 3,
            /// <summary>Row items opened from Recent Activity Status list view.</summary>
            ActivityHistory = 4,
            /// <summary>List of available flagged activities</summary>
            FlaggedActivities = 5,
            /// <summary>List of available recent and past assigned activities with filters</summary>
            RecentWorkHistory_Mine = 6,
            /// <summary>Activities associated with selected activities(by Activity ID)</summary>
            RelatedActivities = 7,
            /// <summary>List of available recent and past assigned activities with filters for the user's team</summary>
            RecentWorkHistory_Team = 8,
            /// <summary>Context launched from search bar/set from search bar only</summary>
            RaiseAdhocForDadObject = 10,
            /// <summary> Opened from global search activities list view.</summary>
            SearchResultsActivities = 11,
            /// <summary> Opened from global search external docs list view.</summary>
            SearchResultsExternal = 12,
            /// <summary>
            /// Aliases follow their targets, so renumbering a target renumbers its aliases too.
            /// </summary>
            Unknown = NotDefined,
            Activity_History = ActivityHistory,
            OfflineActivityUserDrivenEvents = ActivityHistory,
            OfflineXObjRelatedFilesForSimObject = SimRefFiles,
            OnlineXObjRelatedActivitiesForSimObject = RelatedActivities,
            Templates = RaiseAdhocForDadObject,
            OnlineActivityTemplateDirectory = RaiseAdhocForDadObject,
            SearchResults_Activities = SearchResultsActivities,
            SearchResults_Components = SearchResultsExternal,
        }
        #endregion //Enums
    }
}
