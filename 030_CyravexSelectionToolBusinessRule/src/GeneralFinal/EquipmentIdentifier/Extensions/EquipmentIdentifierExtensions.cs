/*
 * Maps EquipmentTypeEnum values to the property keys "EquipmentLocation", "EquipmentUnit" and
 * "EquipmentLabel". It offers reading, a presence test and writing for any Identifiable. Each
 * method throws ArgumentException for an enum value outside these three. The auto rules use it to
 * test and read identifiers without repeating the key strings.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Business.Rules.GeneralFinal.EquipmentIdentifier.Extensions
{
    internal static class EquipmentIdentifierExtensions
    {
        /// <summary>
        /// Returns the property's ToString result, or null when the property is absent.
        /// </summary>
        public static string? GetEquipmentIdentifier(
            this Identifiable identifiable,
            EquipmentTypeEnum type)
        {
            return type switch
            {
                EquipmentTypeEnum.Location => identifiable.GetProperty("EquipmentLocation")?.ToString(),
                EquipmentTypeEnum.Unit     => identifiable.GetProperty("EquipmentUnit")?.ToString(),
                EquipmentTypeEnum.Label    => identifiable.GetProperty("EquipmentLabel")?.ToString(),
                _                          => throw new ArgumentException($"{type} is not known."),
            };
        }
        
        /// <summary>
        /// Treats both null and an empty string as absent. For example, a label of "" reports
        /// false, so the default-values rule will replace it.
        /// </summary>
        public static bool HasEquipmentIdentifier(
            this Identifiable identifiable,
            EquipmentTypeEnum type)
        {
            return type switch
            {
                EquipmentTypeEnum.Location => !string.IsNullOrEmpty(identifiable.GetProperty("EquipmentLocation")?.ToString()),
                EquipmentTypeEnum.Unit     => !string.IsNullOrEmpty(identifiable.GetProperty("EquipmentUnit")?.ToString()),
                EquipmentTypeEnum.Label    => !string.IsNullOrEmpty(identifiable.GetProperty("EquipmentLabel")?.ToString()),
                _                          => throw new ArgumentException($"{type} is not known."),
            };
        }
        
        /// <summary>
        /// A null value removes the property rather than storing null. Any other value is set with
        /// the same third argument that the rules use elsewhere.
        /// </summary>
        public static void SetEquipmentIdentifier(
            this Identifiable identifiable,
            EquipmentTypeEnum type,
            string? value)
        {
            switch (type)
            {
                case EquipmentTypeEnum.Location:
                    if (value != null)
                    {
                        identifiable.SetProperty("EquipmentLocation", value, true);                        
                    }
                    else
                    {
                        identifiable.RemoveProperty("EquipmentLocation");
                    }
                    break;
                case EquipmentTypeEnum.Unit:
                    if (value != null)
                    {
                        identifiable.SetProperty("EquipmentUnit", value, true);                        
                    }
                    else
                    {
                        identifiable.RemoveProperty("EquipmentUnit");
                    }
                    break;
                case EquipmentTypeEnum.Label:
                    if (value != null)
                    {
                        identifiable.SetProperty("EquipmentLabel", value, true);                        
                    }
                    else
                    {
                        identifiable.RemoveProperty("EquipmentLabel");
                    }
                    break;
                default:
                    throw new ArgumentException($"{type} is not known.");
            }
        }
    }
}
