/*
 * A group id and description; ToString gives "2 [Doors]", or "2 [No Description]" when the
 * description is empty.
 */
namespace WelsaRix.Appliances {
    internal class ApplianceGroupDefinition {
        public string GroupId = "";
        public string Description = "";

        public override string ToString() {
            return GroupId + (string.IsNullOrEmpty(Description) ? " [No Description]" : " [" + Description + "]");
        }
    }
}
