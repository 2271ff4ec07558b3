/*
 * Names the ways a list of units can be ordered.
 */
namespace WelsaRix.Units
{
    internal class UnitSortOrder
    {
        public enum UnitSortOrderOption
        {
            ByPriceRecordIndex, ByTtype, ByGroup, Unsorted
        }
    }
}
