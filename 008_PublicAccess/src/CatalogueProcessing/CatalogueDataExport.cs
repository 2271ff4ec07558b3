namespace CatalogueBasedPricing.CatalogueProcessing
{
    /// <summary>
    /// The catalogues chosen in a catalogue chooser, as XML: &lt;Catalogues&gt;&lt;Catalogue&gt;&lt;Title/&gt;&lt;Folder/&gt;&lt;/Catalogue&gt;…&lt;/Catalogues&gt;.
    /// </summary>
    public class CatalogueDataExport
    {
        public CatalogueDataExport(string cataloguesXmlData)
        {
            CataloguesXmlData = cataloguesXmlData;
        }

        public string CataloguesXmlData { get; }
    }
}
