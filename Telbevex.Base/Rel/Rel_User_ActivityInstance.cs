namespace Telbevex.Base.Rel
{
	/// <summary>
	/// User-to-activity-instance relation. It only fixes rtA to User_ActivityInstance (56).
	/// </summary>
	public class Rel_User_ActivityInstance:Rel
	{
        //----------------------------
        // Relationship functions (some overriding to provide type checking)
        //----------------------------

        public override RelTypes rtA { get { return RelTypes.User_ActivityInstance; } }
    }
}
