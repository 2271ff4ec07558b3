namespace LocalisedStrings
{
    /// <summary>
    /// Indices of the suite's text strings, as named in code.
    /// </summary>
    public enum LStr
    {
        StrZenberelDllError = 5101,
        StrZenberelDllErrorCaption = 5102,
        StrFailedToParseAvailableTags = 5103,
        StrFailedToParsePreselectedTags = 5104,
        StrFailedToParseManagedTags = 5105,
    }
}
