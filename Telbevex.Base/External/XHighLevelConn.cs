/*
 * Plain data records describing connections between components. XLowLevelConn inherits every
 * XHighLevelConn field and adds connection-point and wire fields, so one low-level object carries
 * the component, connector and opposite component of its high-level connection plus the points and
 * wire beneath it. Neither class has behaviour beyond its parameterless constructor. Every
 * property starts at its default (0 or null) until set.
 */
namespace Telbevex.Base.External
{
	public class XHighLevelConn
	{
        public int Project { get; set; }
        public string Component_Description { get; set; }
        public int Component_id { get; set; }
        public int Component_idSubType { get; set; }
        public string Connector_Description { get; set; }
		public int Connector_id { get; set; }
        public int Connector_idSubType { get; set; }
        public int HighLevelConnection_id { get; set; }
		public string OppositeComponent_Description { get; set; }
		public int OppositeComponent_id { get; set; }
		public int Position { get; set; }
		public int Side { get; set; }

		public XHighLevelConn(){}
	}

	/// <summary>
	/// Because of the inheritance, an XLowLevelConn can be passed wherever an XHighLevelConn is
	/// expected, and the extra point and wire fields are kept.
	/// </summary>
	public class XLowLevelConn:XHighLevelConn
	{
		public int Component_LowLevel_id { get; set; }
        public string Component_ConnPnt_Description { get; set; }
        public int Component_ConnPnt_HasGroupings { get; set; }
		public int Component_ConnPnt_id { get; set; }
        public int ConnectorWire_id { get; set; }
        public string ConnectorWire_Description { get; set; }
        public string ConnectorWire_Marker { get; set; }
		public int ConnectorWire_isSingleWire { get; set; }
        public int LowLevelConnection_id { get; set; }
        public string OppositeComponent_ConnPnt_Description { get; set; }
		public int OppositeComponent_ConnPnt_id { get; set; }

		public XLowLevelConn(){}
	}
}
