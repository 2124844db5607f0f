/*
 * Backs the view for raising an ad hoc activity, where the subject comes from a search, an already
 * selected object or free text. Context picks the single visible tab, and each setter call
 * refreshes all three tab flags for binding. Init or SetSelectedXObj chooses the context, and
 * SetSelectedXObj loads the object's wrapper into the summary view model. Get_Raising_Desc and
 * Get_Raising_SimObj_id read the result according to the current context. Search and summary child
 * view models exist only when the constructor that takes a parent page is used.
 */
using Telbevex.Base;
using Telbevex.Base.CompositeObjects;
using Telbevex.Base.External;
using Telbevex.Base.Objects;
using Telbevex.Base.ViewModels;
using Telbevex.Base.ViewModels.Pivot;
using Telbevex.MobileMAUI;
using Telbevex.MobileMAUI.Pages;
using Telbevex.MobileMAUI.Pages.DetailsActivity;
using Telbevex.MobileMAUI.Views.DAD;
using Telbevex.MobileMAUI.Views.Search;
using Telbevex.TrafficRouter.MobileAE;
using Color = Microsoft.Maui.Graphics.Color;
using Colors = Microsoft.Maui.Graphics.Colors;
using static Telbevex.MobileMAUI.App;
using static Telbevex.MobileMAUI.Views.RaiseAdhoc.RaiseAdhoc_VM;

namespace Telbevex.MobileMAUI.Views.RaiseAdhoc
{
	public class RaiseAdhoc_VM : BaseView_VM
	{
		public enum ContextTypes
		{
			None, Search, AlreadySelected, TextDescription
		}
		private ContextTypes _Context = ContextTypes.None;
		private XObj _selected_xo = null;
		/// <summary>
		/// Every set raises all four notifications, even when the value does not change.
		/// </summary>
		public ContextTypes Context
		{
			get { return _Context; }
			set
			{
				_Context = value;
				RaisePropertyChanged("Context");
				RaisePropertyChanged("ShowSearchTab");
				RaisePropertyChanged("ShowAlreadySelectedTab");
				RaisePropertyChanged("ShowTextDescriptionTab");
			}
		}
		public bool ShowSearchTab => Context == ContextTypes.Search;
		public bool ShowAlreadySelectedTab => Context == ContextTypes.AlreadySelected;
		public bool ShowTextDescriptionTab => Context == ContextTypes.TextDescription;
		public SearchView_VM vm_Search { get; set; }
		public SimObjectSummary_VM vm_SimSummary { get; set; }
        /// <summary>
        /// Prefers the summary's name once it holds a wrapper; otherwise it casts the parent page
        /// view model to ActivityDetails2_VM, which throws if the parent is some other type.
        /// </summary>
        public string? SelectedItemTag
		{
			get
			{
                if (vm_SimSummary != null && vm_SimSummary.sw != null)
                    return vm_SimSummary.xoName;
                ActivityDetails2_VM vm_activity_details = (ActivityDetails2_VM)parentPage_vm;
                if (vm_activity_details._simWrapper == null)
                    return "none";
                else
                    return vm_activity_details._simWrapper.Obj.D;
            }
		}
		/// <summary>
		/// Context switches before the load, so the selected tab shows while the busy message is
		/// up; the finally block clears the busy state even if the route throws.
		/// </summary>
		public async Task SetSelectedXObj(XObj xo)
		{
			Update_Busy_Status(true, "Loading " + xo.D + "...");
			try
			{
				_selected_xo = xo;
				Context = ContextTypes.AlreadySelected;

				SimObjectWrapper sw = await new SimObjectWrapperRoute(((App)Application.Current).aeParams, xo.id).Go(false, false);
				vm_SimSummary.Init(sw);

				RaisePropertyChanged("SelectedItemTag");
			}
			finally
			{
				Update_Busy_Status(false);
			}
		}
		public string TextDescription { get; set; }
		/// <summary>
		/// Each insert goes at index 0, so the final order is star, middle, star; the middle column
		/// shrinks to one absolute unit when there is no parent page or it is offline.
		/// </summary>
		public ColumnDefinitionCollection TabColDefs
		{
			get
			{
				ColumnDefinitionCollection defs = new ColumnDefinitionCollection();
				defs.Insert(0, new ColumnDefinition(new GridLength(1, GridUnitType.Star)));
				if(parentPage_vm != null && !parentPage_vm.IsOffline)
					defs.Insert(0, new ColumnDefinition(new GridLength(1, GridUnitType.Star)));
				else
					defs.Insert(0, new ColumnDefinition(new GridLength(1, GridUnitType.Absolute)));
				defs.Insert(0, new ColumnDefinition(new GridLength(1, GridUnitType.Star)));
				return defs;
			}
		}
		/// <summary>
		/// Only this constructor creates vm_Search and vm_SimSummary; the parameterless one leaves
		/// them null.
		/// </summary>
		public RaiseAdhoc_VM(BasePage_VM parentPage) : base(parentPage)
		{
			vm_Search = new SearchView_VM(parentPage);
			vm_Search.IsFromRaiseAdhocActivity = true;
			vm_SimSummary = new SimObjectSummary_VM(parentPage);
		}
		public RaiseAdhoc_VM() : base(null)
		{
		}
		/// <summary>
		/// A null wrapper leads to TextDescription whether or not the parent is offline.
		/// </summary>
		public async Task Init(SimObjectWrapper? _simWrapper) {
            if (_simWrapper == null && parentPage_vm != null && !parentPage_vm.IsOffline)
                Context = ContextTypes.TextDescription;
            else if (_simWrapper == null)
				Context = ContextTypes.TextDescription;
			else
			{
				Context = ContextTypes.AlreadySelected;
				vm_SimSummary.Init(_simWrapper);
			}			
		}
		public override void ResetOnMainThread()
		{
			base.ResetOnMainThread();
			// None matches no tab, so all three tabs hide after a reset.
			Context = ContextTypes.None;
			vm_Search.ResetOnMainThread();
			vm_SimSummary.ResetOnMainThread();
		}
		/// <summary>
		/// For TextDescription this returns whatever TextDescription holds, which may be null if it
		/// was never set.
		/// </summary>
		public string Get_Raising_Desc()
		{
			switch(Context)
			{
				case ContextTypes.None:
					return "None";
				case ContextTypes.Search:
					return vm_Search.SearchText;
				case ContextTypes.AlreadySelected:
					return vm_SimSummary.xoName;
				case ContextTypes.TextDescription:
					return TextDescription;
				default:
					return "None";
			}
		}
		/// <summary>
		/// Gives 0 outside AlreadySelected or when the summary id doesn't parse; "42" gives 42.
		/// </summary>
		public int Get_Raising_SimObj_id()
		{
			if(Context == ContextTypes.AlreadySelected)
			{
				int i = 0;
				int.TryParse(vm_SimSummary.id, out i);
				return i;
			}
			else
				return 0;
		}
	}
}
