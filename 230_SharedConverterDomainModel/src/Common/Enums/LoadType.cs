/*
 * Load type choices; Normal is zero, so an unset value reads as Normal.
 */
namespace Shared.Converter.DomainModel.Common.Enums;

public enum LoadType
{
    Normal,
    C_Type,
    D_Type
}
