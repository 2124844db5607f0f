using System;

namespace Telbevex.Base
{
    public class Team_Checking_History_Record
    {
        public int id;
        public int ai_id; // associated ai
        public int rel_id; // associated relationship (eg AE == ai_id, TAE_id == rel_id) 
        public int teamAE_id; // team aeTeam id
        public int user_id; // user who confirmed the check 
        public int ude_id; // the comment 
        public bool invalidated; // is this still valid

        public int lastModified;
        /// <summary>
        /// Stores enActionPerformed values as an int; because the enum is marked Flags, Passed
        /// combined with Failed is stored as 3.
        /// </summary>
        public int actionPerformed;

        [Flags]
        public enum enActionPerformed
        {
            Passed = 1,
            Failed = 2
        }
    }
}
