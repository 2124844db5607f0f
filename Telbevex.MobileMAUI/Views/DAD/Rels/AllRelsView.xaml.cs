/*
 * Code-behind for a view that rebuilds its grid by hand whenever its binding context changes,
 * showing a simulator object's relationship tree and its layer links. Init clears the grid, then
 * either shows an Empty label when there is no object or builds each section in turn. Each section
 * fills a stack of labels inside an inner grid and passes it to AddToMainGrid. That method wraps
 * the grid in a styled border with a header and appends it as a new auto-height row, so sections
 * appear in build order: relationships first, then layer links. Sections with no data are left
 * out.
 */
using Telbevex.Base.Objects.Sim;

using System;
using System.Threading.Tasks;

using Telbevex.MobileMAUI.Pages;

namespace Telbevex.MobileMAUI.Views.DAD.Rels
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class AllRelsView : ContentView
	{
		public AllRelsView ()
		{
			InitializeComponent();

            // Subscribing here means every new binding context causes a full rebuild of the grid
            // rather than a binding-driven update.
            BindingContextChanged += This_BindingContextChanged;
        }


        private async void This_BindingContextChanged(object? sender, EventArgs e)
        {
            // The explicit cast throws if the binding context is some other type. A null context
            // passes through, and Init returns early.
            await Init((SimRelationsAndLayerLinks_VM)BindingContext);
        }


        public async Task Init(SimRelationsAndLayerLinks_VM vm_AssetItemRelationsAndLinks)
        {
            // On null, whatever the grid already shows is left in place.
            if (vm_AssetItemRelationsAndLinks == null) { return; }


            var c = vm_AssetItemRelationsAndLinks.base_vm as Telbevex.Base.ViewModels.SimConnections.SimObjectData_VM;
            // clear out
            grd.Children.Clear();
            // Rows are cleared as well because AddToMainGrid takes each new row index from the
            // current row count, and leftover rows would push the sections down.
            grd.RowDefinitions.Clear();
            if (c.SimObj == null)
            {
                Label lblEmpty = new Label() { Text = "Empty", FontSize = 16, VerticalTextAlignment = TextAlignment.Center };
                // The label is placed in column 1 of the main grid, and no row definitions are
                // added in this branch.
                Grid.SetColumn(lblEmpty, 1);
                grd.Children.Add(lblEmpty);
            }
            else
            {

                
                await Init_RelationshipsSection(vm_AssetItemRelationsAndLinks);

                await Init_LayerLinksSection(vm_AssetItemRelationsAndLinks);
            }

        }


        #region layerlinks


        private async Task Init_LayerLinksSection(SimRelationsAndLayerLinks_VM vm_mobile)
        {
            var c = vm_mobile.base_vm as Telbevex.Base.ViewModels.SimConnections.SimObjectData_VM;

            if (c.Relationships != null && c.Relationships.LayerLinks != null && c.Relationships.LayerLinks.Count > 0)
            {
                Grid LLgrid = new Grid { Margin = new Thickness(10, 0, 10, 0) };

                StackLayout lllayout = new StackLayout();
                // Each layer gets an underlined name label, followed by an indented pair of labels
                // per linked item: its description, then its location.
                foreach (var ll in c.Relationships.LayerLinks)
                {
                    var lbl = new Label() { Text = ll.Layer_Name, FontSize = 16, VerticalTextAlignment = TextAlignment.Center };
                    lbl.HorizontalOptions = LayoutOptions.FillAndExpand;
                    lbl.TextDecorations = TextDecorations.Underline;
                    lllayout.Children.Add(lbl);

                    foreach (var lli in ll.Items)
                    {
                        lbl = new Label() { Text = lli.D, FontSize = 16, VerticalTextAlignment = TextAlignment.Center };
                        lbl.HorizontalOptions = LayoutOptions.FillAndExpand;
                        lbl.Margin = new Thickness(20, 0, 0, 0);
                        lllayout.Children.Add(lbl);

                        lbl = new Label() { Text = "Location : " + lli.Location, TextColor = Colors.DarkGray, FontSize = 14, VerticalTextAlignment = TextAlignment.Center };
                        lbl.HorizontalOptions = LayoutOptions.FillAndExpand;
                        // The negative top margin pulls the grey location line up under its
                        // description.
                        lbl.Margin = new Thickness(20, -3, 0, 0);
                        lllayout.Children.Add(lbl);
                    }
                }
                LLgrid.Children.Add(lllayout);


                AddToMainGrid(LLgrid, "Linked To");

            }
        }


        #endregion

        #region relationships


        private async Task Init_RelationshipsSection(SimRelationsAndLayerLinks_VM vm_mobile)
        {
            var c = vm_mobile.base_vm as Telbevex.Base.ViewModels.SimConnections.SimObjectData_VM;

            if (c.Relationships != null && c.Relationships.TreeNodes != null && c.Relationships.TreeNodes.Count > 0)
            {
                Grid reltree = new Grid { Margin = new Thickness(10, 0, 10, 0) };

                StackLayout reltreestack = new StackLayout();
                foreach (var node in c.Relationships.TreeNodes)
                {
                    AddRelationshipsNode(reltreestack, node);
                }
                reltree.Children.Add(reltreestack);

                AddToMainGrid(reltree, "Relationships");
            }
        }
        private void AddToMainGrid(Grid contentGrid, string headerText)
        {
            Style brdrStyle = (Style)Application.Current.Resources["GroupBoxBorderA"];

            var stack = new GroupHeaderView() { Text = headerText };

            var border = new Border();
            Grid brdGrd = new Grid();
            // The header goes in row 0 and the content in row 1, both sized to their content.
            brdGrd.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
            brdGrd.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });

            brdGrd.Children.Add(stack);
            Grid.SetRow(stack, 0);
            brdGrd.Children.Add(contentGrid);
            Grid.SetRow(contentGrid, 1);

            border.Style = brdrStyle;
            border.Content = brdGrd;

            // The index is read before the row is added, so it equals the new row's index. With
            // two rows already present, the border lands in row 2.
            int rowIdx = grd.RowDefinitions.Count;
            grd.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
            grd.Children.Add(border);
            Grid.SetRow(border, rowIdx);

        }
        private void AddRelationshipsNode(StackLayout stack, Relationships_Item node)
        {
            StackLayout nodelay = new StackLayout() {Orientation= StackOrientation.Horizontal };
            // Indentation grows by 22 per depth level because every node goes into one flat
            // vertical stack. Depth 2 gives a left margin of 44.
            nodelay.Margin = new Thickness(node.Depth * 22,0,0,0);

            var cc = Module1.GlyphColorForObj(node.xobj);
            var ic = Module1.GlyphIconForObj(node.xobj);
            // The glyph and colour come from Module1 for the node's object and are drawn with the
            // MaterialIcons font at 22 by 22.
            FontImageSource glyph2 = new FontImageSource { Glyph = ic, Color = cc, FontFamily = "MaterialIcons" };

            var image2 = new Image { Margin = new Thickness(2, 0) };
            image2.Source = glyph2;
            image2.HeightRequest = 22;
            image2.WidthRequest = 22;
            image2.VerticalOptions = LayoutOptions.Center;

                nodelay.Children.Add(image2);



            Label nodeLabel = new Label() { Text = node.D, FontSize = 14, VerticalTextAlignment = TextAlignment.Center };
            nodeLabel.HorizontalOptions = LayoutOptions.FillAndExpand;
            nodeLabel.Margin = new Thickness(3, 0, 0, 0);

            nodelay.Children.Add(nodeLabel);

            stack.Children.Add(nodelay);

            // Leaf nodes end the recursion here.
            if (node.ChildNodes == null || node.ChildNodes.Count == 0) { return; }

            // Children are added depth-first, right after their parent, so the flat stack reads in
            // tree order.
            foreach (var xchild in node.ChildNodes)
            {
                AddRelationshipsNode(stack, xchild);
            }
        }
        #endregion

    }
}
