/*
 * Two predicates that sort ConfigItemType values into groups that overlap.
 */
namespace Shared.Common.DomainModel.Commons.Enums
{
    /// <summary>
    /// Extension class for the enumeration <see cref="ConfigItemType"/>.
    /// </summary>
    public static class ConfigItemTypeExtensions
    {
        public static bool IsVSM10(this ConfigItemType configItemType)
        {
            // AIMWithVSM10 is counted here and also by IsAim, so both checks return true for that
            // one value.
            return configItemType == ConfigItemType.VSM10 || configItemType == ConfigItemType.AIMWithVSM10 || configItemType == ConfigItemType.IntegratedVSM10;
        }

        public static bool IsAim(this ConfigItemType configItemType)
        {
            return configItemType == ConfigItemType.AIM || configItemType == ConfigItemType.AIMWithVSM10;
        }
    }
}
