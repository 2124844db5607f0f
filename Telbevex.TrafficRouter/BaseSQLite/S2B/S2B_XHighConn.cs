/*
 * Copies high-level external connections field by field between the SQLite XHighConn row and
 * XHighLevelConn. All twelve fields go across unchanged in both directions: the component,
 * connector and opposite-component ids and descriptions, the subtypes, the connection id,
 * position, project and side. GoReverse can fill an existing row so that an update keeps the row's
 * other columns. Its one-argument form fills a new row instead.
 */
using Telbevex.Base.External;
using Telbevex.TrafficRouter.BaseSQLite.SQLiteModels;

namespace Telbevex.TrafficRouter.BaseSQLite.S2B
{
    public static class S2B_XHighConn
    {
        public static XHighLevelConn Go(SQLiteModels.XHighConn sqliteXHighConn)
        {
            // A null row maps to null.
            if (sqliteXHighConn == null) { return null; }

            return new XHighLevelConn
            {
                Component_Description = sqliteXHighConn.Component_Description,
                Component_id = sqliteXHighConn.Component_id,
                Component_idSubType = sqliteXHighConn.Component_idSubType,
                Connector_Description = sqliteXHighConn.Connector_Description,
                Connector_id = sqliteXHighConn.Connector_id,
                Connector_idSubType = sqliteXHighConn.Connector_idSubType,
                HighLevelConnection_id = sqliteXHighConn.HighLevelConnection_id,
                OppositeComponent_Description = sqliteXHighConn.OppositeComponent_Description,
                OppositeComponent_id = sqliteXHighConn.OppositeComponent_id,
                Position = sqliteXHighConn.Position,
                Project = sqliteXHighConn.Project,
                Side = sqliteXHighConn.Side
            };
        }

        /// <summary>
        /// The given row is changed in place and returned as the same instance, so callers that
        /// update a stored row should pass that row here. It must not be null when XHighLevelConn
        /// is set.
        /// </summary>
        public static SQLiteModels.XHighConn GoReverse(XHighLevelConn XHighLevelConn, SQLiteModels.XHighConn sqliteXHighConn)
        {
            // With a null connection the given row is left untouched, and null is returned instead
            // of the row.
            if (XHighLevelConn == null) { return null; }

            sqliteXHighConn.Component_Description = XHighLevelConn.Component_Description;
            sqliteXHighConn.Component_id = XHighLevelConn.Component_id;
            sqliteXHighConn.Component_idSubType = XHighLevelConn.Component_idSubType;
            sqliteXHighConn.Connector_Description = XHighLevelConn.Connector_Description;
            sqliteXHighConn.Connector_id = XHighLevelConn.Connector_id;
            sqliteXHighConn.Connector_idSubType = XHighLevelConn.Connector_idSubType;
            sqliteXHighConn.HighLevelConnection_id = XHighLevelConn.HighLevelConnection_id;
            sqliteXHighConn.OppositeComponent_Description = XHighLevelConn.OppositeComponent_Description;
            sqliteXHighConn.OppositeComponent_id = XHighLevelConn.OppositeComponent_id;
            sqliteXHighConn.Position = XHighLevelConn.Position;
            sqliteXHighConn.Project = XHighLevelConn.Project;
            sqliteXHighConn.Side = XHighLevelConn.Side;

            return sqliteXHighConn;
        }

        /// <summary>
        /// Suited to inserts, since the new row holds only the mapped fields.
        /// </summary>
        public static SQLiteModels.XHighConn GoReverse(XHighLevelConn XHighLevelConn)
        {
            return GoReverse(XHighLevelConn, new SQLiteModels.XHighConn());
        }
    }
}
