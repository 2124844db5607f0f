/*
 * Pairs IdD with the date, user id and user name of the last modification; those three may be
 * null.
 */
using System;

namespace Telbevex.Base.CompositeObjects
{
    public class ActivityDataRecHistory
    {
        public int IdD { get; set; }

        public DateTime? LastModified_Date { get; set; }
        public int? LastModified_UserId { get; set; }
        public string LastModified_User { get; set; }

    }
}
