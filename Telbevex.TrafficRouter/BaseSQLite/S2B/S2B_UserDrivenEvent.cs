/*
 * Converts user-driven events between the SQLite row and the base UserDrivenEvent object. Go
 * builds the object from the stored type code and copies its fields. GoReverse writes the fields
 * back and attaches the row to its owning activity, using the activity id and position the caller
 * passes in.
 */
using System.Threading.Tasks;
using Telbevex.Base.Objects;

namespace Telbevex.TrafficRouter.BaseSQLite.S2B
{
    public static class S2B_UserDrivenEvent
    {
        public static async Task<UserDrivenEvent> Go(SQLiteModels.UserDrivenEvent sqliteUserDrivenEvent)
        {
            if (sqliteUserDrivenEvent == null) { return null; }

            // The instance comes from the stored A type code and is cast to UserDrivenEvent; an
            // unknown code yields null, which the next check returns.
            UserDrivenEvent uds = (UserDrivenEvent)UserDrivenEvent.ObjFromType((ObjTypes)sqliteUserDrivenEvent.A);

            if (uds == null) { return null; }

            uds.B = sqliteUserDrivenEvent.B;
            uds.C = sqliteUserDrivenEvent.C;
            uds.D = sqliteUserDrivenEvent.D;
            // E is stored as an int and restored as a Category value.
            uds.E = (UserDrivenEvent.Category)sqliteUserDrivenEvent.E;
            uds.id = sqliteUserDrivenEvent.id;
            uds.DateLastModifiedTicks = sqliteUserDrivenEvent.DateLastModifiedTicks;
            uds.Team = sqliteUserDrivenEvent.Team;
            uds.User = sqliteUserDrivenEvent.User;

            return uds;
        }

        /// <summary>
        /// Activity_id and Seq are not part of the event object, so the caller supplies them to
        /// place the row within its activity.
        /// </summary>
        public static SQLiteModels.UserDrivenEvent GoReverse(UserDrivenEvent TelbevexObj, int Activity_id, int Seq)
        {
            if (TelbevexObj == null) { return null; }

            SQLiteModels.UserDrivenEvent sqlUserDrivenEvent = new SQLiteModels.UserDrivenEvent();

            sqlUserDrivenEvent.A = (int)TelbevexObj.A;
            sqlUserDrivenEvent.B = TelbevexObj.B;
            sqlUserDrivenEvent.C = TelbevexObj.C;
            sqlUserDrivenEvent.D = TelbevexObj.D;

            sqlUserDrivenEvent.E = (int)TelbevexObj.E;
            sqlUserDrivenEvent.id = TelbevexObj.id;
            sqlUserDrivenEvent.DateLastModifiedTicks = TelbevexObj.DateLastModifiedTicks;
            sqlUserDrivenEvent.Team = TelbevexObj.Team;
            sqlUserDrivenEvent.User = TelbevexObj.User;

            // Each attached BlobFile is passed one at a time to S2B_BlobFile.GoReverse_External;
            // no files are stored in the returned event row.
            if (TelbevexObj.Files != null)
            {
                foreach (BlobFile bf in TelbevexObj.Files)
                {
                    S2B_BlobFile.GoReverse_External(bf);
                }
            }

            sqlUserDrivenEvent.Activity_id = Activity_id;      //SQLite handles  FK
            sqlUserDrivenEvent.Sequence_on_Activity = Seq;   //SQLite handles this sequence within  UDS

            return sqlUserDrivenEvent;
        }
    }
}
