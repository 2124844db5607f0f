/*
 * Obj subclass that adds activity and sequence ids, modification ticks, and text for attached file
 * ids, team and user. ToDebugString appends these fields on a second line after Obj's.
 */
namespace Telbevex.TrafficRouter.BaseSQLite.SQLiteModels
{
    using System;

    public class UserDrivenEvent : Obj
    {
        public int Activity_id { get; set; }
        public int Sequence_on_Activity { get; set; }
        public long DateLastModifiedTicks { get; set; }

        public string AttachedFile_ids { get; set; }
        public string Team { get; set; }
        public string User { get; set; }
        public override string ToDebugString()
        {
            return base.ToDebugString() + "..." + Environment.NewLine + $"... Activity_id: {Activity_id}, Sequence_on_Activity: {Sequence_on_Activity}, DateLastModified: {DateLastModifiedTicks}, AttachedFile_ids: {AttachedFile_ids}, Team: {Team}, User: {User}";
        }
    }
}
