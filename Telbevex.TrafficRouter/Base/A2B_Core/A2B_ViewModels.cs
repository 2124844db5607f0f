/*
 * Builds a DataSignoff_VM from the BaseCore record's IdD, TeamAE_id and IsApproved, all of which
 * must have values.
 */
using tr = Telbevex.TrafficRouter.BaseCore;
using b2 = Telbevex.Base.ViewModels;

namespace Telbevex.TrafficRouter.Base.A2B_Core;

    public static class A2B_ViewModels
    {
        public static b2.DataSignoff_VM Go(tr.Telbevex_Base_ViewModels_DataSignoff_VM a)
        {
            return new b2.DataSignoff_VM(a.IdD.Value,a.TeamAE_id.Value,a.IsApproved.Value);
        }
    }
