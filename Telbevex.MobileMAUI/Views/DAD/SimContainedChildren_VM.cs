/*
 * Lists the children contained in a wrapper's object, keeping components or connectors depending
 * on the context fixed at construction. Init clears Items and refills it, so a repeated Init
 * replaces the list instead of appending. The view is valid only when at least one child matched.
 */
using System.Collections.ObjectModel;
using Telbevex.Base.CompositeObjects;
using Telbevex.MobileMAUI.Pages;
using Telbevex.MobileMAUI.Views.CollectionList;
using static Telbevex.Base.MobileUser.Browsing;

namespace Telbevex.MobileMAUI.Views.DAD;

/// <summary>
/// The components, or the connectors, contained in an external (DAD) container object.
/// </summary>
public class SimContainedChildren_VM : BaseView_VM
{
    public enum Contexts
    {
        Components,
        Connectors,
    }

    public Contexts Context { get; private set; }

    public ObservableCollection<CollItem_VM> Items { get; private set; } = new ObservableCollection<CollItem_VM>();

    public SimContainedChildren_VM(BasePage_VM parentPage_vm, Contexts context) : base(parentPage_vm)
    {
        Context = context;
    }

    public void Init(SimObjectWrapper sw)
    {
        Items.Clear();
        // Components keep the children whose B is 9; Connectors keep those whose B is 10.
        var b = Context == Contexts.Components ? 9 : 10;
        // A null wrapper, relationships or child list gives an empty sequence, so Items stays
        // empty and the view invalid.
        foreach (var xo in sw?.Relationships?.ContainedChildren?.Where(x => x.B == b) ?? Enumerable.Empty<Telbevex.Base.External.XObj>())
            Items.Add(new CollItem_VM(parentPage_vm, BrowseContexts.Unknown, xo));
        IsValid = Items.Count > 0;
        Update_Busy_Status(false);
    }
}
