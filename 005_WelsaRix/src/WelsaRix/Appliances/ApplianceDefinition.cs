/*
 * An appliance entry read from a definitions file; id "3", description "Oven" and group "2" print
 * as "3 [Oven] [G2]".
 */
namespace WelsaRix.Appliances {
    internal class ApplianceDefinition {
        public string ApplianceId;
        public string Description = "";
        public string GroupId = "";

        public override string ToString() {
            return ApplianceId +
                   (string.IsNullOrEmpty(Description) ? " [No Description]" : " [" + Description + "]") +
                   (string.IsNullOrEmpty(GroupId) ? " [No Group]" : " [G" + GroupId + "]");
        }
    }
}
