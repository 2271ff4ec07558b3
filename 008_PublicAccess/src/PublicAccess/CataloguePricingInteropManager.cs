using System.Xml;
using Materials_Library;

namespace CatalogueBasedPricing.PublicAccess
{
    /// <summary>
    /// ArtiCAD's access to the JALNETIX catalogues and their prices, through XML request messages.
    /// No JALNETIX licence exists here: a licence test is answered as unlicensed.
    /// </summary>
    public partial class CataloguePricingInteropManager
    {
        private MaterialsInteropManager _materialsManager;

        public void Init(MaterialsInteropManager materialsManager)
        {
            _materialsManager = materialsManager;
        }

        public string ProcessRemoteMessage(string request)
        {
            string command;
            var document = new XmlDocument();
            try
            {
                document.LoadXml(request);
                command = document.SelectSingleNode("/Request/Command")?.InnerText ?? "";
            }
            catch (XmlException exception)
            {
                return "<Response><Error>" + System.Security.SecurityElement.Escape(exception.Message) + "</Error></Response>";
            }
            if (command == "Test")
                return "<Response><Status>Unlicensed</Status></Response>";
            return ProcessCatalogueMessage(command, document) ?? "<Response><Error>Unknown command " + System.Security.SecurityElement.Escape(command) + "</Error></Response>";
        }
    }
}
