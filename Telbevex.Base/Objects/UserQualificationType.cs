/*
 * A qualification type object that is shown by its name D, or by "Unknown" when the name is null.
 */
namespace Telbevex.Base.Objects
{
    public class UserQualificationType : Obj
    {
        public override ObjTypes A => ObjTypes.UserQualificationType;

        public string DisplayName => D ?? "Unknown";

        public override string ToString()
        {
            return DisplayName;
        }
    }
}
