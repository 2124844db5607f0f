/*
 * Base for view models, holding an enabled flag and a loading-node counter. Each fires a virtual
 * hook only when its value actually changes. Both hooks are empty here for subclasses to override,
 * and both properties are kept out of JSON.
 */
using Newtonsoft.Json;
using System;

namespace Telbevex.Base.ViewModels
{
    public class Base_VM
    {
        private bool _IsEnabled;
        [JsonIgnore]
        public bool IsEnabled
        {
            get { return _IsEnabled; }
            set
            {
                if (value != _IsEnabled)
                {
                    _IsEnabled = value;
                    RaisePropertyChanged("IsEnabled");
                }
            }
        }

        private Int32 _NumberOfLoadingNodes;
        [JsonIgnore]
        public Int32 NumberOfLoadingNodes
        {
            get { return _NumberOfLoadingNodes; }
            set
            {
                if (value != _NumberOfLoadingNodes)
                {
                    // Only the write is locked; the comparison before it and the
                    // NumberOfLoadingNodesChanged call after it run outside the lock.
                    lock (this._node_lock)
                    {
                        _NumberOfLoadingNodes = value;
                    }
                    NumberOfLoadingNodesChanged();
                }
            }
        }

        private readonly object _node_lock = new object();

        protected virtual void NumberOfLoadingNodesChanged()
        {
        }

        protected virtual void RaisePropertyChanged(string propName)
        {
        }
    }
}
