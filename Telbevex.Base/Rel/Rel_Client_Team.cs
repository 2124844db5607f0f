namespace Telbevex.Base.Rel
{
	/// <summary>
	/// Only fixes the type to Client_Team; it has no idE alias for rtB.
	/// </summary>
	public class Rel_Client_Team:Rel
	{

        //----------------------------
        // Relationship functions (some overriding to provide type checking)
        //----------------------------

        public override RelTypes rtA { get { return RelTypes.Client_Team; } }
    }
}
