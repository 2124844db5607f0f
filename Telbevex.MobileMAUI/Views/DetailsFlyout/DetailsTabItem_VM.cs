/*
 * View model for one tab of a details flyout. The constructor turns a Contexts value into a glyph
 * and caption, adds fixed light and dark colour schemes, and keeps the view model the tab belongs
 * to. IsActivity, IsDAD and IsMenu sort the context into groups. ResetOnMainThread clears base
 * state, ChildIndex and the attached view model together.
 */
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Graphics;

namespace Telbevex.MobileMAUI.Views.DetailsFlyout;

public class DetailsTabItem_VM : BaseTabItem_VM
{
	/// <summary>
	/// Explicit values start each group in its own range, and later members count up from them, so
	/// ActivityData is 2 and DADData is 102.
	/// </summary>
	public enum Contexts
	{
		ActivitySummary = 1,
		ActivityData,
		ActivityFiles,
		ActivityHistory,
		ActivitySubmit,
		ActivityRaiseNewAdhoc,

		DADSummary = 101,
		DADData,
		DADAttachments,
		DADConnections,
		DADRelationships1,
		DADRelatedActivities,
		DADRaiseAdhoc,
		DADContainedComponents,
		DADContainedConnectors,
		GeoPosition = 201
	}

	/// <summary>
	/// Only the parameterised constructor sets this. The parameterless one leaves it at 0, which
	/// matches no member, so all three Is methods return false.
	/// </summary>
	public Contexts Context { get; private set; }

	public BaseView_VM vm_View { get; set; }

	public int ChildIndex { get; set; }

	public DetailsTabItem_VM(Contexts context, BaseView_VM vm_View)
	{
		this.vm_View = vm_View;

		Context = context;
		isItemCountVisible = false;

		// Every named member has a case. An int cast to Contexts that is not a member leaves
		// GlyphIcon and Text at their base values.
		switch (context)
		{
			case Contexts.ActivitySummary:
				GlyphIcon = "\ue06e";
				Text = "Summary";
				break;

			case Contexts.ActivityData:
				GlyphIcon = "\uebA7";
				Text = "Data";
				break;

			case Contexts.ActivityFiles:
				GlyphIcon = "\ue07F";
				Text = "Attachments";
				break;

			case Contexts.ActivityHistory:
				GlyphIcon = "\ue21C";
				Text = "Change Log";
				break;

			case Contexts.ActivitySubmit:
				GlyphIcon = "\ue691";
				Text = "Finalise";
				break;
			case Contexts.ActivityRaiseNewAdhoc:
				GlyphIcon = "\uebA5";
				Text = "Raise New Activity";
				break;

			case Contexts.DADSummary:
				GlyphIcon = "\ue765";
				Text = "Summary";
				break;

			case Contexts.DADData:
				GlyphIcon = "\ue353";
				Text = "Data";
				break;

			case Contexts.DADConnections:
				GlyphIcon = "\ue9de";
				Text = "Connections";
				break;

			case Contexts.DADAttachments:
				GlyphIcon = "\ue081";
				Text = "Reference Materials";
				break;

			case Contexts.DADRelationships1:
				GlyphIcon = "\ue661";
				Text = "Relationships";
				break;
			case Contexts.DADContainedComponents:
				GlyphIcon = "\ue661";
				Text = "Contained Components";
				break;
			case Contexts.DADContainedConnectors:
				GlyphIcon = "\ue661";
				Text = "Contained Connectors";
				break;

			case Contexts.DADRelatedActivities:
				GlyphIcon = "\ue06e";
				Text = "Related Activities";
				break;

			case Contexts.DADRaiseAdhoc:
				GlyphIcon = "\uebA5";
				Text = "Raise New Activity";
				break;

			case Contexts.GeoPosition:
				GlyphIcon = "\ue3E1";
				Text = "Location";
				break;
		}

		// Both themes get identical colours, so the tab looks the same in light and dark mode.
		ColorSchemes.Add(new ColorScheme(AppTheme.Light, true, Colors.DodgerBlue, Colors.Gray, Colors.White, Colors.White));
		ColorSchemes.Add(new ColorScheme(AppTheme.Dark, true, Colors.DodgerBlue, Colors.Gray, Colors.White, Colors.White));

		this.vm_View = vm_View;
	}

	public DetailsTabItem_VM()
	{
	}

	/// <summary>
	/// GeoPosition counts as an activity tab here. ActivitySubmit is not in this list and is
	/// reported by IsMenu instead.
	/// </summary>
	public bool IsActivity()
	{
		switch (Context)
		{
			case Contexts.ActivitySummary:
			case Contexts.ActivityData:
			case Contexts.ActivityFiles:
			case Contexts.ActivityHistory:
			case Contexts.ActivityRaiseNewAdhoc:
			case Contexts.GeoPosition:
				return true;
		}

		return false;
	}

	public bool IsDAD()
	{
		switch (Context)
		{
			case Contexts.DADSummary:
			case Contexts.DADData:
			case Contexts.DADAttachments:
			case Contexts.DADConnections:
			case Contexts.DADRelationships1:
			case Contexts.DADRelatedActivities:
			case Contexts.DADRaiseAdhoc:
			case Contexts.DADContainedComponents:
			case Contexts.DADContainedConnectors:
				return true;
		}

		return false;
	}

	/// <summary>
	/// DADRaiseAdhoc is matched here and also by IsDAD, so one context can sit in two groups.
	/// </summary>
	public bool IsMenu()
	{
		switch (Context)
		{
			case Contexts.ActivitySubmit:
			case Contexts.DADRaiseAdhoc:
				return true;
		}

		return false;
	}

	/// <summary>
	/// The base reset runs first, then ChildIndex returns to 0. The view model reset is skipped
	/// when vm_View is null.
	/// </summary>
	public override void ResetOnMainThread()
	{
		base.ResetOnMainThread();
		ChildIndex = 0;
		vm_View?.ResetOnMainThread();
	}
}
