/*
 * A substitution processor that does no substitution: GetCode ignores its code argument and
 * returns the record's internal code, the range is never locked, and the three substitution calls
 * do nothing.
 */
namespace CatalogueBasedPricing.NonJalnetixDataSources
{
    internal class NonJalnetixGenericCodeProcessor : CatalogueManagement.ICodeWithSubstitutionProcessor
    {
        string _range;

        /// <summary>
        /// Name of the range
        /// </summary>
        public string RangeName
        {
            get { return _range; }
            set { _range = value; }
        }

        public bool Locked => false;

        public string GetCode(PublicAccess.INonJalnetixPriceDataRecordInternal record, string code = null)
        {
            // The record must not be null, as it is dereferenced directly.
            return record.InternalCode;
        }

        public void SetSubstitution(string substitution)
        {
        }

        public void StoreSubstitution()
        {
        }

        public void RestoreSubstitution()
        {
        }
    }
}
