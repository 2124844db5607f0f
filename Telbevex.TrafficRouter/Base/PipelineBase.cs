/*
 * Abstract base for pipelines. It fixes the auth and connection method at construction and holds
 * the shared sign-in state (IsSignedIn, Step1Log, currentUser, Root) that subclasses update.
 * Subclasses supply sign-in, sign-out and the numbered steps; the SQL settings are not read here.
 */
using Telbevex.Base.Objects;
using Telbevex.TrafficRouter.BaseCore;
using System.Threading.Tasks;

namespace Telbevex.TrafficRouter.Base
{
    public abstract class PipelineBase
    {
        //--------------------------------------------------
        #region Static
        public enum AuthMethods
        {
            AzureB2CWithMSAL,
            ActiveDirectory,
            SQL,
            SQLite,
            /// <summary>
            /// Cloud and Offline are aliases with the same numeric values as AzureB2CWithMSAL and
            /// SQLite, so comparisons treat them as identical.
            /// </summary>
            Cloud = AzureB2CWithMSAL,
            Offline = SQLite
        }
        public enum ConnMethods
        {
            API,
            ADO,
            SQLite,
            /// <summary>
            /// Both spellings alias SQLite.
            /// </summary>
            Offline = SQLite,
            OFFLINE = SQLite
        }
        #endregion

        public User currentUser { get; set; } = null;
        public Root Root { get; protected set; } = null;
        public Telbevex.Base.DebugConstants debugConstants { get; set; } = new Telbevex.Base.DebugConstants();
        public bool IsSignedIn { get; protected set; } = false;
        public string Step1Log { get; set; }

        public string SQLServer { get; set; }
        public string SQLDatabase { get; set; }
        public string SQLPass { get; set; }
        public string SQLUser { get; set; }
        public bool SQLUseTrusted { get; set; }


        /// <summary>
        /// The private setters mean the methods chosen in the constructor stay fixed for the
        /// pipeline's lifetime.
        /// </summary>
        public AuthMethods AuthMethod { get; private set; }
        public ConnMethods ConnMethod { get; private set; }
        public DbConnInfo.Category DataSourceCategory { get; set; }
        public bool UserDetailsAvailableViaThisPipe { get; set; }

        public abstract Task SignOut();
        public abstract Task Step1to4_SignIn(Telbevex.MSALInterop.Auth auth);
        protected abstract Task Step4_FetchUserDetailsFromTelbevexMaster();
        protected abstract Task Step2_OpenPipeAndVersionCheck();
        protected abstract Task Step3_LoadRoot();

        public PipelineBase(AuthMethods authMethod, ConnMethods connMethod, DbConnInfo.Category dataSourceCategory)
        {
            AuthMethod = authMethod;
            ConnMethod = connMethod;
            DataSourceCategory = dataSourceCategory;
        }

        /// <summary>
        /// Empty by default; a subclass can override it to capture log text.
        /// </summary>
        public virtual void WriteToLog(string s)
        {
        }
    }
}
