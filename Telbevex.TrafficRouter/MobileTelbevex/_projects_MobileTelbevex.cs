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
    public static class ProjectAccess
    {
        /// <summary>
        /// Returns LAUNCH or INFO 
        /// </summary>
        public static async Task<string> Go(PipelineMobileTelbevex pipeline, int project_id, int teamTelbevex_id, string deviceDetails, string versionInfo)
        {
            // Offline answers the literal "offline", beside the LAUNCH and INFO the summary names,
            // without refreshing the token or calling the server.
            if (pipeline.ConnMethod == PipelineMobileTelbevex.ConnMethods.OFFLINE)
            {
                return "offline";
            }

            var user = pipeline.currentUser;

            await pipeline.RefreshTokenIfNeeded();

            var result = await pipeline.api.AccessProject_GETAsync(user.id, project_id, teamTelbevex_id, deviceDetails, versionInfo);

            // The server's string is passed through unchecked.
            return result.TheString;
        }
    }
}
