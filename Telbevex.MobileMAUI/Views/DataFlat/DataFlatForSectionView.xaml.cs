/*
 * Code-behind for a XAML-compiled view; its constructor only loads the markup.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace Telbevex.MobileMAUI.Views.DataFlat
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class DataFlatForSectionView
	{
		public DataFlatForSectionView ()
		{
			
			// Builds the controls declared in the XAML.
			InitializeComponent ();
			
		}
	}
}
