using System.Configuration;

namespace EDIGraphImportExport.Properties
{
    // The supplier's order service address; a host's config (userSettings) or the host itself may point it elsewhere.
    public sealed class Settings : ApplicationSettingsBase
    {
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        [UserScopedSetting]
        [DefaultSettingValue("https://ecom.supplier.example/ecom/PublicEComService")]
        public string PublicEComServiceAddress
        {
            get { return (string)this["PublicEComServiceAddress"]; }
            set { this["PublicEComServiceAddress"] = value; }
        }
    }
}
