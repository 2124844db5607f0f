/*
 * Backs a small view that shows either a short free-text description or a linked XObj, and can
 * keep that description for reuse. Init sets IsVisible from the validity flag and turns on
 * BriefDescVisible when no XObj is given; otherwise it stores the XObj and turns on XoVisible. In
 * both cases it then marks the view as loaded.
 */
using System;
using System.Threading.Tasks;
using Telbevex.Base.External;
using Telbevex.MobileMAUI.Pages;
using Telbevex.TrafficRouter.MobileAE;
using Microsoft.Maui.Controls;
using static Telbevex.TrafficRouter.BaseSQLite.SQLiteFunctionLibrary.PreviousValueFunctions;

namespace Telbevex.MobileMAUI.Views.ApplicableTo
{
    public class ApplicableTo_VM : BaseView_VM
    {
        private string _BriefDescription;
        public string BriefDescription
        {
            get { return _BriefDescription; }
            set
            {
                _BriefDescription = value;
                RaisePropertyChanged("BriefDescription");
            }
        }

        /// <summary>
        /// Plain auto-property with no change notification, so its value must be set before the
        /// view binds to it, as Init does.
        /// </summary>
        public bool BriefDescVisible { get; set; }


        public ApplicableTo_VM(BasePage_VM parentPage_vm) : base(parentPage_vm)
        {

        }

        public XObj xo { get; set; }
        public bool XoVisible { get; set; }

        public void Init(bool isValid, XObj xo)
        {
            this.IsVisible = isValid;
            if (xo == null)
            {
                this.BriefDescVisible = true;
            }
            else
            {
                this.xo = xo;
                this.XoVisible = true;
            }

            this.IsLoaded = true;
        }

        /// <summary>
        /// Stores the current BriefDescription as a SimpleText previous value through the
        /// application's pipeAE. The text is passed unchanged, so an empty or null description is
        /// stored as given.
        /// </summary>
        public async Task SaveAsPreviousValue()
        {
            await PreviousValues.AddValue(((App)Application.Current).pipeAE, TypeOfPreviousValues.SimpleText, this.BriefDescription);
        }
    }
}
