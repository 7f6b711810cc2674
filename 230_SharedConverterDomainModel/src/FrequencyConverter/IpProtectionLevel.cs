/*
 * Each value is the level's first digit times ten, so the levels order numerically.
 */
namespace Shared.Converter.DomainModel.FrequencyConverter;

public enum IpProtectionLevel
{
    IP0X = 0,
    IP2X = 20,
    IP5X = 50,
}
