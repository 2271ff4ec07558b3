/*
 * Declares the interface of a non-JALNETIX price catalogue, which the creator and the Smart
 * catalogue fetcher return as this type while building the concrete NonJalnetixPricingDataSource
 * underneath. Beyond the title, manufacturer and catalogue type, it covers looking up and listing
 * records and ranges, adding records or placeholders, overwriting and pruning records, writing XML
 * and saving.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace CatalogueBasedPricing.PublicAccess
{
    /// <summary>
    /// A non-JALNETIX price catalogue: a titled list of price records.
    /// </summary>
    public interface INonJalnetixPricingDataSource
    {
        string Title { get; set; }
        string Manufacturer { get; }
        string ManufacturerId { get; }
        CatalogueType CatalogueType { get; set; }
        bool IsCustomisable { get; }
        INonJalnetixPriceDataRecord[] AllRecords { get; }
        int GetRecordIndex(INonJalnetixPriceDataRecord record);
        string[] GetRanges();
        void SetPricingDatabaseTitleIfEmpty(string title);
        void AddNewRecords(IEnumerable<INonJalnetixPriceDataRecord> records);
        INonJalnetixPriceDataRecord AddPlaceHolderRecord(string code, string description);
        void OverwriteRecordsFieldByField(IEnumerable<INonJalnetixPriceDataRecord> records);
        void RemoveBlanks();
        void WriteOutXml(XmlWriter writer);
        Exception Save();
    }
}
