/*
 * A Rel subclass whose only change is reporting rtA as Team_WBSFolders.
 */
namespace Telbevex.Base.Rel {
    public class Rel_Team_WBSFolders : Rel {
        public override RelTypes rtA => RelTypes.Team_WBSFolders;
    }
}
