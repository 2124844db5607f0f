/*
 * Code-behind for a MAUI content view; its constructor only builds the XAML-defined layout.
 */
namespace Telbevex.MobileMAUI.Views.ActivityStatus;

public partial class TeamAssignmentRowView : ContentView
{
    public TeamAssignmentRowView ()
    {
		InitializeComponent ();}
}
