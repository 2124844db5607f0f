using Telbevex.Base.DADids;
using Telbevex.Base.Objects;

namespace Telbevex.MobileMAUI;

/// <summary>
/// The kinds of search hit the app tells apart: an activity, or an external (DAD) object, by its type (B).
/// </summary>
public static class CommonEnums
{
    public enum ObjType
    {
        ACTIVITY = ObjTypes.ActivityInstance,
        /// <summary>
        /// The values equal ObjTypes and Types members, so casts between them keep their meaning.
        /// </summary>
        FMSM = ObjTypes.DADXObj,
    }

    public enum FmsmType
    {
        EXECUTION = Types.Component,
        ANNOUNCEMENT = Types.Connector,
        NEWS = Types.Folder,
        FORM_LEGACY = Types.Layout,
    }
}
