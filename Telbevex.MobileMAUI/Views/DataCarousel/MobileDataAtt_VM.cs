using System;
using System.Collections.Generic;
using Telbevex.Base.CompositeObjects;
using Telbevex.Base.Objects;
using Telbevex.MobileMAUI.Pages;
using Telbevex.TrafficRouter.BaseSQLite.SQLiteModels;
using Microsoft.Maui.Devices;
using Telbevex.Base.ViewModels;


namespace Telbevex.MobileMAUI.Views.DataCarousel
{
    /// <summary>
    /// Base cell. It is also used directly for unhandled types, and its GetChange returns null, so
    /// those types never record changes.
    /// </summary>
    public class MobileDataAtt_VM : BaseView_VM
    {
        private List<DataSignoff_VM> _signoffs;

        public string MobileHeader { get; private set; }
        public string MobileHeaderLong { get; private set; }
        public DataAtt da { get; private set; }

        protected string existing_changeset_value { get; private set; }

        public bool isReadOnly { get; private set; }
        public bool OriginalSignOffValue { get; private set; }
        public string OriginalStringValue { get; private set; }

        /// <summary>
        /// The setter marks signoffs visible only for a non-empty list, so null or empty leaves the
        /// earlier flags as they were.
        /// </summary>
        public List<DataSignoff_VM> signoffs
        {
            get { return _signoffs; }
            protected set
            {
                _signoffs = value;
                if (_signoffs != null && _signoffs.Count > 0)
                {
                    signoffsVisible = true;
                    // The baseline is the first enabled signoff's approval, or false when none is
                    // enabled. Signoffs passed in already carry any pending changeset approval, so
                    // that approval becomes the baseline.
                    OriginalSignOffValue = _signoffs.FirstOrDefault(s => s.IsEnabled)?.IsApproved ?? false;
                }
            }
        }
        public bool signoffsVisible { get; private set; }

        public string ReadOnlyStringValue { get; protected set; }

        public MobileDataAtt_VM(BasePage_VM parentPage_vm, DataAtt da, string existing_changeset_value,bool isReadOnly) : base(parentPage_vm)
        {
            try
            {
                this.da = da;
                this.existing_changeset_value = existing_changeset_value;
                this.isReadOnly = isReadOnly;

                // With no att, headers and original values stay unset.
                if (da == null) { return; }
                MobileHeader = da.D;

                //set header long in the event we are on a tablet device, also its going to use the
                // first att in SystemAtts for the long title, which is the description for this dataAtt
                if(da.SystemAtts.Count > 0)
                {

                    // A long header is set only on non-phone devices, and only when the first
                    // system att has a non-empty value.
                    if (!DeviceInfo.Current.Idiom.Equals(DeviceIdiom.Phone))
                    {
                        DataRec rec = da.SystemAtts[0].DataRec;
                        if (rec != null && rec.vString().Length > 0)
                        {
                            MobileHeaderLong = rec.vString();
                        }
                    }
                }

                if (this.da.DataRec != null)
                {
                    OriginalStringValue = da.DataRec.vString();
                }

                // Normalised to "" so that a missing record and an empty value compare alike in
                // GetChange.
                if (OriginalStringValue == null)
                {
                    OriginalStringValue = "";
                }

                ReadOnlyStringValue = OriginalStringValue;

                ChangeSet_SignOff sign_off = GetSignoff();
                if (sign_off != null)
                {
                    OriginalSignOffValue = sign_off.SignOffValue;
                }
            }
            catch (Exception e)
            {
                throw;
            }
        }
        /// <summary>
        /// Virtual method returns null in the base case, cells with modifiable values should override this method so that
        /// changes can be stored temporarily (in memory) until the save button is pressed
        /// </summary>
        /// <returns></returns>
        public virtual ChangeSet_DataChange GetChange()
        {
            return null;
        }

        /// <summary>
        /// Only the first enabled signoff counts. Returns null when none is enabled or its approval
        /// equals OriginalSignOffValue.
        /// </summary>
        public ChangeSet_SignOff GetSignoff ()
        {
            if(signoffs == null) { return null; }
            foreach (DataSignoff_VM signoff in signoffs)
            {
                if (signoff.IsEnabled == false) { continue; }                       //only one signoff can be editable at a time for a given att
                if (signoff.IsApproved == OriginalSignOffValue) { return null; }    //no change in value, do not record a changeset
                return new ChangeSet_SignOff()
                {
                    DataAtt_id = da.id,
                    SignOffValue = signoff.IsApproved
                };
            }
            return null;
        }
    }
}
