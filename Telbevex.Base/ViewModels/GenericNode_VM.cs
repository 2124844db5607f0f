/*
 * Abstract tree node with a parent, observable children, and expansion and selection state.
 * Subclasses supply NewChildNode and LoadChildren. ResetChildren empties the children and marks
 * them unloaded so they can be loaded again. IsExpanded and IsSelected raise their change hook on
 * every set, even when the value is unchanged. Children and most state are JsonIgnore'd, so
 * serializing a node writes HasChildren and subclass members but never the subtree.
 */
using Newtonsoft.Json;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace Telbevex.Base.ViewModels
{
    public abstract class GenericNode_VM : Base_VM
    {
        [JsonIgnore]
        public bool ChildrenLoaded { get; set; }

        public bool HasChildren { get; set; }

        [JsonIgnore]
        public string IconFont1 { get; set; }
        [JsonIgnore]
        public string IconFont2 { get; set; }

        private bool _IsExpanded;
        [JsonIgnore]
        public bool IsExpanded
        {
            get { return _IsExpanded; }
            set
            {
                _IsExpanded = value;
                RaisePropertyChanged("IsExpanded");
            }
        }

        [JsonIgnore]
        public bool IsLoaded { get; set; }

        [JsonIgnore]
        public bool IsRootNode { get; set; }
        
        private bool _IsSelected;
        [JsonIgnore]
        public bool IsSelected
        {
            get { return _IsSelected; }
            set
            {
                _IsSelected = value;
                RaisePropertyChanged("IsSelected");
            }
        }

        [JsonIgnore]
        public GenericNode_VM ParentNode { get; set; }


        [JsonIgnore]
        public ObservableCollection<GenericNode_VM> Children { get; set; } = new ObservableCollection<GenericNode_VM>();


        public abstract GenericNode_VM NewChildNode(GenericCore_VM core);

        public abstract Task LoadChildren(GenericCore_VM core, object dispatcher);

        /// <summary>
        /// Marked async but awaits nothing, so it completes synchronously.
        /// </summary>
        public virtual async Task AddChild(object dispatcher, GenericNode_VM child)
        {
            Children.Add(child);
        }

        public virtual async Task ResetChildren(GenericCore_VM core, object dispatcher, bool addLoadingNodeIfItHadChildren)
        {
            // Taken before Clear, since the count is always zero afterwards.
            bool hadChildren = Children != null && Children.Count > 0;
            Children.Clear();
            ChildrenLoaded = false;
            if (addLoadingNodeIfItHadChildren && hadChildren)
            {
                // When addLoadingNodeIfItHadChildren is true and there were children, one node
                // from NewChildNode is put back, so the node still shows a child while
                // ChildrenLoaded is false.
                Children.Add(NewChildNode(core));
            }
        }
     }
}
