/*
 * A popup page whose cancel tap marks its bound view model as not confirmed and awaits that
 * model's callback, plus a tab item view model that takes its caption and glyph icon from a
 * search-results tab context.
 */
using Telbevex.MobileMAUI.Views;
using Telbevex.TrafficRouter;
using Mopups.Pages;

namespace Telbevex.MobileMAUI.Popups.SearchResults;

public partial class SearchResultsPopup : PopupPage
{
    public SearchResultsPopup()
    {
        InitializeComponent();
    }

    private async void Cancel_Tapped( object sender, EventArgs e )
    {
        // The binding context must already be a SearchResults_VM, or this cast fails.
        SearchResults_VM vm = (SearchResults_VM)this.BindingContext;

        // Cleared before the callback so the callback sees a cancel, not an OK.
        vm.WasOkTapped = false;

        // For this page the message is "SearchResultsPopup cancel tapped".
        await vm.PopupCallback( this.GetType().Name + " cancel tapped" );
    }
}

public class SearchResultsTabItem_VM : BaseTabItem_VM
{
    public SearchResults_VM.TabContexts Context { get; private set; }

    public SearchResultsTabItem_VM( SearchResults_VM.TabContexts context )
    {
        this.Context = context; 

        this.isItemCountVisible = true;

        // A sample object of the tab's kind, built only to pick the icon.
        Telbevex.Base.Objects.Obj atype = null;

        switch (context)
        {
            case SearchResults_VM.TabContexts.Activities:
                atype = new Telbevex.Base.Objects.ActivityInstance();
                this.Text = "Activities";
                break;
            case SearchResults_VM.TabContexts.Components:
                atype = new Telbevex.Base.External.XObj(){B = (int)Telbevex.Base.DADids.Types.Component };
                this.Text = "Components";
                break;
            case SearchResults_VM.TabContexts.Cables:
                atype = new Telbevex.Base.External.XObj() { B = (int)Telbevex.Base.DADids.Types.Connector };
                this.Text = "Cables";
                break;
            case SearchResults_VM.TabContexts.SavedLayouts:
                atype = new Telbevex.Base.External.XObj() { B = (int)Telbevex.Base.DADids.Types.Layout };
                this.Text = "Saved Layouts";
                break;
            // An unlisted context leaves Text unset and passes null to GlyphIconForObj.
            default:
                break;
        }

        this.GlyphIcon = Module1.GlyphIconForObj(atype);
    }
}
