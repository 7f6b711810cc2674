/*
 * Builds info strings for linear motors from two sources: order-list result data, or base type
 * data found by an order-number search.
 */
using Shared.Motor.ApplicationServices.LinearMotor.SS_GetLinearMotorDataForOrderList;
using Shared.Motor.DomainModel.LinearMotor;

namespace Desktop.Motor.UI.Backend.Helpers.interfaces
{
    public interface ILinearMotorInfoExtractor
    {
        string ExtractInfoForOrderList(GetLinearMotorDataForOrderListResult motorDataForData);
        string ExtractInfoForSearchFromOrderNumber(LinearMotorBaseTypeData baseTypeData);
    }
}
