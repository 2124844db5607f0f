using System;
using System.Collections.Generic;
using System.Linq;

namespace Telbevex.TrafficRouter.Base
{
    /// <summary>
    /// Add and Remove are routed through UiThreadInvoker so bound views see changes on their own
    /// thread. Lookups run on the caller's thread.
    /// </summary>
    public class TempTableDescriptors : System.Collections.ObjectModel.ObservableCollection<TempTableDescriptor>
    {
        /// <summary>
        /// Static, so one invoker serves every instance. When it is null, changes run inline. If it
        /// queues rather than runs, the change may not be visible when Add or Remove returns.
        /// </summary>
        public static Action<Action> UiThreadInvoker { get; set; }

        private void RunOnUi(Action a)
        {
            var invoker = UiThreadInvoker;
            if (invoker != null) invoker(a);
            else a();
        }

        public void Add(String TableName, string ReasonTableWasCreated, string WhenShouldTableBeCleanedUp)
        {
            RunOnUi(() => base.Add(new TempTableDescriptor(TableName, ReasonTableWasCreated, WhenShouldTableBeCleanedUp)));
        }

        public bool ContainsTable(String tempTableName)
        {
            // Matching is exact, case-sensitive string equality on TableName.
            return this.FirstOrDefault(x => x.TableName == tempTableName) != null;
        }

        public bool Remove(String tempTableName, string debugSource)
        {
            var ttd = this.FirstOrDefault(x => x.TableName == tempTableName);
            // Only the first entry with that name is removed. True is returned as soon as a match
            // is found, before a queued removal has run.
            if (ttd != null) { RunOnUi(() => base.Remove(ttd)); return true; }
            else
            {
                return false;
            }
        }

        public void DebugDump()
        {
        }
    }

    /// <summary>
    /// Some features dynamically create tables and the developer is 
    /// supposed to specify when they should be cleaned up. However, sometimes there are 
    /// situations where not all circumstances are accounted for.
    /// This was added for help in debugging; to catch cases where temp tables
    /// are not being cleaned up when they should.
    /// </summary>
    public class TempTableDescriptor
    {
        public string CreationTime { get; private set; }
        public string ReasonTableWasCreated { get; private set; }
        public string TableName { get; private set; }
        public string WhenShouldTableBeCleanedUp { get; private set; }

        /// <summary>
        /// Some features dynamically create tables and the developer is 
        /// supposed to specify when they should be cleaned up. However, sometimes there are 
        /// situations where not all circumstances are accounted for.
        /// This was added for help in debugging; to catch cases where temp tables
        /// are not being cleaned up when they should.
        /// </summary>
        public TempTableDescriptor(string TableName, string ReasonTableWasCreated, string WhenShouldTableBeCleanedUp)
        {
            // Time of day only, with no date, so entries from different days cannot be told apart.
            this.CreationTime = DateTime.Now.ToShortTimeString();
            this.TableName = TableName;
            this.ReasonTableWasCreated = ReasonTableWasCreated;
            this.WhenShouldTableBeCleanedUp = WhenShouldTableBeCleanedUp;
        }

        public override string ToString()
        {
            return $"[ Temp table '{TableName}' which was created {CreationTime} for the reason {ReasonTableWasCreated} and should be cleaned up when {WhenShouldTableBeCleanedUp} ]";
        }
    }
}
