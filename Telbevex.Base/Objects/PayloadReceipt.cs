/*
 * Defines the receipt object as eight system attributes of date, numeric and string types, built
 * once and then cached. SysAttIdx gives each attribute's position in that list. ReceivalMethods
 * lists named numeric codes with explicit values.
 */
using System;
using System.Collections.Generic;

namespace Telbevex.Base.Objects
{
    public class PayloadReceipt : Obj
    {
        public override ObjTypes A { get { return ObjTypes.PayloadReceipt; } }

        public override List<DataAtt> SystemAtts 
        { 
            get 
            {
                // The ids run from 1561 to 1568 in the same order as SysAttIdx, so
                // SysAttIdx.ReceiptJson (4) reaches id 1565. Inserting an entry anywhere but the
                // end shifts every later index.
                if (_SystemAtts == null)
                {
                    _SystemAtts = new List<DataAtt>();
                    _SystemAtts.Add(new DataAtt { id = 1561, B = (int)A, C = DataAtt.DataTypes.Date,    D = "ReceivedDateTimeTicks", E = DataAtt.Category.System });
                    _SystemAtts.Add(new DataAtt { id = 1562, B = (int)A, C = DataAtt.DataTypes.Numeric, D = "ReceivedViaMethod", E = DataAtt.Category.System });
                    _SystemAtts.Add(new DataAtt { id = 1563, B = (int)A, C = DataAtt.DataTypes.String,  D = "ReceivedJson", E = DataAtt.Category.System });
                    _SystemAtts.Add(new DataAtt { id = 1564, B = (int)A, C = DataAtt.DataTypes.Numeric, D = "ReceivedChangeSetCount", E = DataAtt.Category.System});
                    _SystemAtts.Add(new DataAtt { id = 1565, B = (int)A, C = DataAtt.DataTypes.String,  D = "ReceiptJson", E = DataAtt.Category.System });
                    _SystemAtts.Add(new DataAtt { id = 1566, B = (int)A, C = DataAtt.DataTypes.Numeric, D = "ReceiptProcessTime", E = DataAtt.Category.System });
                    _SystemAtts.Add(new DataAtt { id = 1567, B = (int)A, C = DataAtt.DataTypes.Date,    D = "LocalClientSubmittedTicks", E = DataAtt.Category.System });
                    _SystemAtts.Add(new DataAtt { id = 1568, B = (int)A, C = DataAtt.DataTypes.String,  D = "LocalClientUniqueActionId", E = DataAtt.Category.System });      
                }
                return _SystemAtts;
            }
        }

        /// <summary>
        /// The values are explicit and leave a gap between MobileAPI (3) and Other (99), so
        /// reordering the members does not change their numbers.
        /// </summary>
        public enum ReceivalMethods
        {
            Unspecified = 0,
            DesktopADO = 1,
            DesktopAPI = 2, 
            MobileAPI = 3,
            Other = 99
        }

        /// <summary>
        /// These are positions, not ids: each member's ordinal is the list index of the attribute
        /// of the same name.
        /// </summary>
        public enum SysAttIdx
        { 
            ReceivedDateTimeTicks,      
            ReceivedViaMethod,
            ReceivedJson,       
            ReceivedChangeSetCount,
            ReceiptJson,
            ReceiptProcessTime,
            LocalClientSubmittedTicks,
            LocalClientUniqueActionId,
        }
    }
}
