/*
 * Extends the base signoff viewmodel by keeping a DataAtt, and sets IsEnabled only when its
 * TeamAE_id equals the currently active TeamAE_id passed in.
 */
using Telbevex.Base.Objects;

namespace Telbevex.MobileMAUI.Views.Signoffs
{
    public class DataSignoff_VM : Telbevex.Base.ViewModels.DataSignoff_VM
    {
        public DataAtt da { get; private set; }
        public DataSignoff_VM(DataAtt da, int idD, int TeamAE_id, bool isApproved, int CurrentlyActiveTeamAE_id) : base(idD, TeamAE_id, isApproved)
        {
            this.da = da;
            IsEnabled = CurrentlyActiveTeamAE_id == TeamAE_id; // disable if TeamAE is not the currently active TeamAE
        }
    }
}
