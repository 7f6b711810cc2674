/*
 * Holds string constants that name the data sets of the XML database service, such as articles,
 * catalogs, device types, graphics, slots, substitutes and texts. Each value is spelled exactly
 * like its member name, so renaming a member without changing its string keeps lookups working.
 */
namespace Cyravex.SelectionTool.Platform.Data.XmlDatabaseService;

/// <summary>
/// Holds only const members, so callers use them through the type name, for example
/// XmlSchemas.Articles, and never need an instance.
/// </summary>
public struct XmlSchemas
{
	public const string ApplicationProperties = "ApplicationProperties";
	public const string AreasAssignments = "AreasAssignments";
	public const string ArticleImages = "ArticleImages";
	public const string Articles = "Articles";
	public const string ArticleAvailabilities = "ArticleAvailabilities";
	public const string ArticlesDeviceTypes = "ArticlesDeviceTypes";
	public const string Catalogs = "Catalogs";
	public const string DeviceTypes = "DeviceTypes";
	public const string GraphicAreasTypes = "GraphicAreasTypes";
	public const string GraphicProperties = "GraphicProperties";
	public const string GraphicTemplates = "GraphicTemplates";
	public const string GraphicTemplatesAreas = "GraphicTemplatesAreas";
	public const string Groups = "Groups";
	public const string GroupTypes = "GroupTypes";
	public const string NetworkInterfaces = "NetworkInterfaces";
	public const string NetworkPorts = "NetworkPorts";
	public const string PinAssignments = "PinAssignments";
	public const string Properties = "Properties";
	public const string PropertyKeys = "PropertyKeys";
	public const string RackInfos = "RackInfos";
	public const string SlotAssignments = "SlotAssignments";
	public const string SlotProperties = "SlotProperties";
	public const string Substitutes = "Substitutes";
	/// <summary>
	/// Texts and TextsProgram are two separate names, so a lookup by one never finds entries stored
	/// under the other.
	/// </summary>
	public const string Texts = "Texts";
	public const string TextsProgram = "TextsProgram";
}
