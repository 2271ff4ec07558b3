using System.Configuration;

namespace WelsaRix.Properties
{
    internal sealed partial class Settings
    {
        /// <summary>
        /// Stores the user's settings. Mono's settings store writes a setting still at its default value as empty,
        /// which would read back as a blank string (no auto-fill key words, no font) on the next run:
        /// every setting is given its own value first, so all are stored as they are.
        /// </summary>
        public override void Save()
        {
            foreach (SettingsProperty property in Properties)
                this[property.Name] = this[property.Name];
            base.Save();
        }
    }
}
