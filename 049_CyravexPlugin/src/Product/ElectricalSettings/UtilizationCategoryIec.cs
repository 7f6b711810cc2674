/*
 * Values 0 to 5 match IecUtilizationCategory, and AC1 is 0, the default value.
 */
namespace Cyravex.Plugin.Product.ElectricalSettings;

public enum UtilizationCategoryIec
{
    AC1,
    AC2,
    AC3,
    AC4,
    AC5,
    AC6
}
