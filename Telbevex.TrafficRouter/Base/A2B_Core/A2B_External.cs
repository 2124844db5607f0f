/*
 * Converts external connection and object records from their generated form into the domain types
 * XHighLevelConn, XLowLevelConn, XObj and ObjectHierarchyDetails. Each conversion is a Go overload
 * chosen by argument type, and the list overload calls the single XObj overload once per element.
 * Numeric ids, subtypes, flags and Side are read through .Value and treated as required, while
 * descriptions, markers and other strings pass through as they are. XObj conversion also hands its
 * two attribute collections to A2B_Obj.CopyAtts, each with its own category.
 */
using System;
using Telbevex.Base.Objects;
using Telbevex.Base.External;
using static Telbevex.Base.Objects.DataAtt;
using Telbevex.TrafficRouter.BaseCore;

namespace Telbevex.TrafficRouter.Base.A2B_Core
{
    public static class A2B_External
    {
        #region Go: XHighLevelConn

        /// <summary>
        /// Project, every id, both subtypes and Side go through .Value and are required; the three
        /// descriptions are copied as they are, null included.
        /// </summary>
        public static XHighLevelConn Go(Telbevex_Base_External_XHighLevelConn a)
        {
            return new XHighLevelConn()
            {
                Project = a.Project.Value,
                Component_Description = a.Component_Description,
                Component_id = a.Component_id.Value,
                Component_idSubType = a.Component_idSubType.Value,
                Connector_Description = a.Connector_Description,
                Connector_id = a.Connector_id.Value,
                Connector_idSubType = a.Connector_idSubType.Value,
                HighLevelConnection_id = a.HighLevelConnection_id.Value,
                OppositeComponent_Description = a.OppositeComponent_Description,
                OppositeComponent_id = a.OppositeComponent_id.Value,
                Side = a.Side.Value
            };
        }

        #endregion

        #region Go: XLowLevelConn

        public static XLowLevelConn Go(Telbevex_Base_External_XLowLevelConn a)
        {
            // Adds connection point, wire and low level ids to the high level fields.
            // ConnectorWire_Marker and the descriptions are the only fields copied without .Value.
            return new XLowLevelConn()
            {
                Project = a.Project.Value,
                Component_ConnPnt_HasGroupings = a.Component_ConnPnt_HasGroupings.Value,
                Component_ConnPnt_Description = a.Component_ConnPnt_Description,
                Component_ConnPnt_id = a.Component_ConnPnt_id.Value,
                Component_Description = a.Component_Description,
                Component_id = a.Component_id.Value,
                Component_idSubType = a.Component_idSubType.Value,
                Component_LowLevel_id = a.Component_LowLevel_id.Value,
                ConnectorWire_Description = a.ConnectorWire_Description,
                ConnectorWire_id = a.ConnectorWire_id.Value,
                ConnectorWire_isSingleWire = a.ConnectorWire_isSingleWire.Value,
                ConnectorWire_Marker = a.ConnectorWire_Marker,
                Connector_Description = a.Connector_Description,
                Connector_id = a.Connector_id.Value,
                Connector_idSubType = a.Connector_idSubType.Value,
                HighLevelConnection_id = a.HighLevelConnection_id.Value,
                LowLevelConnection_id = a.LowLevelConnection_id.Value,
                OppositeComponent_ConnPnt_Description = a.OppositeComponent_ConnPnt_Description,
                OppositeComponent_ConnPnt_id = a.OppositeComponent_ConnPnt_id.Value,
                OppositeComponent_Description = a.OppositeComponent_Description,
                OppositeComponent_id = a.OppositeComponent_id.Value,
                Side = a.Side.Value
            };
        }

        #endregion

        /// <summary>
        /// Null gives null and an empty list gives an empty list. A null element becomes a null
        /// entry because the single-item Go returns null for it, and source order is kept.
        /// </summary>
        public static System.Collections.Generic.List<XObj> Go(System.Collections.Generic.IList<Telbevex_Base_External_XObj> a)
        {
           if (a == null)
            {
                return null;
            }

            System.Collections.Generic.List<XObj> o = new System.Collections.Generic.List<XObj>();

            foreach (Telbevex_Base_External_XObj x in a)
            {
                o.Add(Go(x));
            }

            return o;
        }

        public static XObj Go(Telbevex_Base_External_XObj a)
        {
            if (a == null)
            {
                return null;
            }

            XObj o = new XObj();
            o.Project = a.Project.Value;
            o.B = a.B.Value;
            o.C = a.C.Value;
            o.D = a.D;
            o.E = a.E.Value;
            o.id = a.Id.Value;


            o.LocationString = a.LocationString;
            o.TypeString = a.TypeString;
            o.IconString = a.IconString;
            o.LayerString = a.LayerString;
            o.OtherString = a.OtherString;



            // Without a source timestamp, LastModified keeps its default value.
            if (a.LastModified.HasValue)
            {
                o.LastModified = a.LastModified.Value.DateTime;
            }

            // Summary attributes are passed with Category.ExternalSummary and system attributes
            // with Category.System; both calls receive o after its scalar fields are filled.
            A2B_Obj.CopyAtts(o, a.SummaryAtts, Category.ExternalSummary);

            A2B_Obj.CopyAtts(o, a.SystemAtts, Category.System);

            return o;
        }

        #region Go: Telbevex_Base_DataResults_DAD_ObjectHierarchyDetails

        public static Telbevex.Base.DataResults.DAD.ObjectHierarchyDetails Go(Telbevex_Base_DataResults_DAD_ObjectHierarchyDetails a)
        {
            // ids, Description and the two hierarchy strings are assigned as they are; Layer_id,
            // Parent_id and View_id go through .Value and are required.
            return new Telbevex.Base.DataResults.DAD.ObjectHierarchyDetails()
            {
                ids = a.Ids,
                Description = a.Description,
                HierarchyString = a.HierarchyString,
                HierarchyString_NoView = a.HierarchyString_NoView,
                Layer_id = a.Layer_id.Value,
                Parent_id = a.Parent_id.Value,
                View_id = a.View_id.Value,
            };
        }

        #endregion

    }
}
