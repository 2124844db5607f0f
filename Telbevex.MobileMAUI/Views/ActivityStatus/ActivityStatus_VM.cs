/*
 * Fills a status panel for one activity on an ActivityDetails2_VM parent page. Init_ForAnActivity
 * copies the activity's description, reference and state colour and texts from the app's grouped
 * activity states, plus the date of its first user-driven event and whether the parent holds an
 * existing change set. It then awaits Refresh_TeamsAndDueDates, which lists assignments and team
 * members one item at a time. The parent must be supplied through the constructor that takes a
 * page view model before any Init method runs.
 */
using Telbevex.Base;using Telbevex.Base.Objects;using Telbevex.Base.CompositeObjects;using Telbevex.Base.Rel;using Telbevex.MobileMAUI.Pages;using Telbevex.MobileMAUI.Pages.DetailsActivity;using System.Collections.ObjectModel;using System.Diagnostics;
namespace Telbevex.MobileMAUI.Views.ActivityStatus;

public class ActivityStatus_VM : BaseView_VM
{
	#region PROPS AND FIELDS
	/// <summary>
	/// Casts on every read, so a parent page view model of another type throws
	/// InvalidCastException; with the parameterless constructor, parentPage_vm is null and so is
	/// this.
	/// </summary>
	public new ActivityDetails2_VM parent { get => (ActivityDetails2_VM)parentPage_vm; }

	private string _Activity_D = "";
	public string Activity_D
	{
		get => _Activity_D;
		// Raises the change only when the value really differs, unlike the later setters, which
		// always raise.
		set { if (_Activity_D != value) { _Activity_D = value; RaisePropertyChanged(nameof(Activity_D)); } }
	}

	private string _Activity_id = "";
	public string Activity_id
	{
		get => _Activity_id;
		set { if (_Activity_id != value) { _Activity_id = value; RaisePropertyChanged(nameof(Activity_id)); } }
	}

	private Color _GlyphColor = Colors.DodgerBlue;
	public Color GlyphColor
	{
		get => _GlyphColor;
		set { _GlyphColor = value; RaisePropertyChanged(nameof(GlyphColor)); }
	}

	private string _GlyphIcon;
	public string GlyphIcon
	{
		get => _GlyphIcon;
		set { _GlyphIcon = value; RaisePropertyChanged(nameof(GlyphIcon)); }
	}


	private bool _HasExistingChanges;
	public bool HasExistingChanges
	{
		get => _HasExistingChanges;
		set { _HasExistingChanges = value; RaisePropertyChanged(nameof(HasExistingChanges)); }
	}

	private string _LastModified = "";
	public string LastModified
	{
		get => _LastModified;
		set { _LastModified = value; RaisePropertyChanged(nameof(LastModified)); }
	}


	public ObservableCollection<TeamAssignment_VM> TeamAssignments { get; set; } = [];

	public ObservableCollection<User> AssignedTeamMembers { get; set; } = [];


	private string _Status_Description1 = "";
	public string Status_Description1
	{
		get => _Status_Description1;
		set { _Status_Description1 = value; RaisePropertyChanged(nameof(Status_Description1)); }
	}

	private string _Status_Description2 = "";
	public string Status_Description2
	{
		get => _Status_Description2;
		set { _Status_Description2 = value; RaisePropertyChanged(nameof(Status_Description2)); }
	}

	#endregion
	#region INITIALIZE
	public ActivityStatus_VM(BasePage_VM parentPage_vm) : base(parentPage_vm)
	{
		// The panel starts hidden until something else shows it.
		IsVisible = false;
	}

	//- Overloaded for intialization
	public ActivityStatus_VM() : base(null) { }

	public override void ResetOnMainThread()
	{
		base.ResetOnMainThread();
		GlyphIcon = "\uE54B";
	}

	public async Task Init_ForAnActivity()
	{
		App app = (App)Application.Current;

		Activity_D = parent.afl.Activity.D;
		Activity_id = $"Ref: {parent.afl.Activity.id}";
		// The state code C picks the scope that supplies the colour and both descriptions.
		ActivityStateForAppScope curr = app.GroupedActivityStates.GetScopeForState(parent.afl.Activity.C);
		GlyphIcon = "\uE06E";
		GlyphColor = Color.FromRgb(curr.colorR, curr.colorG, curr.colorB);
		Status_Description1 = curr.short_name;
		// Wraps the long description in brackets, so "Awaiting review" displays as "(Awaiting
		// review)".
		Status_Description2 = "(" + curr.long_description + ")";


		// Only the first user-driven event counts; with none, LastModified keeps its previous
		// value.
		if (parent.afl.Activity.UserDrivenEvents != null && parent.afl.Activity.UserDrivenEvents.Count > 0)
		{
			UserDrivenEvent ude = parent.afl.Activity.UserDrivenEvents[0];
			DateTime modded = ude.DateLastModified;
			LastModified = ude.Date;
		}

		HasExistingChanges = parent._existingChangeSet != null;

		await Refresh_TeamsAndDueDates(parent.afl);
	}

	public async Task Init_ForAnAdhoc()
	{
		var sim = parent._simWrapper;
		var template = parent._template;
	}

	private async Task Refresh_TeamsAndDueDates(ActivityFullyLoaded afl)
	{
		bool hasProcessedProject = false;

		Team team = null;

		//- Sloooow code, so a stopwatch is helpful for trouble-shooting
		Stopwatch stop = new Stopwatch();
		stop.Start();

		//- Redrill on this process. Should have only have 1 assignment of either an
		//- "Activity Required" or an "Incident Response" (Activity is required to be in 1 or the other
		//- namely rtB == 1 or == 3). Or this could possibly have something that is
		//- just required for "My Team", which is > 3.
		
		if (afl.Activity.Assignments != null)
		{
			// Entries are appended to whatever TeamAssignments already holds.
			foreach (ActivityAssignmentAndPlan aap in afl.Activity.Assignments)
			{
				TeamAssignment_VM taVM = new TeamAssignment_VM();
				taVM.Init(aap, afl.Activity, afl.ActivityRuleset);
				TeamAssignments.Add(taVM);

				await Task.Delay(10);//- To show animation of adding 1 item at time
				
				// Any assignment whose parent is a project stops the fallback project entry below.
				if (aap.Parent.A == ObjTypes.Project)
					hasProcessedProject = true;

				// Keeps the last team-owned assignment marked ActivityRequired.
				if (aap.Assignment.rtB == Rel_ActivityRuleset_Teams.enRequiredActions.ActivityRequired && aap.Parent is Team)
				{
					team = (Team)aap.Parent;
				}
			}
		}

		// With no project among the assignments, the app's current project is added as a bare
		// entry with no plan and no assignment.
		if (!hasProcessedProject)
		{
			//- We just need to put the project in as an assignment
			App app = (App)Application.Current;
			
			ActivityAssignmentAndPlan aap = new ActivityAssignmentAndPlan
			{
				Parent = app.telbevexCaptu.project,
				Plan = null,
				Assignment = null
			};

			TeamAssignment_VM taVM = new TeamAssignment_VM();
			taVM.Init(aap, afl.Activity, afl.ActivityRuleset);
			TeamAssignments.Add(taVM);
			await Task.Delay(10);
		}


		RaisePropertyChanged(nameof(TeamAssignments));

		if (afl.AssignedTeamMembers != null)
		{
			// Replaced only when the loaded list is non-null; otherwise the previous members stay.
			AssignedTeamMembers.Clear();
			foreach (User u in afl.AssignedTeamMembers)
			{
				AssignedTeamMembers.Add(u);
				await Task.Delay(10);
			}
			RaisePropertyChanged(nameof(AssignedTeamMembers));
		}
	}
	#endregion
}
