/*
 * Popup view model that runs one search for the text q and sorts the hits into up to four tabbed
 * result lists. LoadAsync rebuilds the tabs, checks q, calls the activity search and the object
 * search, and fills SearchResults1 to SearchResults4 from their results. Selecting a tab through
 * SelectedItem marks that tab as selected and raises SearchResults, whose getter maps the selected
 * tab's Context to one of the four collections. Busy status is turned on when LoadAsync starts and
 * turned off in its finally block, and any exception is shown through Error.
 */
using Telbevex.Base.External;
using static Telbevex.Base.MobileUser.Browsing;
using Telbevex.Base.Objects;
using Telbevex.MobileMAUI.Pages;
using Telbevex.MobileMAUI.Views;
using Telbevex.MobileMAUI.Views.CollectionList;
using Telbevex.TrafficRouter.BaseSQLite.SQLiteFunctionLibrary;
using Telbevex.TrafficRouter.MobileAE;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;

namespace Telbevex.MobileMAUI.Popups.SearchResults;

public class SearchResults_VM : BasePopupPage_VM
	{
	#region Constructors
	/// <summary>
	/// Stores the search text and whether the popup was opened from the ad hoc activity flow;
	/// nothing is fetched until LoadAsync is called.
	/// </summary>
	public SearchResults_VM
		(
		BasePage_VM parentPage_vm,
		BaseView_VM parentView_vm,
		string q,
		bool isFromRaiseAdhocActivity
		) : base(parentPage_vm, parentView_vm)
		{
		this.q = q;
		this.isFromRaiseAdhocActivity = isFromRaiseAdhocActivity;
		}
		#endregion
	#region Constructors
	/// <summary>
	/// Both parents are null and q stays null, so LoadAsync would stop at the length check with
	/// "Invalid Search".
	/// </summary>
	public SearchResults_VM() : base(null, null)
		{
		}
		#endregion


	#region Reveal
	/// <summary>
	/// Each tab carries one of these values as its Context, and the SearchResults getter uses it to
	/// pick the matching SearchResultsN collection.
	/// </summary>
	public enum TabContexts
		{
		Activities=1,
		Components=2,
		Cables=3,
		SavedLayouts=4
		}
	#endregion enum TabContexts


	#region Properties
	public event EventHandler PopupClosed;
	public string Caption
		{
		get
			{
			return _Caption;
			}
		set
			{
			_Caption = value;
			RaisePropertyChanged("Caption");
			}
		}
	protected string _Caption;
	public string Error
		{
		get
			{
			return this._error;
			}
		set
			{
			this._error = value;
			RaisePropertyChanged("Error");
			}
		}
	private string _error;
	public ObservableCollection<CollItem_VM> SearchResults1 { get; set; } = new ObservableCollection<CollItem_VM>();
	public ObservableCollection<CollItem_VM> SearchResults2 { get; set; } = new ObservableCollection<CollItem_VM>();
	public ObservableCollection<CollItem_VM> SearchResults3 { get; set; } = new ObservableCollection<CollItem_VM>();
	public ObservableCollection<CollItem_VM> SearchResults4 { get; set; } = new ObservableCollection<CollItem_VM>();
	public const string KEY_q = "q";
	public const string KEY_adhoc = "adhoc";
	public string q { get; set;  }
	public bool isFromRaiseAdhocActivity { get; set;  }
	public ObservableCollection<BaseTabItem_VM> TabPages { get; private set; } = new ();
	/// <summary>
	/// For example, a selected tab whose Context is Cables returns SearchResults3; with no
	/// selection, or a selected item that is not a SearchResultsTabItem_VM, it returns null and the
	/// bound list shows nothing.
	/// </summary>
	public ObservableCollection<CollItem_VM> SearchResults
		{
		get
			{
			if (this.SelectedItem is SearchResultsTabItem_VM si)
				{
				return si.Context switch
					{
					TabContexts.Activities => SearchResults1,
					TabContexts.Components => SearchResults2,
					TabContexts.Cables=>SearchResults3,
					TabContexts.SavedLayouts => SearchResults4,
					_ => null
					};
				}
			return null;
			}
		}
	public CollItem_VM TappedItem { get; set; }
	/// <summary>
	/// Assigning the tab that is already selected does nothing. A change to null is only logged. A
	/// change to any other tab calls SelectAndLoadTab without awaiting it.
	/// </summary>
	public BaseTabItem_VM SelectedItem
		{
		get => this._selectedItem;
		set
			{
			if (this._selectedItem != value)
				{
				this._selectedItem = value;
				RaisePropertyChanged("SelectedItem");
				App thisApp = App.Current as App;

				if (value == null)
					{
					Log("SelectedItem Tab changed to NULL");
					}
				else
					{
					Log("SelectedItem Tab changed to " + value.Text);
					SelectAndLoadTab(this._selectedItem, false);
					}
				}
			}
		}
	BaseTabItem_VM _selectedItem;
	/// <summary>
	/// Holds 8 until LoadAsync sets it to the real tab count, which is 3 or 4.
	/// </summary>
	private int _tabPageCount=8;
	public int TabPageCount
		{
		get { return _tabPageCount; }
		set { _tabPageCount = value; RaisePropertyChanged("TabPageCount"); }
		}
	#endregion

	#region Functions
	protected void DeselectAllTabs()
		{
		foreach (BaseTabItem_VM tab in this.TabPages)
			{

			tab.IsSelected = false;

			}
		}
	/// <summary>
	/// Clears IsSelected on every tab first and then sets it on this tab, so this tab ends up as
	/// the selected one among TabPages. No data is fetched here; raising SearchResults only
	/// switches the bound list to a collection that LoadAsync fills.
	/// </summary>
	public async Task SelectAndLoadTab(BaseTabItem_VM tab, bool forceReloadIfItsAlreadyLoaded)
		{
		SearchResultsTabItem_VM _selectedItem = tab as SearchResultsTabItem_VM;
		//Lock them all out
		this.DeselectAllTabs();
		//Turn on this one
		_selectedItem.IsSelected = true;
		RaisePropertyChanged("SearchResults");
		}//eom
	public async Task LoadAsync()
		{
		this.Update_Busy_Status(true, "Searching for '" + q + "'...");

		SearchResults1.Clear();
		SearchResults2.Clear();
		this.TabPages.Clear();

		// In the ad hoc flow the Activities tab is left out, so Components becomes the first tab
		// and the default selection.
		if (!isFromRaiseAdhocActivity)
		{
		this.TabPages.Add(new SearchResultsTabItem_VM(TabContexts.Activities));

		}

		this.TabPages.Add(new SearchResultsTabItem_VM(TabContexts.Components));
		this.TabPages.Add(new SearchResultsTabItem_VM(TabContexts.Cables));
		this.TabPages.Add(new SearchResultsTabItem_VM(TabContexts.SavedLayouts));
		TabPageCount = TabPages.Count;
		// This selection runs through the setter before any results exist; the
		// RaisePropertyChanged in the finally block refreshes the list once the collections are
		// filled.
		this.SelectedItem = TabPages.FirstOrDefault();
		try
			{
			// For example, "ab" is rejected and "abc" is accepted. The return still runs the
			// finally block, so the busy indicator is cleared.
			if (this.q == null || this.q.Length <= 2)
				{
				Caption = "Invalid Search";
				Error = "Search string must be 3 characters minimum.";
				return;
				}

			App a = App.Current as App;

			List<ActivityInstance> aes = null;

			// The activity search, and saving q as a previous search value, run only outside the
			// ad hoc flow; otherwise aes stays null.
			if (!isFromRaiseAdhocActivity)
			{
			aes= await new SearchForActivitiesRoute(a.aeParams, q).Go();
			await PreviousValues.AddValue
				(
				a.pipeAE,
				PreviousValueFunctions.TypeOfPreviousValues.SearchTextStream,
				q
				);
			}

			List<XObj> xos = await new SearchForSimObjectsRoute(a.aeParams, q).Go();

			Caption = "Search Complete '" + q + "'";

			// The zero-results message appears only when both searches come back null or empty.
			if (
				   (aes == null || aes.Count == 0)
				&& (xos == null || xos.Count == 0)
				)
				{
				Error = "Your search returned zero results.";
				return;
				}

			if (aes != null)
				{
				// A single activity in the Saved or WorkInProgress state opens its details page at
				// once, and it is still added to the list below.
				if (aes.Count == 1)
					{
					ActivityInstance ai = aes[0];
					if (ai.C == ActivityInstance.State.Saved || ai.C == ActivityInstance.State.WorkInProgress)
						{
						await AppWorkflows.Navigate.ActivityDetails(ai.id);
						}
					}

				foreach (ActivityInstance o in aes)
					{
					this.SearchResults1.Add(
						new CollItem_VM(
							this.parentPage_vm,
							BrowseContexts.SearchResults_Activities,
							o, null, this)
						);
					}
				// With more than 50 activities, one extra item built from (1, 50) is added after
				// all of them, so 60 activities give 61 items. The object lists add their extra
				// item with 2 instead.
				if (aes.Count > 50)
					{ 
					this.SearchResults1.Add(
						new CollItem_VM(
							this.parentPage_vm,
							1,
							50)
						);
					}
				}

			if (xos != null)
				{
				// All three lists are filtered from the same xos and sorted by D. An object that
				// matches a B filter and the C filter appears in two tabs.
				List<XObj> components = xos.Where(q => q.B == 9)
					.OrderBy(x => x.D)
					.ToList();

				foreach (XObj o in components)
					{
					this.SearchResults2.Add(
						new CollItem_VM(
							this.parentPage_vm,
							BrowseContexts.SearchResults_Components,
							o, null, this)
						);
					}
				if (components.Count > 50)
					{
					this.SearchResults2.Add(
						new CollItem_VM(
							this.parentPage_vm,
							2,
							50)
						);
					}

				// Cables and saved layouts reuse the SearchResults_Components browse context.
				List<XObj> cables = xos.Where(q => q.B == 10)
						.OrderBy(x => x.D)
						.ToList();

				foreach (XObj o in cables)
					{
					this.SearchResults3.Add(
						new CollItem_VM(
							this.parentPage_vm,
							BrowseContexts.SearchResults_Components,
							o, null, this)
						);
					}
				if (cables.Count > 50)
					{
					this.SearchResults3.Add(
						new CollItem_VM(
							this.parentPage_vm,
							2,
							50)
						);
					}

				List<XObj> slayouts = xos.Where(q => q.C == 1819)
						.OrderBy(x => x.D)
						.ToList();

				foreach (XObj o in slayouts)
					{
					this.SearchResults4.Add(
						new CollItem_VM(
							this.parentPage_vm,
							BrowseContexts.SearchResults_Components,
							o, null, this)
						);
					}
				if (slayouts.Count > 50)
					{
					this.SearchResults4.Add(
						new CollItem_VM(
							this.parentPage_vm,
							2,
							50)
						);
					}
				}
				if (!isFromRaiseAdhocActivity)
				{
				// The Activities tab exists only outside the ad hoc flow, so its lookup is
				// guarded. Each count includes the trailing extra item when one was added.
				this.TabPages.FirstOrDefault(x => (x as SearchResultsTabItem_VM).Context == TabContexts.Activities).itemCount = SearchResults1.Count;
				} 
			this.TabPages.FirstOrDefault(x => (x as SearchResultsTabItem_VM).Context == TabContexts.Components).itemCount = SearchResults2.Count;
			this.TabPages.FirstOrDefault(x => (x as SearchResultsTabItem_VM).Context == TabContexts.Cables).itemCount = SearchResults3.Count;
			this.TabPages.FirstOrDefault(x => (x as SearchResultsTabItem_VM).Context == TabContexts.SavedLayouts).itemCount = SearchResults4.Count;
			}
		catch (Exception ex)
			{
			// A failure in either search route ends loading here; lists already filled keep their
			// items.
			this.Error = ex.Message;
			}
		finally
			{
			// This is raised on every path, including the early returns, so the visible list
			// rebinds to the current tab's collection.
			this.RaisePropertyChanged("SearchResults");
			this.Update_Busy_Status
				(
				false
				);
			}
		}//eom
	#endregion



	}//eoc
