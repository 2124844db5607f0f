/*
 * A Rel subclass whose only change is reporting rtA as Folder_Folder.
 */
namespace Telbevex.Base.Rel {
    public class Rel_Folder_Folder : Rel {
        public override RelTypes rtA => RelTypes.Folder_Folder;
    }
}
