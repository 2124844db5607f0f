/*
 * View model for one wire. It is built either from a low-level connection alone, or from a wire
 * object plus an optional connection. Its description comes from the connection's wire description
 * or the wire object's `D`, and the marker from the connection when there is one. The first and
 * last flags are set by the terminal wiring layout, with negated read-only forms beside them.
 */
using Telbevex.Base.External;
using Telbevex.Base.Objects;
using Newtonsoft.Json;
using System.Linq.Expressions;

namespace Telbevex.Base.ViewModels.SimConnections {
    public class SimWire_VM : SimBase_VM {

        // Casing for serialisation.
        public bool IsFirstWire { get; set; }
        public bool IsNotFirstWire { get { return !this.IsFirstWire; } }
        public bool IsLastWire { get; set; }
        public bool IsNotLastWire { get { return !this.IsLastWire; } }
        public string SharedSizeGroup { get; set; }
        public bool ShowVerticalSheathBar { get; set; }
        public string wm { get; set; }

        // Other refs.
        public XLowLevelConn llc { get; private set; }

        // Constructors.
        public SimWire_VM(XLowLevelConn llc) : base(llc) {
            this.llc = llc;
            if (llc != null) {
                this.d = llc.ConnectorWire_Description;
                this.wm = llc.ConnectorWire_Marker;
            }
        }
        /// <summary>
        /// `wire` is dereferenced without a check, so it must be non-null; only `llc` may be null.
        /// </summary>
        public SimWire_VM(XObj wire, XLowLevelConn llc) : base(wire) {
            this.llc = llc;
            this.d = wire.D;
            if (llc != null) {
                this.wm = llc.ConnectorWire_Marker;
            }
        }
    }
}
