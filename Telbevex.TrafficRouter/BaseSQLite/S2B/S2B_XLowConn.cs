/*
 * Copies low-level external connections between the SQLite XLowConn row and XLowLevelConn. The
 * twelve high-level fields shared with XHighConn come first. They are followed by eleven
 * connection-point and wire fields: component and opposite connection points, the component's
 * low-level id, wire id, description, marker and single-wire flag, and the low-level connection
 * id. Go builds a new object, and GoReverse writes into a row supplied by the caller or into a new
 * one. A field added to either model must be added to both methods, or the round trip will lose
 * it.
 */
using Telbevex.Base.External;
using Telbevex.TrafficRouter.BaseSQLite.SQLiteModels;

namespace Telbevex.TrafficRouter.BaseSQLite.S2B
{
    public static class S2B_XLowConn
    {
        public static XLowLevelConn Go(SQLiteModels.XLowConn sqliteXLowConn)
        {
            // A null row maps to null, so callers must handle a missing connection.
            if (sqliteXLowConn == null) { return null; }

            return new XLowLevelConn
            {
                Component_Description = sqliteXLowConn.Component_Description,
                Component_id = sqliteXLowConn.Component_id,
                Component_idSubType = sqliteXLowConn.Component_idSubType,
                Connector_Description = sqliteXLowConn.Connector_Description,
                Connector_id = sqliteXLowConn.Connector_id,
                Connector_idSubType = sqliteXLowConn.Connector_idSubType,
                HighLevelConnection_id = sqliteXLowConn.HighLevelConnection_id,
                OppositeComponent_Description = sqliteXLowConn.OppositeComponent_Description,
                OppositeComponent_id = sqliteXLowConn.OppositeComponent_id,
                Position = sqliteXLowConn.Position,
                Project = sqliteXLowConn.Project,
                Side = sqliteXLowConn.Side,
                Component_ConnPnt_HasGroupings = sqliteXLowConn.Component_ConnPnt_HasGroupings,
                Component_ConnPnt_Description = sqliteXLowConn.Component_ConnPnt_Description,
                Component_ConnPnt_id = sqliteXLowConn.Component_ConnPnt_id,
                Component_LowLevel_id = sqliteXLowConn.Component_LowLevel_id,
                ConnectorWire_Description = sqliteXLowConn.ConnectorWire_Description,
                ConnectorWire_id = sqliteXLowConn.ConnectorWire_id,
                ConnectorWire_isSingleWire = sqliteXLowConn.ConnectorWire_isSingleWire,
                ConnectorWire_Marker = sqliteXLowConn.ConnectorWire_Marker,
                LowLevelConnection_id = sqliteXLowConn.LowLevelConnection_id,
                OppositeComponent_ConnPnt_Description = sqliteXLowConn.OppositeComponent_ConnPnt_Description,
                OppositeComponent_ConnPnt_id = sqliteXLowConn.OppositeComponent_ConnPnt_id,
            };
        }

        /// <summary>
        /// The row passed in is filled in place and returned as the same instance. Columns not
        /// listed here keep their earlier values, which lets an existing stored row be updated. The
        /// row must not be null when XLowLevelConn is set.
        /// </summary>
        public static SQLiteModels.XLowConn GoReverse(XLowLevelConn XLowLevelConn, SQLiteModels.XLowConn sqliteXLowConn)
        {
            // Returning null here leaves the supplied row as it was.
            if (XLowLevelConn == null) { return null; }

            sqliteXLowConn.Component_Description = XLowLevelConn.Component_Description;
            sqliteXLowConn.Component_id = XLowLevelConn.Component_id;
            sqliteXLowConn.Component_idSubType = XLowLevelConn.Component_idSubType;
            sqliteXLowConn.Connector_Description = XLowLevelConn.Connector_Description;
            sqliteXLowConn.Connector_id = XLowLevelConn.Connector_id;
            sqliteXLowConn.Connector_idSubType = XLowLevelConn.Connector_idSubType;
            sqliteXLowConn.HighLevelConnection_id = XLowLevelConn.HighLevelConnection_id;
            sqliteXLowConn.OppositeComponent_Description = XLowLevelConn.OppositeComponent_Description;
            sqliteXLowConn.OppositeComponent_id = XLowLevelConn.OppositeComponent_id;
            sqliteXLowConn.Position = XLowLevelConn.Position;
            sqliteXLowConn.Project = XLowLevelConn.Project;
            sqliteXLowConn.Side = XLowLevelConn.Side;
            // From here on the columns are specific to low-level connections and follow the same
            // order as in Go.
            sqliteXLowConn.Component_ConnPnt_HasGroupings = XLowLevelConn.Component_ConnPnt_HasGroupings;
            sqliteXLowConn.Component_ConnPnt_Description = XLowLevelConn.Component_ConnPnt_Description;
            sqliteXLowConn.Component_ConnPnt_id = XLowLevelConn.Component_ConnPnt_id;
            sqliteXLowConn.Component_LowLevel_id = XLowLevelConn.Component_LowLevel_id;
            sqliteXLowConn.ConnectorWire_Description = XLowLevelConn.ConnectorWire_Description;
            sqliteXLowConn.ConnectorWire_id = XLowLevelConn.ConnectorWire_id;
            sqliteXLowConn.ConnectorWire_isSingleWire = XLowLevelConn.ConnectorWire_isSingleWire;
            sqliteXLowConn.ConnectorWire_Marker = XLowLevelConn.ConnectorWire_Marker;
            sqliteXLowConn.LowLevelConnection_id = XLowLevelConn.LowLevelConnection_id;
            sqliteXLowConn.OppositeComponent_ConnPnt_Description = XLowLevelConn.OppositeComponent_ConnPnt_Description;
            sqliteXLowConn.OppositeComponent_ConnPnt_id = XLowLevelConn.OppositeComponent_ConnPnt_id;
            
            return sqliteXLowConn;
        }

        /// <summary>
        /// Convenience overload for inserts: it maps into a freshly created row.
        /// </summary>
        public static SQLiteModels.XLowConn GoReverse(XLowLevelConn XLowLevelConn)
        {
            return GoReverse(XLowLevelConn, new SQLiteModels.XLowConn());
        }
    }
}
