/*
 * Rebuilds spreadsheet query results and pivot data from TrafficRouter.BaseCore shapes into the
 * Telbevex.Base types, delegating object, external and tuple parts to A2B_Obj, A2B_External and
 * Helpers. The query-result converter builds each result row from its nested parts and a row-set
 * id. The pivot converters walk a collection of entries and, inside each entry, its data items.
 */
using tr = Telbevex.TrafficRouter.BaseCore;
using b2 = Telbevex.Base.DataResults.SpreadsheetQuery;
using System.Collections.Generic;
using System.Linq;

namespace Telbevex.TrafficRouter.Base.A2B_Core
{
    public static class A2B_SpreadsheetQuery
    {
        public static b2.QueryResults Go(tr.Telbevex_Base_DataResults_SpreadsheetQuery_QueryResults a)
        {
            // There is no null check on a: a null argument throws, and so does a null Xo_ids when
            // ToList runs.
            b2.QueryResults qr = new b2.QueryResults();
            qr.xo_ids = a.Xo_ids.ToList<int>();
            qr.AvailableTemplateAtts = A2B_Obj.Go(a.AvailableTemplateAtts);
            qr.AvailablePlannedTypes = A2B_Obj.Go(a.AvailablePlannedTypes);

            // A missing row list adds no rows to UnorderedResultList.
            if (a.UnorderedResultList != null)
            {
                foreach (var b in a.UnorderedResultList)
                {
                    List<Telbevex.Base.Objects.DataRec> dataRecs = A2B_Obj.Go(b.DataRecs);
                    // Each row is built from the converted Ai, Xo, data records and planned-record
                    // tuples plus Rs_id, which must have a value.
                    var qrr = new b2.QueryRowRecord(A2B_Obj.Go(b.Ai),
                        A2B_External.Go(b.Xo), dataRecs, Helpers.ConvertTupleList(b.Planned_records),
                        b.Rs_id.Value);
                    qr.UnorderedResultList.Add(qrr);
                }
            }

            return qr;
        }

        // going from TR core to B2 lib
        public static b2.ExternalAttributeRow Go(tr.Telbevex_Base_DataResults_SpreadsheetQuery_ExternalAttributeRow a)
        {
            return new b2.ExternalAttributeRow()
            {
                header = a.Header,
                attribs = A2B_External.Go(a.Attribs),
                view = A2B_External.Go(a.View)               
            };
        }

        public static Telbevex.Base.PivotData.PivotEs Go(IEnumerable<tr.Telbevex_Base_PivotData_PivotE> a)
        {
            if (a == null) return null;

            Telbevex.Base.PivotData.PivotEs o = new Telbevex.Base.PivotData.PivotEs();
            foreach (var x in a)
            {
                // Null entries become null elements in the PivotEs collection.
                o.Add(Go(x));
            }

            return o;
        }


       public static Telbevex.Base.PivotData.PivotE Go(tr.Telbevex_Base_PivotData_PivotE a)
       {
            if (a == null) return null;

            Telbevex.Base.PivotData.PivotE o = new Telbevex.Base.PivotData.PivotE();

            o.a = a.A.Value;
            o.b = a.B.Value;
            o.c = a.C.Value;
            // D is copied as is, without .Value, unlike A, B and C.
            o.d = a.D;

            o.EObj_id = a.EObj_id.Value;
            o.Layer_id = a.Layer_id.Value;
            // When Data is null, o.data keeps whatever PivotE's constructor gives it.
            if (    a.Data     != null)
            {
                o.data = new List<Telbevex.Base.PivotData.PivotED>();
                foreach (var x in a.Data)
                {
                    o.data.Add(Go(x));
                }
            }

            return o;
       }

        public static Telbevex.Base.PivotData.PivotED Go(tr.Telbevex_Base_PivotData_PivotED a)
        {
            if (a == null) return null;

            // Depth and V are assigned directly; the ids, data type and category must hold values.
            return new Telbevex.Base.PivotData.PivotED { EObj_id = a.EObj_id.Value, attribute_id = a.Attribute_id.Value, 
                attribDataType = a.AttribDataType.Value,
                category = a.Category.Value,
                depth = a.Depth, v = a.V};
        }
    }
}
