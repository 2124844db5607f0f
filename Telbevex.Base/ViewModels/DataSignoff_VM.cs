/*
 * Holds one sign-off row: its ids, an editable approval flag, and the approval value given at
 * construction, which IsApproved can later be compared against.
 */
namespace Telbevex.Base.ViewModels
{
    public class DataSignoff_VM : Base_VM
    {
        public int idD { get; set; }
        public int TeamAE_id { get; set; }
        public bool IsApproved { get; set; }

        public bool OriginalApprovalValue { get; set; }

        public DataSignoff_VM(int idD, int TeamAE_id, bool isApproved)
        {
            this.idD = idD;
            this.TeamAE_id = TeamAE_id;
            this.IsApproved = isApproved;
            this.OriginalApprovalValue = isApproved;
        }
    }
}
