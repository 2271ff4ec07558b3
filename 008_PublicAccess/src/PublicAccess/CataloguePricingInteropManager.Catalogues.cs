/*
 * Answers the catalogue commands of the interop manager's XML requests and offers the catalogue
 * choice built on them. InitData clears the stored paths and found catalogues, the two Set
 * commands store paths read from /Request/Data, and SetupNonJalnetixDatabases scans the catalogue
 * folder and _shdFolder to fill the title-to-folder map. SelectCatalogues and
 * CreateApplianceCatalogueCreator work only from that map, so they see nothing until setup has run
 * after the folders were set. Each command answers with an XML Response string.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using CatalogueBasedPricing.CatalogueProcessing;
using GeneralUserInterfaceComponents.Forms;

namespace CatalogueBasedPricing.PublicAccess
{
    /// <summary>
    /// The catalogue messages: where the pricing data and the catalogues are, finding the catalogues (the non-JALNETIX
    /// databases: each folder of the catalogue folders that holds an article file), choosing some of them and building
    /// their appliance files.
    /// </summary>
    public partial class CataloguePricingInteropManager
    {
        /// <summary>
        /// The reply for every command that only stores or clears state.
        /// </summary>
        private const string OkResponse = "<Response><Status>OK</Status></Response>";

        private string _pricingFolder;
        private string _defaultPricingFactorsFileName;
        private string _catalogueFolder;
        private string _shdFolder;
        private string _colourLinkAlternatesFile;
        private string _dltAlternatesFile;
        private string _shdDefaultParametersFileName;
        /// <summary>
        /// Folder name to folder path, sorted and ignoring case, so titles are listed and offered
        /// in sorted order.
        /// </summary>
        private readonly SortedDictionary<string, string> _catalogueFolders = new SortedDictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Answers the catalogue commands; null for a command that is not one of them.
        /// </summary>
        private string ProcessCatalogueMessage(string command, XmlDocument request)
        {
            switch (command)
            {
                case "InitData":
                    // Resets every stored path and the map; the folders must be sent again before
                    // a setup can find anything.
                    _pricingFolder = _defaultPricingFactorsFileName = null;
                    _catalogueFolder = _shdFolder = _colourLinkAlternatesFile = _dltAlternatesFile = _shdDefaultParametersFileName = null;
                    _catalogueFolders.Clear();
                    return OkResponse;

                case "SetDefaultPricingData":
                    // GetData gives null for an absent element, so a Set command that omits one
                    // clears that field.
                    _pricingFolder = GetData(request, "PricingFolder");
                    _defaultPricingFactorsFileName = GetData(request, "DefaultPricingFactorsFileName");
                    return OkResponse;

                case "SetCatalogueFileSpecs":
                    _catalogueFolder = GetData(request, "Folder");
                    _shdFolder = GetData(request, "ShdFolder");
                    // The element name is read exactly as spelt here; requests must use this
                    // spelling.
                    _colourLinkAlternatesFile = GetData(request, "ColourLinklternatesFile");
                    _dltAlternatesFile = GetData(request, "DltAlternatesFile");
                    _shdDefaultParametersFileName = GetData(request, "ShdDefaultParametersFileName");
                    return OkResponse;

                case "SetupNonJalnetixDatabases":
                    return SetupNonJalnetixDatabases();
            }
            // Any other command yields null.
            return null;
        }

        private string SetupNonJalnetixDatabases()
        {
            // Cleared first, so a failed or repeated setup never keeps catalogues found earlier.
            _catalogueFolders.Clear();
            if (_catalogueFolder == null || !Directory.Exists(_catalogueFolder))
                return "<Response><Error>Catalogue folder \"" + SecurityElement.Escape(_catalogueFolder ?? "") + "\" not found</Error></Response>";

            // The catalogue folder is scanned first, so a title in both folders keeps its
            // catalogue-folder path; _shdFolder is skipped when unset or absent, and only
            // immediate subfolders are looked at.
            foreach (var folder in new[] { _catalogueFolder, _shdFolder }.Where(f => f != null && Directory.Exists(f)))
            {
                foreach (var catalogueFolder in Directory.GetDirectories(folder))
                {
                    var title = Path.GetFileName(catalogueFolder);
                    // A subfolder counts only when it holds the article file.
                    if (File.Exists(Path.Combine(catalogueFolder, ApplianceCatalogueCreator.ArticleFileName)) && !_catalogueFolders.ContainsKey(title))
                        _catalogueFolders.Add(title, catalogueFolder);
                }
            }

            var response = new StringBuilder("<Response><Status>OK</Status><Catalogues>");
            foreach (var title in _catalogueFolders.Keys)
                response.Append("<Title>" + SecurityElement.Escape(title) + "</Title>");
            return response.Append("</Catalogues></Response>").ToString();
        }

        /// <summary>
        /// Lets the user choose from the catalogues found that are not among <paramref name="excludedCatalogues"/>.
        /// </summary>
        /// <returns>The chosen catalogues, as &lt;Catalogues&gt;&lt;Catalogue&gt;&lt;Title/&gt;&lt;Folder/&gt;&lt;/Catalogue&gt;…; null when none were chosen.</returns>
        public CatalogueDataExport SelectCatalogues(string[] excludedCatalogues, bool offerLqsUpdate, out bool initiateLqsUpdate, IWin32Window owner = null)
        {
            initiateLqsUpdate = false;
            // Null exclusions are allowed, and titles are compared ignoring case.
            var excluded = new HashSet<string>(excludedCatalogues ?? new string[0], StringComparer.OrdinalIgnoreCase);
            object[] available = _catalogueFolders.Keys.Where(title => !excluded.Contains(title)).Cast<object>().ToArray();
            if (available.Length == 0)
            {
                // Shown both when no catalogues were found and when all were excluded.
                MessageBox.Show(owner, $"No further catalogues were found in {_catalogueFolder}", "Select Catalogues", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return null;
            }

            object[] chosen;
            using (var form = new SelectItemsFromListForm())
            {
                form.Text = "Select Catalogues";
                form.Init("Choose the catalogues to convert", available, null);
                // Cancelling returns null with initiateLqsUpdate left false.
                if (form.ShowDialog(owner) != DialogResult.OK)
                    return null;
                chosen = form.SelectedItems;
            }
            if (chosen.Length == 0)
                return null;

            if (offerLqsUpdate)
                initiateLqsUpdate = MessageBox.Show(owner, "Update the LQS data of the chosen catalogues?", "Select Catalogues", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;

            var xml = new StringBuilder("<Catalogues>");
            foreach (string title in chosen)
                xml.Append("<Catalogue><Title>" + SecurityElement.Escape(title) + "</Title><Folder>" + SecurityElement.Escape(_catalogueFolders[title]) + "</Folder></Catalogue>");
            return new CatalogueDataExport(xml.Append("</Catalogues>").ToString());
        }

        public ApplianceCatalogueCreator CreateApplianceCatalogueCreator()
        {
            // Hands over a copy of the map, so a later setup does not change a creator already
            // made.
            return new ApplianceCatalogueCreator(new Dictionary<string, string>(_catalogueFolders, StringComparer.OrdinalIgnoreCase));
        }

        private static string GetData(XmlDocument request, string name)
        {
            // An absolute XPath from the document root; an absent element gives null and an empty
            // one gives "".
            return request.SelectSingleNode("/Request/Data/" + name)?.InnerText;
        }
    }
}
