namespace Shared.Common.DomainModel.Commons.Enums;

/// <summary>
/// Enum representing the type of an image.
/// </summary>
public enum ImageType
{
#pragma warning disable SA1602
	/// <summary>
	/// __Unknown__ is value 0, so an unset or default ImageType reads as unknown.
	/// </summary>
	__Unknown__,
	ProductImage,
	TopologyImage,
#pragma warning restore SA1602
}
