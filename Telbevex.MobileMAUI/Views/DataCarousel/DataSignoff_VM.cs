/*
 * Wraps the base signoff view model with its DataAtt and enables only the signoff belonging to the
 * team currently active on the device.
 */
using Telbevex.Base.Objects;
using Telbevex.TrafficRouter.BaseSQLite.SQLiteModels;

namespace Telbevex.MobileMAUI.Views.DataCarousel
{
    public class DataSignoff_VM : Base.ViewModels.DataSignoff_VM
    {
        public DataAtt da { get; private set; }
        public DataSignoff_VM(DataAtt da, int idD, int TeamAE_id, bool isApproved, int CurrentlyActiveTeamAE_id) : base(idD, TeamAE_id, isApproved)
        {
            this.da = da;
            // Example: active team 5 and TeamAE_id 7 give IsEnabled false, so GetSignoff skips
            // this signoff.
            IsEnabled = CurrentlyActiveTeamAE_id == TeamAE_id;
        }
    }
}
