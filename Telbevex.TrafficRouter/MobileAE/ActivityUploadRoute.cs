using Telbevex.Base.Business;
using Helpers = Telbevex.Base.Helpers;
using Telbevex.Base.CompositeObjects;
using Telbevex.Base.CompositeObjects.Tuples;
using Telbevex.Base;
using Telbevex.TrafficRouter.Base.A2B_Core;
using Telbevex.TrafficRouter.Base;
using Telbevex.TrafficRouter.BaseCore;
using Telbevex.TrafficRouter.BaseSQLite;
using Telbevex.TrafficRouter.BaseSQLite.S2B;
using Telbevex.TrafficRouter.BaseSQLite.SQLiteFunctionLibrary;
using Telbevex.TrafficRouter.BaseSQLite.SQLiteModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using static Telbevex.Base.TelbevexConstants;

namespace Telbevex.TrafficRouter.MobileAE
{
    /// <summary>
    /// Steps run in order: build the payload, upload it, then log the result and delete the
    /// changeset.
    /// </summary>
    public static class ActivityUploadRoute
    {
        /// <summary>
        /// FullLoad must run first, because the [Ignore] lists on csm are empty until it fills
        /// them.
        /// </summary>
        public static async Task<ChangeSetPayload> Step1_GetPayloadForChangeset(PipelineMobileAE pipeline, ChangeSetForMobile csm)
        {
            // Fetch required items for that changeset:
            await ChangeSetFunctions.FullLoad(pipeline.db2.db, csm);

            // Copy to new strongly-typed structure:
            ChangeSet oneRecord = S2B_ChangeSet.Go(csm);
            // The user id always comes from the current user, whatever the changeset held.
            oneRecord.User_id = pipeline.currentUser.id;
            List<ChangeSet> records = new List<ChangeSet>() { oneRecord };

            // Step 2; Create file addition object for us in the next step:
            List<FileAddition> fileAdditions = null;
            // fileAdditions stays null, not empty, when there are no files.
            if (csm.FileAdditions != null && csm.FileAdditions.Count > 0)
            {
                fileAdditions = new List<FileAddition>();
                foreach (var fa in csm.FileAdditions)
                {
                    fileAdditions.Add(S2B_ChangeSet.Go(fa));
                }
            }

            // Step 3; Parse the email addresses into a list, if they wanted to notify somebody:
            List<string> emails = null;
            if (csm.IncludedEmailSubscriptions != null)
            {
                // The split does not trim. "a, b" gives "a" and " b", and an empty Value gives one
                // empty string.
                emails = csm.IncludedEmailSubscriptions.Value.Split(',').ToList();
            }

            // Step 4; Create an upload request payload with a list of zero or more changesets in the list:
            ChangeSetPayload.enSpecialCircumstances enSpecialCircumstances = ChangeSetPayload.enSpecialCircumstances.Normal;
            // Team-access roles send their team id, and project-access roles send -1. A role with
            // neither sends 0. The team check runs first, so a role with both access types sends
            // the team id.
            int team_id_limiter = 0;
            TelbevexRoles role = pipeline.telbevexCaptu.team_user.GetRole();
            if (TelbevexConstants.HasTeamAccess(role))
            {
                team_id_limiter = pipeline.telbevexCaptu.team.id;
            }
            else if (TelbevexConstants.HasProjectAccess(role))
            {
                team_id_limiter = -1; // Meaning "null"
            }
            // Log_filename pairs the current ticks with a random number, so two payloads built in
            // the same tick still get different names.
            ChangeSetPayload payload = new ChangeSetPayload()
            {
                proj_id = pipeline.telbevexCaptu.project.id,
                teamTelbevex_id = team_id_limiter,
                untrusted_user_id = pipeline.currentUser.id,
                ChangeSets = records,
                Emails = emails,
                EmailSubject = "",
                SpecialCircumstances = enSpecialCircumstances,
                ude_systemComments = "",
                ude_userComments = csm.UserComments,
                ude_fileAdditions = fileAdditions,
                Log_filename = $"payload_{DateTime.Now.Ticks}_{Helpers.GetRandomNumber()}",
            };

            // Step 5; Return the payload:
            return payload;
        }

        public static async Task<TrafficRouterCallInfo> Step2_Upload(PipelineMobileAE pipeline, ChangeSetPayload payload)
        {
            // The token is refreshed before the upload so a long upload does not start on an
            // expired token.
            await pipeline.RefreshTokenIfNeeded();

            // Serialize the payload for upload.
            string payloadJson = payload.SerializeToJson();

            // Run the upload on a background thread, because it can take a long time.
            var result = await Task.Run(() => pipeline.api.ReceivePayload_POSTAsync(payloadJson));

            // Only call info comes back. The changeset is left in place until Step3 runs.
            return A2B_TrafficRouterCallInfo.Go(result);
        }

        /// <summary>
        /// Runs for both success and failure. Either way the changeset is deleted, so a failed
        /// upload is not retried on its own.
        /// </summary>
        public static async Task<ChangeSetTransaction> Step3_ChangeSetCompleted(PipelineMobileAE pipeline, ChangeSetForMobile csm, 
            int transaction_id, ChangeSetForMobile.UploadStatuses finalStatus, string message)
        {
            // Create a transaction log; So it can all show up as a successful or failed sync in ChangesetManagement:
            var transactionLog = new ChangeSetTransaction()
            {
                Activity_id = csm.Activity_id,
                Activity_Description = csm.Activity_Description,
                TransactionId = transaction_id,
                UploadStatus = finalStatus,
                DateTimeTicks = DateTime.Now.Ticks,
                Message = message,
            };
            // The log row is written before the delete. If this insert throws, the changeset stays
            // and syncs again.
            await pipeline.db2.db.InsertAsync(transactionLog);

            // Delete this row from the database (using a background thread), so it doesn't sync again:
            await Task.Run(() => ChangeSetFunctions.DeleteChangeSet(pipeline.db2.db, csm));

            // Return the transactionLog:
            return transactionLog;
        }
    }
}
