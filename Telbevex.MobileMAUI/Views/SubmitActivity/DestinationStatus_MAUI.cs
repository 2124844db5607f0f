/*
 * Builds the platform's destination status objects. The factory copies the caller's values into a
 * new DestinationStatus_MAUI, strips parentheses from the secondary heading and then assigns a
 * glyph string that GetGlyphIcon picks from the status context. Several contexts share a glyph. A
 * null status and any context without its own case both get the fallback glyph.
 */
using Telbevex.Base;
using Telbevex.Base.Objects;

namespace Telbevex.MobileMAUI.Views.SubmitActivity
{
    public class DestinationStatuses_MAUI : DestinationStatuses_Base
    {
        /// <summary>
        /// Sets the fields through an object initializer first, because both the cleanup of h2 and
        /// the glyph lookup below read those values from the new object.
        /// </summary>
        public override DestinationStatus_Base GetNew(DestinationStatus_Base.enContext context, ActivityInstance.State destState, string h1, string h2, string img1, Tuple<int, int, int>? glyphColor = null)
        {
            var ret = new DestinationStatus_MAUI()
            {
                context = context,
                destState = destState,
                h1 = h1,
                h2 = h2,
                img1 = img1,
                GlyphColor = glyphColor
            };

            // Removes every "(" and ")" but keeps the text between them, so "(Open)" becomes
            // "Open".
            ret.h2 = ret.h2.Replace("(", "").Replace(")", "");
            ret.GlyphIcon = GetGlyphIcon(ret);
            return ret;
        }
        public string GetGlyphIcon(DestinationStatus_MAUI? ds)
        {
            // A null status gets the same glyph as the default case.
            if (ds == null) return "\uECE8";
            switch (ds.context)
            {
                // Some contexts share a glyph: projects with wo, assets with pivot_tree_grouping,
                // and sim with location.
                case DestinationStatus_Base.enContext.projects:
                    return "\uE074";
                case DestinationStatus_Base.enContext.assets:
                    return "\uE078";
                case DestinationStatus_Base.enContext.sim:
                    return "\uE565";
                case DestinationStatus_Base.enContext.teams_dashboard:
                    return "\uE2E8";
                case DestinationStatus_Base.enContext.pivot_tree_grouping:
                    return "\uE078";
                case DestinationStatus_Base.enContext.files:
                    return "\uE072";
                case DestinationStatus_Base.enContext.wo:
                    return "\uE074";
                case DestinationStatus_Base.enContext.dashboard:
                    return "\uE076";
                case DestinationStatus_Base.enContext.location:
                    return "\uE565";
                // The cases for hierarchy and layers fall through to default, so they get the
                // fallback glyph, like any context not listed.
                case DestinationStatus_Base.enContext.hierarchy:
                case DestinationStatus_Base.enContext.layers:
                default:
                    return "\uECE8";
            }
        }
    }
    public class DestinationStatus_MAUI : DestinationStatus_Base
    {

        
    }
}
