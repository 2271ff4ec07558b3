namespace CatalogueBasedPricing.CatalogueManagement
{
    /// <summary>
    /// The general component pricing has a component state option that allows codes to be substituted with another codes.
    /// These are represented by the capital letters A, B or C so that the forward and back arrows can navigate between the
    /// stated components.  Such as forward and back from sink 1, 1.5, 2 bowl, or so forth.
    /// </summary>
    public interface ICodeWithSubstitutionProcessor
    {
        /// <summary>
        /// When Locked is true, the range is not meant to change, so check it before assigning.
        /// </summary>
        string RangeName { get; set; }

        /// <summary>
        /// Specifies if the range is locked so that a change in range is not permitted.
        /// </summary>
        bool Locked { get; }

        /// <summary>
        /// Gets the code that takes account of the substitution.  The relevant plastics forward and back code may need to
        /// change the code is substituted with another.  In the case of the plastics hob options the code needs to correspond
        /// with a hole out calculation.
        /// Since arrows to the code needs to be processed code may currently be optionally provided, to be replaced by the correct
        /// code corresponding forward and back substitutions.
        /// </summary>
        /// <param name="code">The code to replace with an alternate.</param>
        /// <returns>The alternate code when the selected range is expected to produce a different code.</returns>
        string GetCode(PublicAccess.INonJalnetixPriceDataRecordInternal record, string code=null);

        /// <summary>
        /// Sets the alternate substitution for a pre-existing range.  This is retrieved when and if code processing is needed.
        /// Pre-existing means that any substitution is recognised as potentially existing as defined in the database.
        /// This provides a chance therefore to narrow down, if needed, to those records that will provide the correct costing
        /// in situations that need a range to be represented, such as the plastics sinks FR, LR, KP, WR, DL, DR and OC.
        /// The reason this happens is these hole specifications are associated with sink bowl presets, and the associated carcass
        /// are things like 1000 to 4000 and may cover many forward and back substitutions.
        /// So, by design of the price catalogue database decision is done further down the process chain where the design
        /// package known the nature of the widths of both the sink bowls of the removable top and the base cabinet.
        /// </summary>
        /// <param name="substitution">The current substitution listed by the database.</param>
        void SetSubstitution(string substitution);

        /// <summary>
        /// StoreSubstitution and RestoreSubstitution work as a pair. A processor that keeps no
        /// substitution can leave both empty, as the generic processor does.
        /// </summary>
        void StoreSubstitution();

        /// <summary>
        /// Call this only after StoreSubstitution. The shown code does not say what happens if
        /// nothing was stored.
        /// </summary>
        void RestoreSubstitution();
    }
}
