/*
 * Lays out one component's connections in two columns, grouped by opposite component. Connections
 * with Side 0 go to rightSide, and every other Side value goes to leftSide. Within a side,
 * connections with the same OppositeComponent_id share one entry. The parameterless constructor
 * leaves both lists null.
 */
using System.Collections.Generic;
using System.Linq;

using Telbevex.Base.External;

namespace Telbevex.Base.ViewModels.SimConnections
{
    public class SimComponentBlock_VM
    {
        public List<ComponentBlock_OppositeComponent> leftSide { get; set; }
        public List<ComponentBlock_OppositeComponent> rightSide { get; set; }
        public XObj xo { get; set; }

        public SimComponentBlock_VM()
        {

        }

        public SimComponentBlock_VM(XObj xo, List<XHighLevelConn> block)
        {
            this.xo = xo;

            this.leftSide = new List<ComponentBlock_OppositeComponent>();

            this.rightSide = new List<ComponentBlock_OppositeComponent>();

            // A null block still leaves two empty lists.
            if (block == null)
                return;

            foreach (var item in block)
            {
                if (item.Side == 0)
                {
                    AddHlc(this.rightSide, item);
                }
                else
                {
                    AddHlc(this.leftSide, item);
                }

            }


        }

        /// <summary>
        /// Finds or adds the entry for the connection's opposite component, then adds the
        /// connection to it. Example: three left connections to ids 5, 5 and 7 give two entries,
        /// with 5 holding two cables. Each entry keeps the description of the first connection seen
        /// for it.
        /// </summary>
        private void AddHlc(List<ComponentBlock_OppositeComponent> side, XHighLevelConn hlc)
        {
            var comp = side.FirstOrDefault(q => q.id == hlc.OppositeComponent_id);
            if (comp == null)
            {
                comp = new ComponentBlock_OppositeComponent(hlc.OppositeComponent_id, hlc.OppositeComponent_Description);
                side.Add(comp);
            }

            comp.cables.Add(hlc);
        }
    }
}
