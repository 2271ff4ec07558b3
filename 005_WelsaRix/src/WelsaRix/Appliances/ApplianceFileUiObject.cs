/*
 * Pairs a file key with its display name; ToString returns the display name, so that is what shows
 * wherever the item is turned to text.
 */
namespace WelsaRix.Appliances {
    internal class ApplianceFileUiObject {
        public string DisplayName;
        public string FileName;

        public override string ToString() {
            return DisplayName;
        }
    }
}
