namespace Telbevex.Base.CompositeObjects
{
    /// <summary>
    /// Anticipated uses for this class would be:
    /// 1/
    ///    1/ "Describe your current project location"
    ///    2/ Send - which will break out into 2/a & 2/b & 2/c & 2/d
    ///       2/a Navigate somewhere new --> latest DataChangeSet should return the same results as original DataChangeSet sent, or new project will fail to load
    ///       2/b simulate on
    ///       2/c simulate off
    ///       2/d submit
    ///    
    /// 2/
    ///  When there are multiple responses from the server, and where there is an issue detected in the client, and we wish to resolve, but which are asynchronous
    ///  this will save creating duplicates 
    ///  (e.g. datachanges emails might not synchronously execute while we've gone back into requests for a new project, and so will not use this class)
    /// </summary>
    public class BasePayload
    {
        /// <summary>
        /// AddRemoveColsParameter and any other derived payload inherit these members. Renaming one
        /// changes the JSON those types produce.
        /// </summary>
        public int untrusted_user_id { get; set; }
        public int proj_id { get; set; }
        public int teamTelbevex_id { get; set; }

        /// <summary>
        /// The client-side ticks and action id pair with the server-side values below. This lets
        /// several asynchronous responses be matched back to the request that raised them.
        /// </summary>
        public long LocalClientSubmittedTicks { get; set; }
        public string LocalClientUniqueActionId { get; set; }
        public long ServerReceivedTicks { get; set; }
        public string ServerUniqueActionId { get; set; }
    }
}
