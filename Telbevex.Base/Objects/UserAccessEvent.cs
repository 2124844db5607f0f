/*
 * Exposes an access event's message and last-modified date from two cached system attributes. It
 * also exposes a Date string formatted from that date.
 */
using System;
using System.Collections.Generic;


namespace Telbevex.Base.Objects
{
    public class UserAccessEvent : Obj
    {
        public enum SysAttIdx
        {
            UserMessage,
            DateLastModified
        }

        public override ObjTypes A { get { return ObjTypes.UserAccessEvent; } }

        /// <summary>
        /// Returns null when the attribute has no DataRec.
        /// </summary>
        public DateTime? DateLastModified
        {
            get
            {
                return SystemAtts[(int)SysAttIdx.DateLastModified].DataRec?.vDate();
            }
        }

        public string UserMessage
        {
            get
            {
                return SystemAtts[(int)SysAttIdx.UserMessage].DataRec?.vString();
            }
        }

        /// <summary>
        /// The order matches SysAttIdx: UserMessage is at 0 (id 1361) and DateLastModified at 1 (id
        /// 1362).
        /// </summary>
        public override List<DataAtt> SystemAtts
        {
            get
            {
                if (_SystemAtts == null)
                {
                    _SystemAtts = new List<DataAtt>();
                    _SystemAtts.Add(new DataAtt { id = 1361, B = (int)this.A, C = DataAtt.DataTypes.String, D = "UserMessage", E = DataAtt.Category.System });
                    _SystemAtts.Add(new DataAtt { id = 1362, B = (int)this.A, C = DataAtt.DataTypes.Date, D = "DateLastModified", E = DataAtt.Category.System });

                }
                return _SystemAtts;
            }
        }

        /// <summary>
        /// Gives the long date text in the current culture, or null when no date is stored.
        /// </summary>
        public string Date
        {
            get
            {
                return DateLastModified?.ToLongDateString();
            }
        }
    }
}
