/*
 * Diagram of one connector between two components: the connector cell plus one cell per side, each
 * labelled with its connection's component description.
 */
using Telbevex.Base.External;
using System.Collections.Generic;
using System.Linq;

namespace Telbevex.Base.ViewModels.SimConnections
{
    public class SimCableBlockDiagram_VM
    {
        public SimCableBlockDiagram_VM()
            : base()
        {
        }

        public SimCableBlockDiagram_VM(XObj connector, List<XHighLevelConn> conns)
        {
            this.connector = new SimBase_VM(connector);
            this.conns = conns;
            // Only exactly two connections fill the sides, the first as left and the second as
            // right. Any other count, or null, leaves comp_left and comp_right null.
            if (conns != null && conns.Count() == 2)
            {
                this.comp_left = new SimBase_VM(conns[0]) { d = conns[0].Component_Description };
                this.comp_right = new SimBase_VM(conns[1]) { d = conns[1].Component_Description };
            }
        }

        public SimBase_VM connector { get; set; }

        private List<XHighLevelConn> conns { get; set; }

        public SimBase_VM comp_left { get; set; }

        public SimBase_VM comp_right { get; set; }
    }
}
