/*
 * String constants for property names shared by all item kinds: type, identity, naming, ordering,
 * article options and article flags. The obsolete ArticleAtConnectionType constants in the cable
 * and DRIVE-CLiQ classes point to this class.
 */
namespace Shared.Common.Infrastructure.PropertyNames;

public static class CommonGraphPropertyNames
{
    public const string TypeArticle = "Article";
    public const string Type = "Type";
    public const string DeviceTypeId = "DeviceTypeId";
    public const string GroupTypeId = "GroupTypeId";
    public const string Name = "Name";
    public const string NavigationSorting = "NavigationSorting";
    public const string ManufacturerName = "ManufacturerName";
    public const string CreationTime = "CreationTime";

    public const string SubType = "SubType";
    public const string OrderNumber = "OrderNumber";
    public const string OptionCount = "OptionCount";
    public const string OptionName = "OptionName";
    public const string OptionEntry = "OptionEntry";
    /// <summary>
    /// These two values start with a lower-case "is", unlike their constant names. Any
    /// case-sensitive lookup needs exactly this spelling, which is why the constant should be used
    /// rather than a retyped key.
    /// </summary>
    public const string IsPrimaryArticle = "isPrimaryArticle";
    public const string IsGearboxArticle = "isGearboxArticle";
    /// <summary>
    /// The cable and DRIVE-CLiQ classes carry obsolete copies with the same value, so all three
    /// constants address one key.
    /// </summary>
    public const string ArticleAtConnectionType = "ArticleAtConnectionType";
}
