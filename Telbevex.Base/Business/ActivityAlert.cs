/*
 * Turns a set of alert flags into one display style: an RGB colour, a header, a subheader and an
 * icon file name. The constructor tests the flags from Orphaned down to NameChanged, and the first
 * one that is set wins. A combination of flags therefore shows only its highest-ranked alert,
 * while Flags keeps the whole set. Every property is assigned once in the constructor and has a
 * private setter.
 */
using Newtonsoft.Json;
using System;

namespace Telbevex.Base.Business
{
    public class ActivityAlert
    {
        public byte colorR { get; private set; }
        public byte colorG { get; private set; }
        public byte colorB { get; private set; }

        public string Header { get; private set; }
        public string SubHeader { get; private set; }
        public string Icon { get; private set; }

        [Flags]
        public enum InfoFlag
        {
            None = 0,
            NameChanged = 1,
            Modified = 2,
            OutOfScope = 4,
            Orphaned = 16
        }

        public InfoFlag Flags { get; private set; }

        public ActivityAlert(InfoFlag alertFlags)
        {
            Flags = alertFlags;

            Tuple<int, int, int> col;

            // Order matters here. For Modified | NameChanged (value 3), the Orphaned and
            // OutOfScope tests fail and the Modified test matches, which gives gold 255,215,0 and
            // the Modified texts.
            if ((alertFlags & InfoFlag.Orphaned) == InfoFlag.Orphaned)
            {
                col = new Tuple<int, int, int>(255, 0, 0);
                Header = "Orphaned";
                SubHeader = "linked object no longer exists";
                Icon = "ic_new_releases_red.png";
            }
            else if ((alertFlags & InfoFlag.OutOfScope) == InfoFlag.OutOfScope)
            {
                col = new Tuple<int, int, int>(255, 110, 0);
                Header = "Out Of Scope";
                SubHeader = "linked object no longer exists in its Activity Type’s scope";
                Icon = "ic_new_releases_orange.png";
            }
            else if ((alertFlags & InfoFlag.Modified) == InfoFlag.Modified)
            {
                col = new Tuple<int, int, int>(255, 215, 0);
                Header = "Modified";
                SubHeader = "linked object has been modified since activity was created/alert was last reset";
                Icon = "ic_new_releases_gold.png";
            }
            else if ((alertFlags & InfoFlag.NameChanged) == InfoFlag.NameChanged)
            {
                col = new Tuple<int, int, int>(128, 128, 128);
                Header = "Name Changed";
                SubHeader = "linked object name no longer matches, activity has been renamed";
                Icon = "ic_new_releases_gray.png";
            }
            else
            {
                // Reached for None, or when none of the bits 1, 2, 4 or 16 is set, for example a
                // cast value of 8.
                col = new Tuple<int, int, int>(0, 0, 0);
                Header = "Unknown";
                SubHeader = "Unknown alerts";
                Icon = "ic_new_releases_black.png";
            }

            // Every colour component above lies in 0 to 255, so the byte casts keep the values
            // unchanged.
            colorR = (byte)col.Item1;
            colorG = (byte)col.Item2;
            colorB = (byte)col.Item3;

        }
    }
}
