/*
 * Three equipment kinds: Location, Unit and Label, implicitly valued 0 to 2.
 */
namespace Cyravex.Business.SelectionTool.Services
{
    public enum EquipmentTypeEnum
    {
        Location,
        Unit,
        Label
    }
}
