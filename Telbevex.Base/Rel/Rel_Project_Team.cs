namespace Telbevex.Base.Rel
{
	/// <summary>
	/// Project-to-team relation. It only fixes rtA to Project_Team (60) and adds no content of its
	/// own.
	/// </summary>
	public class Rel_Project_Team:Rel
	{

        //----------------------------
        // Relationship functions (some overriding to provide type checking)
        //----------------------------

        public override RelTypes rtA { get { return RelTypes.Project_Team; } }
    }
}
