/*
 * Explicit values: Standard 0 is the default, Extended 1.
 */
namespace Shared.Motor.DomainModel.Enums;

public enum SecondarySectionType
{
    Standard    = 0,

    Extended    = 1,
}
