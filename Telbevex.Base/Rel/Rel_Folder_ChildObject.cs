/*
 * A Rel subclass whose only change is reporting rtA as Folder_ChildObject.
 */
namespace Telbevex.Base.Rel {
    public class Rel_Folder_ChildObject : Rel {
        public override RelTypes rtA => RelTypes.Folder_ChildObject;
    }
}
