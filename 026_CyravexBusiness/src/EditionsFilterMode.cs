namespace Cyravex.Business
{
    #pragma warning disable 1591
    public enum EditionsFilterMode
    {
        /// <summary>
        /// Zero is the default, so an unset field means None.
        /// </summary>
        None = 0,
        Use = 1,

        // Members that 016 uses (another version of this enum); added after the existing ones.
        ActiveOnlyIfActiveArticleExists,
        All,
        AllEditions,
        CurrentEdition,
        CurrentOnly,
        Default,
        EditionPart,
        Exclude,
        ForceMaster,
        IncludeDeprecated,
        NoFilter,
        OnlyActive,
        OnlyNewest,
        ReleasedItems,
        Simple,
        Unset,
        WithoutObsolete
    }
}
