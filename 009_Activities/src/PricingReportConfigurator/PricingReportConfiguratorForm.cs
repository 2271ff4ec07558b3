namespace PricingReportConfigurator.UserInterface.GeneralForms
{
    public class PricingReportConfiguratorForm
    {
        // How the configurator splits a job into the reports it hands to a transform.
        public enum IterationType
        {
            SingleReport,
            ReportPerRoom
        }
    }
}
