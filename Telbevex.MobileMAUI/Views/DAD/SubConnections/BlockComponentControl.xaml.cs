/*
 * MAUI content view whose constructor only loads its XAML layout.
 */
using Microsoft.Maui.Controls;

namespace Telbevex.MobileMAUI.Views.DAD.SubConnections;

public partial class BlockComponentControl : ContentView
{
	public BlockComponentControl()
	{
		// Builds the XAML elements; named children stay null until this runs.
		InitializeComponent();
	}
}
