namespace PriviBex.DataClasses
{
    /// <summary>
    /// One tag that can be put on an item: the host's id for it (empty for a tag created here
    /// and not yet stored by the host) and the name the user sees.
    /// </summary>
    public class ItemTagType
    {
        public string Id { get; set; }
        public string Name { get; set; }

        public ItemTagType(string id, string name)
        {
            Id = id ?? "";
            Name = name ?? "";
        }

        public bool Matches(ItemTagType other)
        {
            if (other == null)
                return false;

            if (Id != "" && Id == other.Id)
                return true;

            return Name != "" && string.Equals(Name, other.Name, System.StringComparison.CurrentCultureIgnoreCase);
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
