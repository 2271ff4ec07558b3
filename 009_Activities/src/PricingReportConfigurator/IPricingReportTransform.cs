using System.Collections.Generic;
using PricingReportConfigurator.UserInterface.GeneralForms;

namespace PricingReportConfigurator.Interfaces
{
    // Implemented by the transforms that the pricing-report configurator loads: one report's XML in, the transformed text out.
    public interface IPricingReportTransform
    {
        string TransformReport(string templateData, string xmlData);

        Dictionary<string, string> TransformReports(string templateDataPath, Dictionary<string, string> xmlData, PricingReportConfiguratorForm.IterationType iteration);
    }
}
