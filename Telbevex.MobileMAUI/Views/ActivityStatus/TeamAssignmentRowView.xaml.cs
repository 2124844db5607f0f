/*
 * A grid row that loads its XAML layout and runs Refresh each time it receives a team-assignment
 * view model as binding context.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;


using Telbevex.Base.Objects;
using Telbevex.Base;

namespace Telbevex.MobileMAUI.Views.ActivityStatus;

public partial class TeamAssignmentRowView : Grid
{
    /// <summary>
    /// The direct cast throws if BindingContext holds another type; null yields null.
    /// </summary>
    public TeamAssignment_VM VM => (TeamAssignment_VM)BindingContext;
    public TeamAssignmentRowView()
	{
		InitializeComponent();

        BindingContextChanged += async (a,s) => {
            // The type check skips null, so clearing the context triggers no refresh.
            if (BindingContext is TeamAssignment_VM vm)
            {
                await Refresh();
            }
        };
    }

    private async Task Refresh()
    {
    }
}
