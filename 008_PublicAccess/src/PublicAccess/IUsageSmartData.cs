namespace CatalogueBasedPricing.PublicAccess
{
    /// <summary>
    /// Defines properties for usage names and dimensions
    /// </summary>
    public interface IUsageSmartData
    {
        /// <summary>
        /// Gets the width
        /// </summary>
        int Width { get; }

        /// <summary>
        /// Gets the depth
        /// </summary>
        int Depth { get; }

        /// <summary>
        /// Gets the height
        /// </summary>
        int Height { get; }

        /// <summary>
        /// Gets the description of the catalogue item (the part without the dimensions).
        /// </summary>
        string UsageDescriptionWithoutDimensions { get; }

        /// <summary>
        /// Gets a friendly-name for the usage description with dimensions still attached.
        /// </summary>
        string Name1 { get; }
    }
}
