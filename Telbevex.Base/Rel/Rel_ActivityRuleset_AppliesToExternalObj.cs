namespace Telbevex.Base.Rel
{
	/// <summary>
	/// idE is an alias for rtB; setting one sets the other.
	/// </summary>
	public class Rel_ActivityRuleset_AppliesToExternalObj:Rel
	{
        //----------------------------
        // Relationship functions (some overriding to provide type checking)
        //----------------------------

        public int idE { get { return rtB; } set { rtB = value; } }
        /// <summary>
        /// The type is fixed by the override and has no setter.
        /// </summary>
        public override RelTypes rtA { get { return RelTypes.ActivityRuleset_AppliesToExternalObj; } }
    }
}
