/*
 * Grid cell for a connection view, wrapping either an XObj or an XHighLevelConn in xo, with
 * position, spans (default 1) and visibility (default true).
 */
using Telbevex.Base.External;

namespace Telbevex.Base.ViewModels.SimConnections
{
    public class SimBase_VM
    {
        public SimBase_VM(XObj xo)
        {
            this.xo = xo;
            d = xo?.D;
        }

        public SimBase_VM(XHighLevelConn xo)
        {
            // d stays null here; callers such as SimCableBlockDiagram_VM set it afterwards.
            this.xo = xo;
        }
        

        public int col { get; set; }
        public int colspan { get; set; } = 1;

        public string d { get; set; }
        public bool isVisible { get; set; } = true;
        public int row { get; set; }
        public int rowspan { get; set; } = 1;

        public object xo { get; set; }
    }
}
