using System;
using System.Data.Common;
using System.Linq;
using System.Threading.Tasks;
using Telbevex.Base.Objects;
using Telbevex.Base.Rel;

namespace Telbevex.TrafficRouter.MobileTelbevex
{
    /// <summary>
    /// A set of methods relating to manipulating the "currentUser" from a MobileTelbevex pipeline.
    /// Because we can't put these in the PipelineMobileTelbevex class - we can't put mobile-specific methods there.
    /// 
    /// How to use: "await SomeSetOfFunctions.Go(pipeline, parameters);
    /// </summary>
    public static class ApplyForTeamAccess
    {
        /// <summary>
        /// Send the current user to the server to be able to apply for a team
        /// </summary>
        /// <param name="activation_code">Code of the type that was chosen of APPLY_CODE, BARCODE or MAGICLINK</param>
        /// <returns> APPLY_ACCEPTED if the team accepts automatically the new user </returns>
        /// <returns> APPLY_PENDING if the team needs to manually accept the new user </returns>
        /// <returns> APPLY_REJECTED if the code/barcode/magic link is invalid (team removed/full/etc) </returns>
        public static async Task<Rel_Parent_User.enStatus> Go(PipelineMobileTelbevex pipeline, string activation_code)
        {
            // The user is read before the token refresh, and its id is what the server is asked
            // about.
            var user = pipeline.currentUser;

            // Awaited before the API call, so any refresh finishes before the request is made.
            await pipeline.RefreshTokenIfNeeded();

            // The server's number is cast to enStatus unchecked, so a number with no named member
            // comes back as it is. The third argument is always empty here.
            return (Rel_Parent_User.enStatus)await pipeline.api.ApplyForTeam_GETAsync(user.id, activation_code, "");
        }
    }
}
