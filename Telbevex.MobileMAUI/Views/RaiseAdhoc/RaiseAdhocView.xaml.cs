namespace Telbevex.MobileMAUI.Views.RaiseAdhoc;
public partial class RaiseAdhocView : ContentView
{
    public RaiseAdhocView()
    {
        InitializeComponent();
    }



    /// <summary>
    /// Each tab handler only sets Context on the view model and changes no controls itself.
    /// </summary>
    private void AlreadySelected_Tapped(object sender, TappedEventArgs e)
    {
        // Without this check the cast below would throw if a tap arrives while BindingContext is
        // null or another type; such taps are ignored.
        if (BindingContext == null || ((BindingContext is RaiseAdhoc_VM) == false))
        {
            return; // View model not loaded yet
        }

        // The user switched to the Already Selected tab
        ((RaiseAdhoc_VM)BindingContext).Context = RaiseAdhoc_VM.ContextTypes.AlreadySelected;
    }



    private void Search_Tapped(object sender, TappedEventArgs e)
    {
        if (BindingContext == null || ((BindingContext is RaiseAdhoc_VM) == false))
        {
            return; // View model not loaded yet
        }

        // The user switched to the Search tab
        ((RaiseAdhoc_VM)BindingContext).Context = RaiseAdhoc_VM.ContextTypes.Search;
    }



    private void TextDescription_Tapped(object sender, TappedEventArgs e)
    {
        if (BindingContext == null || ((BindingContext is RaiseAdhoc_VM) == false))
        {
            return; // View model not loaded yet
        }

        // The user switched to the Text Description tab
        ((RaiseAdhoc_VM)BindingContext).Context = RaiseAdhoc_VM.ContextTypes.TextDescription;
    }
}
