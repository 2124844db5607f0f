/*
 * Plain data for one terminal row: its index, the terminal, the wire views on each side, and
 * maxWireCount.
 */
using Telbevex.Base.External;
using System.Collections.Generic;

namespace Telbevex.Base.ViewModels.SimConnections
{
    public class ComponentTerminalWiring_TerminalRow
    {
        public int index;

        public XObj term;

        public List<SimWire_VM> leftWires;
        public List<SimWire_VM> rightWires;

        public int maxWireCount;
        
    }
        
   
}
