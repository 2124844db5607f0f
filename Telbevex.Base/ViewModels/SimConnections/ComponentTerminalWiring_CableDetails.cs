/*
 * Places one cable in a grid by its id, description, column, and the top and bottom rows it spans.
 * ReturnSimBaseVM wraps these as a new SimBase_VM.
 */
using Telbevex.Base.External;

namespace Telbevex.Base.ViewModels.SimConnections
{
    public class ComponentTerminalWiring_CableDetails
    {
        public int cable_id;

        public string cable_Desc;

        public int colIndex;

        public int rowIndex_Top;
        public int rowIndex_Bottom;


        public SimBase_VM ReturnSimBaseVM()
        {
            return new SimBase_VM(new XObj() { id = this.cable_id, B = 10, D = this.cable_Desc });
        }
    }
}
