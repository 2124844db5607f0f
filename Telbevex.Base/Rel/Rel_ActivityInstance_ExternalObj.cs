namespace Telbevex.Base.Rel
{
	/// <summary>
	/// idE is an alias for rtB, so writing either changes both.
	/// </summary>
	public class Rel_ActivityInstance_ExternalObj:Rel
	{
        //----------------------------
        // Relationship functions (some overriding to provide type checking)
        //----------------------------

        public int idE { get { return rtB; } set { rtB = value; } }
        /// <summary>
        /// Fixed type tag; it can't be reassigned.
        /// </summary>
        public override RelTypes rtA { get { return RelTypes.ActivityInstance_ExternalObj; } }
    }
}
