/*
 * Holds the name of a single equipment option listed under an EquipmentType.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.ValueObjects
{
    public class EquipmentOption
    {
        public string OptionName { get; set; } = null!;
    }
}
