/*
 * Code-behind for a Mopups popup page, which only loads its XAML layout.
 */
using Mopups.Animations;
using Mopups.Enums;
using Mopups.Pages;

namespace Telbevex.MobileMAUI.Popups;

public partial class LoadingGpsCoords : PopupPage
{
    public LoadingGpsCoords()
    {
	    InitializeComponent();
    }
}
