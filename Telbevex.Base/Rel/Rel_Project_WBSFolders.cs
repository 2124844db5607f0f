/*
 * A Rel subclass whose only change is reporting rtA as Project_WBSFolders.
 */
namespace Telbevex.Base.Rel {
    public class Rel_Project_WBSFolders : Rel {
        public override RelTypes rtA => RelTypes.Project_WBSFolders;
    }
}
