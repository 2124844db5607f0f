/*
 * Describes one object and the opposite components on its left and right sides. The full
 * constructor stores the object and starts both sides as empty lists; the parameterless one leaves
 * them null.
 */
using Telbevex.Base.External;
using Telbevex.Base.Objects;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Telbevex.Base.ViewModels.SimConnections {
    public class SimConnectorBlock_VM {

        // Instance variables.
        public XObj xo { get; set; }
        public List<ComponentBlock_OppositeComponent> leftSide { get; set; }
        public List<ComponentBlock_OppositeComponent> rightSide { get; set; }

        // Constructors.
        public SimConnectorBlock_VM() { }
        public SimConnectorBlock_VM(XObj xo, List<XHighLevelConn> block) {
            this.xo = xo;
            leftSide = new List<ComponentBlock_OppositeComponent>();
            rightSide = new List<ComponentBlock_OppositeComponent>();
        }
    }
}
