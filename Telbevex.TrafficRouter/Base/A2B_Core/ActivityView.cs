/*
 * Maps router-side composite objects into their base counterparts through overloads of one static
 * Go method, chosen by the compile-time type of the argument. Leaf objects and relations go to
 * A2B_Obj, A2B_Rel, A2B_External and A2B_ViewModels. Nested composites call back into this class:
 * an activity converts its wrapper and assignment plans, and wrappers and relationship items
 * recurse through their tree nodes.
 */
using Telbevex.Base;
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Telbevex.Base.Objects;
using Telbevex.Base.Rel;

namespace Telbevex.TrafficRouter.Base.A2B_Core
{
    public static class A2B_Composite
    {

        /// <summary>
        /// Null input gives null. Flags read with Value must be present, and list members that are
        /// null in the source are left untouched in the output.
        /// </summary>
        public static Telbevex.Base.CompositeObjects.ActivityFullyLoaded Go(Telbevex.TrafficRouter.BaseCore.Telbevex_Base_CompositeObjects_ActivityFullyLoaded a)
        {
            if (a == null) return null;

            var output = new Telbevex.Base.CompositeObjects.ActivityFullyLoaded();
            output.Activity = A2B_Core.A2B_Obj.Go(a.Activity);
            output.ActivityRuleset = A2B_Core.A2B_Obj.Go(a.ActivityRuleset);
            output.rs_ai = A2B_Core.A2B_Rel.Go(a.Rs_ai);
            output.SimWrapper = A2B_Composite.Go(a.SimWrapper);
            output.ExternalMatch = A2B_Core.A2B_Rel.Go(a.ExternalMatch);
            // The converted activity gets its assignment list rebuilt here, so this runs only when
            // the source activity exists and has assignments.
            if (a.Activity != null && a.Activity.Assignments != null)
            {
                output.Activity.Assignments = new List<Telbevex.Base.CompositeObjects.ActivityAssignmentAndPlan>();
                foreach (var assignment in a.Activity.Assignments)
                {
                    // Resolves to the ActivityAssignmentAndPlan overload, which does no null
                    // check, so a null assignment entry throws.
                    output.Activity.Assignments.Add(Go(assignment));
                }
            }

            // Both flags are unwrapped with Value, so they must be set on every source activity;
            // an unset one throws.
            output.isActivityDataEntryEnabled = a.IsActivityDataEntryEnabled.Value;
            output.isDataSignoffsEnabled = a.IsDataSignoffsEnabled.Value;
            if (a.DataSignoffs != null)
            {
                output.DataSignoffs = new List<Telbevex.Base.ViewModels.DataSignoff_VM>();
                foreach (var d in a.DataSignoffs)
                {
                    output.DataSignoffs.Add(A2B_Core.A2B_ViewModels.Go(d));
                }
            }

            if (a.AssignedTeamMembers != null)
            {
                output.AssignedTeamMembers = new List<Telbevex.Base.Objects.User>();
                foreach (var user in a.AssignedTeamMembers)
                {
                    output.AssignedTeamMembers.Add(A2B_Core.A2B_Obj.Go(user));
                }
            }

            output.AssignedUserCategory = a.AssignedUserCategory;
            if (a.DataRecHistory != null)
            {
                output.DataRecHistory = new List<Telbevex.Base.CompositeObjects.ActivityDataRecHistory>();
                foreach (var d in a.DataRecHistory)
                {
                    // Entries without an IdD are dropped rather than mapped, so the output history
                    // can be shorter than the source: three entries with one missing IdD give two.
                    if (d.IdD.HasValue)
                    {
                        // A null LastModified_Date stays null; otherwise its DateTime part is
                        // copied, and the user fields are copied as they are.
                        output.DataRecHistory.Add(new Telbevex.Base.CompositeObjects.ActivityDataRecHistory()
                        {
                            IdD = d.IdD.Value,
                            LastModified_Date = (d.LastModified_Date == null) ? (DateTime?)null : d.LastModified_Date.Value.DateTime,
                            LastModified_UserId = d.LastModified_UserId,
                            LastModified_User = d.LastModified_User
                        });
                    }
                }
            }

            return output;
        }

        /// <summary>
        /// Copies three objects and three relations by position, O1 to o1 and Rel0 to rel0, each
        /// through the shared converters; null input gives null.
        /// </summary>
        public static Telbevex.Base.CompositeObjects.ClientAssetProject Go(Telbevex.TrafficRouter.BaseCore.Telbevex_Base_CompositeObjects_ClientAssetProject a)
        {
            if (a == null) return null;

            var output = new Telbevex.Base.CompositeObjects.ClientAssetProject();
            if (output == null) return null;
            output.o1 = A2B_Core.A2B_Obj.Go(a.O1);
            output.o2 = A2B_Core.A2B_Obj.Go(a.O2);
            output.o3 = A2B_Core.A2B_Obj.Go(a.O3);
            output.rel0 = A2B_Core.A2B_Rel.Go(a.Rel0);
            output.rel1 = A2B_Core.A2B_Rel.Go(a.Rel1);
            output.rel2 = A2B_Core.A2B_Rel.Go(a.Rel2);

            return output;
        }

        /// <summary>
        /// Same positional copy as the three-object overload, widened to five objects and five
        /// relations, followed by the project's two database info objects.
        /// </summary>
        public static Telbevex.Base.CompositeObjects.ClientAssetProjectTeamUser Go(Telbevex.TrafficRouter.BaseCore.Telbevex_Base_CompositeObjects_ClientAssetProjectTeamUser a)
        {
            if (a == null) return null;

            var output = new Telbevex.Base.CompositeObjects.ClientAssetProjectTeamUser();
            if (output == null) return null;
            output.o1 = A2B_Core.A2B_Obj.Go(a.O1);
            output.o2 = A2B_Core.A2B_Obj.Go(a.O2);
            output.o3 = A2B_Core.A2B_Obj.Go(a.O3);
            output.o4 = A2B_Core.A2B_Obj.Go(a.O4);
            output.o5 = A2B_Core.A2B_Obj.Go(a.O5);
            output.rel0 = A2B_Core.A2B_Rel.Go(a.Rel0);
            output.rel1 = A2B_Core.A2B_Rel.Go(a.Rel1);
            output.rel2 = A2B_Core.A2B_Rel.Go(a.Rel2);
            output.rel3 = A2B_Core.A2B_Rel.Go(a.Rel3);
            output.rel4 = A2B_Core.A2B_Rel.Go(a.Rel4);

            // Each database info is written into the project already held by the output, and it is
            // converted only when both the source project and that info exist.
            if (a.Project != null && a.Project.DbInfoLorvoTec != null)
            {
                output.project.dbInfoLorvoTec = A2B_Core.A2B_Obj.Go(a.Project.DbInfoLorvoTec);
            }
            if (a.Project != null && a.Project.DbInfoDAD != null)
            {
                output.project.dbInfoDAD = A2B_Core.A2B_Obj.Go(a.Project.DbInfoDAD);
            }

            return output;
        }

        /// <summary>
        /// Builds one tree node and then its children depth first by calling itself, so the whole
        /// subtree is copied. Unlike most overloads it has no null check, and Depth, HasChildren
        /// and IdParent must all carry values.
        /// </summary>
        public static Telbevex.Base.Objects.Sim.Relationships_Item Go(Telbevex.TrafficRouter.BaseCore.Telbevex_Base_Objects_Sim_Relationships_Item a)
        {
            var output = new Telbevex.Base.Objects.Sim.Relationships_Item(A2B_Core.A2B_External.Go(a.Xobj), a.Type, a.Location);

            output.Depth = a.Depth.Value;
            output.HasChildren = a.HasChildren.Value;
            output.idParent = a.IdParent.Value;
            if (a.ChildNodes != null)
            {
                output.ChildNodes = new System.Collections.ObjectModel.ObservableCollection<Telbevex.Base.Objects.Sim.Relationships_Item>();
                foreach (var n in a.ChildNodes)
                {
                    output.ChildNodes.Add(A2B_Composite.Go(n));
                }
            }

            return output;
        }

        /// <summary>
        /// Built with an object initializer and no null check on the argument; parent and plan go
        /// through A2B_Obj, the assignment through A2B_Rel.
        /// </summary>
        public static Telbevex.Base.CompositeObjects.ActivityAssignmentAndPlan Go(Telbevex.TrafficRouter.BaseCore.Telbevex_Base_CompositeObjects_ActivityAssignmentAndPlan a)
        {
            return new Telbevex.Base.CompositeObjects.ActivityAssignmentAndPlan()
            {
                Parent = A2B_Core.A2B_Obj.Go(a.Parent),
                Assignment = A2B_Core.A2B_Rel.Go(a.Assignment),
                Plan = A2B_Core.A2B_Obj.Go(a.Plan)
            };
        }

        /// <summary>
        /// Null input gives null. Otherwise the wrapped object, coordinates, relationships and the
        /// four connection lists are converted in that order.
        /// </summary>
        public static Telbevex.Base.CompositeObjects.SimObjectWrapper Go(Telbevex.TrafficRouter.BaseCore.Telbevex_Base_CompositeObjects_SimObjectWrapper a)
        {
            if (a == null) return null;

            var output = new Telbevex.Base.CompositeObjects.SimObjectWrapper();

            output.Obj = A2B_Core.A2B_External.Go(a.Obj);
            output.GeoCoords = a.GeoCoords;

            if (a.Relationships != null)
            {
                // The relationships are keyed by the converted object's id, so a wrapper with
                // relationships needs a non-null Obj.
                var rel = new Telbevex.Base.Objects.Sim.Relationships(output.Obj.id);
                if (a.Relationships.ContainedChildren != null)
                {
                    foreach (var c in a.Relationships.ContainedChildren)
                    {
                        rel.ContainedChildren.Add(A2B_Core.A2B_External.Go(c));
                    }
                }
                if (a.Relationships.TreeNodes != null)
                {
                    rel.TreeNodes = new System.Collections.ObjectModel.ObservableCollection<Telbevex.Base.Objects.Sim.Relationships_Item>();
                    foreach (var n in a.Relationships.TreeNodes)
                    {
                        // Tree nodes go through the recursive Relationships_Item overload, so
                        // depth, parent and children are kept.
                        rel.TreeNodes.Add(A2B_Composite.Go(n));
                    }
                }
                if (a.Relationships.LayerLinks != null)
                {
                    foreach (var lainl in a.Relationships.LayerLinks)
                    {
                        var lai = new Telbevex.Base.Objects.Sim.Relationships_Layer(lainl.Layer_id.Value, lainl.Layer_Name);
                        if (lainl.Items != null)
                        {
                            foreach (var item in lainl.Items)
                            {
                                // Layer items are built from the constructor only: unlike tree
                                // nodes, their depth, parent and child nodes are not copied.
                                var relitem = new Telbevex.Base.Objects.Sim.Relationships_Item(A2B_Core.A2B_External.Go(item.Xobj), item.Type, item.Location);
                                lai.Items.Add(relitem);
                            }
                        }
                        rel.LayerLinks.Add(lai);
                    }
                }
                output.Relationships = rel;
            }

            // The four lists below are always created, so they come out empty rather than null
            // when the source has none.
            output.ConnPnts = new List<Telbevex.Base.External.XObj>();
            if (a.ConnPnts != null)
                foreach (var p in a.ConnPnts) output.ConnPnts.Add(A2B_Core.A2B_External.Go(p));

            output.RefFiles = new List<Telbevex.Base.External.XObj>();
            if (a.RefFiles != null)
                foreach (var f in a.RefFiles) output.RefFiles.Add(A2B_Core.A2B_External.Go(f));

            output.Block = new List<Telbevex.Base.External.XHighLevelConn>();
            if (a.Block != null)
                foreach (var b in a.Block) output.Block.Add(A2B_Core.A2B_External.Go(b));

            output.Wiring = new List<Telbevex.Base.External.XLowLevelConn>();
            if (a.Wiring != null)
                foreach (var w in a.Wiring) output.Wiring.Add(A2B_Core.A2B_External.Go(w));

            return output;
        }
    }
}
