namespace Telbevex.MobileMAUI.Views.PivotTop
{
    public partial class PivotTopView : ContentView
    {
        public PivotTopView()
        {
            InitializeComponent();
        }

        /// <summary>A node with children expands, loading them through the list's command (mine or the team's); tapped again it folds.</summary>
        private void Node_Tapped(object sender, TappedEventArgs e)
        {
            var node = (PivotNode_VM)((BindableObject)sender).BindingContext;
            var vm = (PivotTop_VM)BindingContext;
            // Leaves ignore taps. Folding keeps the loaded children, and each expand reloads them,
            // because the loader clears the list first.
            if (node.IsLeaf) return;
            node.IsExpanded = !node.IsExpanded;
            if (node.IsExpanded)
                (vm.ShowTeamActivities ? vm.LoadTeamNodesChildrenCommand : vm.LoadMyNodesChildrenCommand).Execute(node);
        }
    }
}
