/*
 * Groups the high-level connections that lead to one opposite component, identified by id and
 * description. The parameterless constructor leaves cables and comp null.
 */
using Telbevex.Base.External;
using System.Collections.Generic;

namespace Telbevex.Base.ViewModels.SimConnections
{
    public class ComponentBlock_OppositeComponent
    {

        public List<XHighLevelConn> cables { get; set; }
        public int id;
        public string desc;
        public XObj comp { get; set; }
        public ComponentBlock_OppositeComponent()
        {

        }

        public ComponentBlock_OppositeComponent(int id, string desc) : this()
        {
            this.cables = new List<XHighLevelConn>();
            this.id = id;
            this.desc = desc;
            // comp is a new XObj built only from id and description.
            this.comp = new XObj { id = id, D = desc };
        }
    }
}
