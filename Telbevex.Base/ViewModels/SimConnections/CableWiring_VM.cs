/*
 * Builds the rows for drawing a cable's wires, one row per wire, pairing a cable cell with views
 * of the wire's left and right ends. The left end is the first low-level connection for that wire
 * with Side 1, and the right end is the first with any other Side. Either may be null when none
 * matches. Only the first row's cable cell is visible, and the first and last rows are flagged.
 */
using Telbevex.Base.External;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telbevex.Base.ViewModels.SimConnections
{
    public class CableWiring_VM : SimBase_VM
    {
        public List<XObj> wires { get; set; }
        public List<Tuple<SimBase_VM, SimWire_VM, SimWire_VM>> cable_and_wiring { get; set; }

        public CableWiring_VM(XObj connector) : base(connector)
        {
        }

        public CableWiring_VM(XObj connector, List<XObj> wires, List<XLowLevelConn> wiring) : base(connector)
        {
            this.d = connector.D;

            this.wires = wires;

            this.cable_and_wiring = new List<Tuple<SimBase_VM, SimWire_VM, SimWire_VM>>();

            // Returning here leaves cable_and_wiring empty and avoids the [0] index below on an
            // empty list.
            if (wires == null || wires.Count == 0)
                return;

            bool hasCableHeader = true;
            foreach (var wire in wires)
            {
                var leftWire = wiring.FirstOrDefault(q => q.ConnectorWire_id == wire.id && q.Side == 1);
                var leftSim = new SimWire_VM(wire, leftWire) { ShowVerticalSheathBar = true };

                var rightWire = wiring.FirstOrDefault(q => q.ConnectorWire_id == wire.id && q.Side != 1);
                var rightSim = new SimWire_VM(wire, rightWire) { ShowVerticalSheathBar = true };

                this.cable_and_wiring.Add(new Tuple<SimBase_VM, SimWire_VM, SimWire_VM>(new SimBase_VM(connector) { isVisible = hasCableHeader, col = 3 }, leftSim, rightSim));
                // hasCableHeader is true only for the first wire, so the cable cell in column 3
                // shows once.
                hasCableHeader = false;
            }

            //check first wire  and last wire
            this.cable_and_wiring[0].Item2.IsFirstWire = true;
            this.cable_and_wiring[0].Item3.IsFirstWire = true;

            this.cable_and_wiring[this.cable_and_wiring.Count - 1].Item2.IsLastWire = true;
            this.cable_and_wiring[this.cable_and_wiring.Count - 1].Item3.IsLastWire = true;
        }
    }
}
