/*
 * A Rel subclass whose only change is reporting rtA as WBSFolder_User.
 */
namespace Telbevex.Base.Rel {
    public class Rel_WBSFolder_User : Rel {
        public override RelTypes rtA => RelTypes.WBSFolder_User;
    }
}
