/*
 * Builds the view model for one row of a collection list from a single Obj, and works out its
 * display state once, when it is constructed. The full constructor stores the browse context, the
 * object, an optional change set and an optional search popup. InitCommon then picks a glyph icon,
 * an image, a glyph colour and optional secondary text or image from the object's A value. Nothing
 * in this code works these out again later, so changing o1 or changeSet afterwards leaves the
 * displayed properties as they were. The two-number constructor leaves o1 null, and the list's
 * template selector treats such a row as its max-results row.
 */
using Telbevex.Base;
using Telbevex.Base.Objects;
using static Telbevex.Base.MobileUser.Browsing;
using Telbevex.MobileMAUI.Popups.SearchResults;
using Telbevex.MobileMAUI.Pages;
using Microsoft.Maui.Controls;
using Telbevex.TrafficRouter.BaseSQLite.SQLiteModels;
using Obj = Telbevex.Base.Objects.Obj;
using System;
using Microsoft.Maui.Graphics;
using System.Collections.Generic;

namespace Telbevex.MobileMAUI.Views.CollectionList
{
    public class CollItem_VM : BaseView_VM
    {
        /// <summary>
        /// Both A and D forward to o1, so reading either one throws NullReferenceException when o1
        /// is null, as it is after the two-number constructor.
        /// </summary>
        public ObjTypes A { get { return o1.A; } }
        public string D { get { return o1.D; } }

        public string secondaryString { get; set; }
        public bool secondaryStringVis { get; set; }

        public string secondaryImgURL { get; set; }
        public bool secondaryImgVis { get; set; }

        public bool imgVis_DADXObj { get; set; }
        public string imgURL { get; set; }

        public bool IsAdditionalAttribsVisible { get; set; } = false;
        public List<Tuple<String, String>> AdditionalAttribs { get; set; }

        public SearchResults_VM searchPopup { get; set; }
        public ChangeSetForMobile changeSet { get; set; }
        public BrowseContexts context { get; private set; }

        public Obj o1 { get; set; }
        public Color GlyphColor { get; set; }
        public string GlyphIcon { get; set; }

        /// <summary>
        /// Ignores cat and count and never calls InitCommon, so o1, the images and the colours all
        /// keep their default values.
        /// </summary>
        public CollItem_VM(BasePage_VM parentPage_vm, Int32 cat, Int32 count) : base(parentPage_vm)
        {
            
        }

        public CollItem_VM(BasePage_VM parentPage_vm, BrowseContexts context, Obj o, ChangeSetForMobile changeSet = null, SearchResults_VM searchPopup = null) : base(parentPage_vm)
        {
            this.context = context;
            this.o1 = o;
            this.changeSet = changeSet;
            this.searchPopup = searchPopup;

            InitCommon();
        }


        void InitCommon()
        {
            DebugConstantEnabled = false;
            
            GlyphIcon = Module1.GlyphIconForObj(o1);

            if (o1 == null)
                return;

            // Each branch sets only the properties it needs, and anything it doesn't set keeps its
            // default. For example, an ACTIVITY item never sets imgURL or imgVis_DADXObj.
            switch (o1.A)
            {
                case ObjTypes.EXO_XOBJECT:
                    imgVis_DADXObj = true;

                    // The cast throws InvalidCastException if an object reports EXO_XOBJECT but is
                    // not an XObj.
                    Obj ao_xobj = (Telbevex.Base.External.XObj)o1;
                    // B values of 9 and 10 each get their own image, and any other value falls
                    // back to the folder image. Every branch uses DodgerBlue for the glyph.
                    if (ao_xobj.B == 9)
                    {
                        imgURL = "ic_tagged_blue.png";
                        GlyphColor = Colors.DodgerBlue;
                    }
                    else if (ao_xobj.B == 10)
                    {
                        imgURL = "ic_cable_blue.png";
                        GlyphColor = Colors.DodgerBlue;
                    }
                    else
                    {
                        imgURL = "ic_folder_blue.png";
                        GlyphColor = Colors.DodgerBlue;
                    }
                    break;

                case ObjTypes.ACTIVITY:
                    var app = (Telbevex.MobileMAUI.App)Microsoft.Maui.Controls.Application.Current;
                    var ao_activity = (Telbevex.Base.Objects.ActivityInstance)o1;
                    // When no scope is found for the state C, GlyphColor is left unassigned
                    // instead of falling back to the blue that other types get.
                    var ao = app.GroupedActivityStates.GetScopeForState(ao_activity.C);
                    if (ao != null)
                    {
                        var c = new Color(ao.colorR, ao.colorG, ao.colorB);
                        GlyphColor = c;
                    }
                    // A null tick count and a non-positive tick count both leave the secondary
                    // text hidden.
                    if (ao_activity.LastModifiedDateTicks != null)
                    {
                        if (ao_activity.LastModifiedDateTicks > 0)
                        {
                            // The ticks give a DateTime of unspecified kind, which ToLocalTime
                            // treats as UTC. For example, ticks for 23:00 UTC shown in a UTC+2
                            // zone land on the next calendar day.
                            DateTime d = new DateTime((Int64)ao_activity.LastModifiedDateTicks);
                            secondaryStringVis = true;
                            secondaryString = "Last modified: " + d.ToLocalTime().ToLongDateString();
                        }
                    }
                    // A pending change set marks the row with the upload image, whether or not the
                    // date text was set.
                    if (changeSet != null)
                    {
                        secondaryImgURL = "ic_cloud_upload_purple";
                        secondaryImgVis = true;
                    }
                    break;

                case ObjTypes.ACTIVITYTEMPLATE:
                    imgURL = "ic_activity_template_blue.png";
                    GlyphColor = Colors.DodgerBlue;
                    break;
                default:
                    imgURL = "ic_folder_blue.png";
                    GlyphColor = Colors.DodgerBlue;
                    break;
            }
        }

        /// <summary>
        /// The override has an empty body, so any logging done through an item produces no output.
        /// </summary>
        public override void Log(string message)
        {
        }

        /// <summary>
        /// Makes the item show as its D text wherever it is converted to a string.
        /// </summary>
        public override string ToString()
        {
            return D;
        }
    }
}
