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
                if (_SystemAtts == null)
                {
                    _SystemAtts = new List<DataAtt>();
                    _SystemAtts.Add(new DataAtt { id = 1561, B = (int)A, C = Obj.DataAtt.DataTypes.Date,    D = "ReceivedDateTimeTicks", E = Obj.DataAtt.Category.System });
                    _SystemAtts.Add(new DataAtt { id = 1562, B = (int)A, C = Obj.DataAtt.DataTypes.Numeric, D = "ReceivedViaMethod", E = Obj.DataAtt.Category.System });
                    _SystemAtts.Add(new DataAtt { id = 1563, B = (int)A, C = Obj.DataAtt.DataTypes.String,  D = "ReceivedJson", E = Obj.DataAtt.Category.System });
                    _SystemAtts.Add(new DataAtt { id = 1564, B = (int)A, C = Obj.DataAtt.DataTypes.Numeric, D = "ReceivedChangeSetCount", E = Obj.DataAtt.Category.System});
                    _SystemAtts.Add(new DataAtt { id = 1565, B = (int)A, C = Obj.DataAtt.DataTypes.String,  D = "ReceiptJson", E = Obj.DataAtt.Category.System });
                    _SystemAtts.Add(new DataAtt { id = 1566, B = (int)A, C = Obj.DataAtt.DataTypes.Numeric, D = "ReceiptProcessTime", E = Obj.DataAtt.Category.System });
                    _SystemAtts.Add(new DataAtt { id = 1567, B = (int)A, C = Obj.DataAtt.DataTypes.Date,    D = "LocalClientSubmittedTicks", E = Obj.DataAtt.Category.System });
                    _SystemAtts.Add(new DataAtt { id = 1568, B = (int)A, C = Obj.DataAtt.DataTypes.String,  D = "LocalClientUniqueActionId", E = Obj.DataAtt.Category.System });      
                }
                return _SystemAtts;
            }
        }

        public enum ReceivalMethods
        {
            Unspecified = 0,
            DesktopADO = 1,
            DesktopAPI = 2, 
            MobileAPI = 3,
            Other = 99
        }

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
