/*
 * Combinable certificate bits; CE | EAC stores 9, None stores 0.
 */
namespace Shared.Axis.Infrastructure.Interfaces.Portfolio.DataModels;

[Flags]
public enum PersistedProductCertificates
{
    None = 0,
    CE = 1,
    ULR_CSA = 2,
    CCC_CEL = 4,
    EAC = 8,
    KC = 16
}
