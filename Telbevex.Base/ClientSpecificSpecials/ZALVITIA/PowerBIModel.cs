/*
 * Plain data holder with a parameterless constructor and settable string properties and no logic,
 * so every field, the test date included, is kept as text.
 */
namespace Telbevex.Base.ClientSpecificSpecials.ZALVITIA {
    public class PowerBIProgressModel {
        public PowerBIProgressModel() {
        }

        public string Name { get; set; }

        public string SubSystem { get; set; }

        public string Tested { get; set; }

        public string Interface_Test_Sheet { get; set; }

        public string Test_Date { get; set; }
        public string Tested_By { get; set; }
        public string Test_Comments { get; set; }
        public string Hierarchy_PCS_Team { get; set; }
    }
}
