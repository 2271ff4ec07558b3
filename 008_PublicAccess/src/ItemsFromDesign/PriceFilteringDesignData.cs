namespace CatalogueBasedPricing.ItemsFromDesign
{
    /// <summary>
    /// The sizes of a design item that price records are filtered by, and how each size is compared.
    /// </summary>
    public class PriceFilteringDesignData
    {
        public enum VComparisonMode
        {
            /// <summary>The record's size must equal the design's.</summary>
            Equal,
            /// <summary>The record's size must not exceed the design's.</summary>
            LessOrEqual,
            /// <summary>The record's size must be at least the design's.</summary>
            GreaterOrEqual,
            /// <summary>The size is not compared.</summary>
            Any
        }

        public int Width;
        public int Depth;
        public int Height;
        public int PlinthHeight;

        public VComparisonMode WidthComparisonMode = VComparisonMode.Equal;
        public VComparisonMode DepthComparisonMode = VComparisonMode.Equal;
        public VComparisonMode HeightComparisonMode = VComparisonMode.Equal;

        public PriceFilteringDesignData(int width, int depth, int height, int plinthHeight = 0)
        {
            Width = width;
            Depth = depth;
            Height = height;
            PlinthHeight = plinthHeight;
        }

        /// <summary>
        /// Compares a record's size with the design's. A design size of 0 is not known, and matches any record.
        /// </summary>
        public static bool Compare(int recordValue, int designValue, VComparisonMode mode)
        {
            if (designValue == 0)
                return true;
            switch (mode)
            {
                case VComparisonMode.Equal: return recordValue == designValue;
                case VComparisonMode.LessOrEqual: return recordValue <= designValue;
                case VComparisonMode.GreaterOrEqual: return recordValue >= designValue;
                default: return true;
            }
        }

        public override string ToString()
        {
            return $"Width {WidthComparisonMode} {Width}, Depth {DepthComparisonMode} {Depth}, Height {HeightComparisonMode} {Height} (plinth {PlinthHeight})";
        }
    }
}
