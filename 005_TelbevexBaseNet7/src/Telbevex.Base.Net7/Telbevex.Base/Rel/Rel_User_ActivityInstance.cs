namespace Telbevex.Base.Rel
{
	public class Rel_User_ActivityInstance:Rel
	{
        //----------------------------
        // Relationship functions (some overriding to provide type checking)
        //----------------------------

        public override RelTypes rtA { get { return Rel.RelTypes.User_ActivityInstance; } }
    }
}
