using System;
using System.Linq;
using System.Threading.Tasks;
using static Telbevex.Base.Log;
using Telbevex.Base.Objects;

namespace Telbevex.TrafficRouter.MobileTelbevex
{
    /// <summary>
    /// A set of methods relating to manipulating the "currentUser" from a MobileTelbevex pipeline.
    /// Because we cant put these in the PipelineMobileTelbevex class - we cant put mobile-specific methods there.
    /// 
    /// How to use: "await SomeSetOfFunctions.Go(pipeline, parameters);
    /// </summary>
    public static class DeleteMyAccount
    {
        /// <summary>
        /// Delete the user (adds a new entry to the database)
        /// Anonymize the data
        /// </summary>
        public static async Task Go(PipelineMobileTelbevex pipeline)
        {
            // A null pipeline does nothing and raises no error; a null currentUser still throws at
            // the call below.
            if(pipeline == null) return;

            await pipeline.RefreshTokenIfNeeded();

            await pipeline.api.DeleteMyAccount_GETAsync(pipeline.currentUser.id);
        }
    }

}
