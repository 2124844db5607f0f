/*
 * Wraps one node of a pivot tree for display in the mobile UI, taking its expansion flag, leaf
 * status, colour and state summary from the node object it is built around. The constructor fills
 * the node's grouped state summary from the app's grouped activity states, decides whether it is a
 * leaf, and then clears the node's own child list. IsExpanded writes through to the node and
 * recomputes whether the collapsed state summary is shown, which happens only on tablets.
 * ItemCount sums the node's state counts for two object kinds.
 */
using Telbevex.Base;
using Telbevex.Base.CompositeObjects;
using Telbevex.Base.External;
using Telbevex.Base.MobileUser;
using Telbevex.Base.Objects;
using Telbevex.Base.ViewModels;
using Telbevex.Base.ViewModels.Pivot;
using Microsoft.Maui.Devices;
using System.Collections.ObjectModel;
using System.Linq;
using static Telbevex.MobileMAUI.App;
using Color = Microsoft.Maui.Graphics.Color;
using Colors = Microsoft.Maui.Graphics.Colors;

namespace Telbevex.MobileMAUI.Views.PivotTop
{
	public class PivotNode_VM : Base_VM
	{
		public ObservableCollection<PivotNode_VM> Children
		{
			get
			{
				return _Children;
			}
		}
		private ObservableCollection<PivotNode_VM> _Children = new ObservableCollection<PivotNode_VM>();
		public PivotNode_ForMobile n { get; private set; }
		/// <summary>
		/// Writes straight through to the node; a collapsed non-leaf node shows its summary, but
		/// only on a tablet.
		/// </summary>
		public bool IsExpanded
		{
			get { return n.IsExpanded; }
			set
			{
				if (n.IsExpanded != value)
				{
					n.IsExpanded = value;
					RaisePropertyChanged("IsExpanded");
					var showStateSummary = !value && !IsLeaf;
					if (showStateSummary != ShowStateSummary)
					{
						ShowStateSummary = showStateSummary && DeviceInfo.Current.Idiom == DeviceIdiom.Tablet;
						RaisePropertyChanged("ShowStateSummary");
					}
				}
			}
		}
		private bool _isLeaf = false;
		public bool IsLeaf
		{
			get
			{
				return _isLeaf;
			}
			set
			{
				_isLeaf = value;
				RaisePropertyChanged("IsLeaf");
			}
		}
		public bool ShowStateSummary { get; set; } = false;
        /// <summary>
        /// Empty unless this view model has children and the node has an object and state counts;
        /// state counts summing to 1 give "1 item", summing to 3 give "3 items".
        /// </summary>
        public string ItemCount
        {
            get
            {
                if (this.Children == null || this.Children.Count == 0 || this.n.Obj == null || this.n.StateCount == null)
                    return "";
                else
                {
                    switch (this.n.Obj.A)
                    {
                        case ObjTypes.SensorStandard:
                        case ObjTypes.SimObject_Object:
                            int total = this.n.StateCount.Sum();
                            if (total == 1)
                                return (total + " item");
                            else
                                return (total + " items");
                        default:
                            return "";
                    }
                }
            }
        }
        /// <summary>
        /// Returns early when the source is null, and again when its children are null, so IsLeaf,
        /// ShowStateSummary and the glyph colour then keep their defaults.
        /// </summary>
        public PivotNode_VM(App app, PivotNode_ForMobile source, int pt_id, bool showStateSummary) : base(false)
		{
			n = source;
			if (n == null) return;
			n.pt_id = pt_id;

			// Set before the children check, so even a node with null children gets its summary.
			n.StateSummary = Telbevex.Base.ViewModels.Pivot.PivotNode_VM.GetGroupedStateCounts(n.StateCount, app.GroupedActivityStates);

			if (n.Children == null) return;
			IsLeaf = n.Children.Count == 0;
			ShowStateSummary = DeviceInfo.Current.Idiom == DeviceIdiom.Tablet && !IsLeaf;
			// GlyphColor is left untouched when the node has no object.
			if (n.Obj != null)
			{
				switch (n.Obj.A)
				{
					case ObjTypes.ActivityInstance:
						Telbevex.Base.ActivityStateForAppScope s = app.GroupedActivityStates.GetScopeForState(((ActivityInstance)n.Obj).C);
						n.GlyphColor = Color.FromRgb(s.colorR, s.colorG, s.colorB);
						break;
					default:
						n.GlyphColor = Colors.DodgerBlue;
						break;
				}
			}
			// Runs after IsLeaf is computed, so IsLeaf reflects the child count from before
			// clearing.
			n?.Children.Clear();
		}
	}
}
