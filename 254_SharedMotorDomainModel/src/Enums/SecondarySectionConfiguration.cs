/*
 * Explicit values: Standard 0 is the default, StandardWithExtension 1.
 */
namespace Shared.Motor.DomainModel.Enums;

//prettier-ignore
public enum SecondarySectionConfiguration
{
    Standard = 0,
    StandardWithExtension = 1,
}
