using Shared.Motor.DomainModel.ProductData;

namespace Shared.Motor.DomainServices.Interfaces
{
    /// <summary>
    /// returns motor data for motor print, abstracts dependencies to conditional motor/drive system context
    /// </summary>
    /// <remarks>(Common across applications OPD, G150, G130, and PDS)</remarks>
    public interface IMotorDataForMotorPrint
    {
        /// <summary>
        /// returns the motoring and generating power, if motor is connected at converter with given series id
        /// </summary>
        /// <param name="terminalVoltage"></param>
        /// <param name="dcLinkVoltage"></param>
        /// <param name="converterSeriesId"></param>
        /// <returns></returns>
        (double? motoringPower, double? generatingPower) GetMotoringAndGeneratingPower(double? terminalVoltage,
            double? dcLinkVoltage,
            int? converterSeriesId);

        /// <summary>
        /// returns gearbox product data
        /// </summary>
        /// <param name="gearboxFullOrderNo"></param>
        /// <returns></returns>
        GearBoxProductData? GetGearboxProductData(string? gearboxFullOrderNo);
    }
}
