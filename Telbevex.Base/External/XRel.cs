/*
 * Extends Rel with a settable integer rtA that subclasses may override.
 */
using Telbevex.Base.Objects;

namespace Telbevex.Base.External
{
	public class XRel:Telbevex.Base.Rel.Rel
	{
        //EXTERNAL REL:
        public virtual int rtA { get; set; }
    }
}
