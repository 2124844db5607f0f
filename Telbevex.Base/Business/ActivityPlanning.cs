/*
 * Maps one planning context to a display colour and a header, both fixed in the constructor
 * through private setters. The context is compared by exact value, so Planned and any other value,
 * such as an undefined cast like 0, fall through to dark blue 0,0,180 with the header Planned.
 */
using Newtonsoft.Json;
using System;

namespace Telbevex.Base.Business
{
    public class ActivityPlanning
    {
        public byte colorR { get; private set; }

        public byte colorG { get; private set; }

        public byte colorB { get; private set; }

        public string Header { get; private set; }

        /// <summary>
        /// Plain numbered values, not flags; the constructor compares them one at a time and never
        /// combines them.
        /// </summary>
        public enum Context
        {
            Completed = 1,
            Overdue = 2,
            Flagged = 3,
            Planned = 4
        }

        public ActivityPlanning(Context context)
        {
            Tuple<int, int, int> col;

            if (context == Context.Flagged)
            {
                col = new Tuple<int, int, int>(255, 110, 0);
                Header = "Flagged";
            }
            else if (context == Context.Overdue)
            {
                col = new Tuple<int, int, int>(255, 0, 0);
                Header = "Overdue";
            }
            else if (context == Context.Completed)
            {
                col = new Tuple<int, int, int>(0, 64, 0);
                Header = "Completed";
            }
            else
            {
                col = new Tuple<int, int, int>(0, 0, 180);
                Header = "Planned";
            }

            colorR = (byte)col.Item1;
            colorG = (byte)col.Item2;
            colorB = (byte)col.Item3;
        }
    }
}
