namespace Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;

/// <summary>
///     Marks the propertyname of a <see cref="Model.UserSelectionConfiguratorComposition" />
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public class UserSelectionOptionDataAttribute : Attribute
{
    /// <summary>
    /// The parameterless form leaves every text key unset, so they must be assigned through named
    /// properties.
    /// </summary>
    public UserSelectionOptionDataAttribute()
    {
    }

    /// <summary>
    /// Sets only the topic name, which then also serves as the title while TitleTextKey stays
    /// unset.
    /// </summary>
    public UserSelectionOptionDataAttribute(string topicNameTextKey)
    {
        TopicNameTextKey = topicNameTextKey;
    }

    /// <summary>
    /// Sets the topic name and the description; the title still falls back to the topic name.
    /// </summary>
    public UserSelectionOptionDataAttribute(string topicNameTextKey, string descriptionTextKey)
    {
        TopicNameTextKey = topicNameTextKey;
        DescriptionTextKey = descriptionTextKey;
    }

    /// <summary>
    ///     Used as title if <see cref="TitleTextKey" /> is not set.
    /// </summary>
    /// <remarks>
    ///     Required because the name of an option must be unique in the current level (or we have a problem at generating the
    ///     title from the propertyname)
    /// </remarks>
    public string TopicNameTextKey { get; set; }

    /// <summary>
    /// When left unset, TopicNameTextKey is used as the title instead.
    /// </summary>
    public string TitleTextKey { get; set; }
    public string DescriptionTextKey { get; set; }

    /// <summary>
    ///     Sort order of options.
    /// </summary>
    public int SortOrder { get; set; }

    /// <summary>
    ///     used for the section visibility
    /// </summary>
    public string NameTextKey { get; set; }
}
