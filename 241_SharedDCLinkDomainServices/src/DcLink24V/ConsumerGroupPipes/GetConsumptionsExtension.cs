/*
 * Builds one consumption record per axis by merging the motor current data fetched for the brake
 * and encoder auxiliary types. Both lists are joined and grouped by axis ID, and each group is
 * reduced to an AxisConsumption that holds the brake and encoder rated currents, an order number
 * and the IsSMI flag.
 */
using System.Linq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.DCLink.DomainModel.DcLink24V;
using Shared.DCLink.DomainServices.Interfaces;
using Siemens.Sizer.Significance;

namespace Shared.DCLink.DomainServices.DcLink24V.ConsumerGroupPipes;

public static class GetConsumptionsExtension
{
    public static IEnumerable<AxisConsumption> GetConsumptions(this IMotorDataFor24v motorData)
    {
        ArgumentNullException.ThrowIfNull(motorData);

        var motorDataForMaxima = motorData.GetCurrentDataFromMotors(AuxCurrentType.Brake24V);
        var motorDataForNominal = motorData.GetCurrentDataFromMotors(AuxCurrentType.Encoder);

        // Brake data is concatenated first, so First().OrderNumber comes from the brake entry when
        // the axis has one. An axis with only an encoder entry gets a brake current of 0, and an
        // axis with only a brake entry gets an encoder current of 0 and IsSMI false.
        return motorDataForMaxima
            .Concat(motorDataForNominal)
            .GroupBy(x => x.AxisId, (key, elements) =>
                new AxisConsumption(
                    key,
                    elements.FirstOrDefault(x => x.CurrentConsumption.Type == "Brake")?.CurrentConsumption?.RatedCurrent ?? new SZDouble(0d),
                    elements.FirstOrDefault(x => x.CurrentConsumption.Type == "Encoder")?.CurrentConsumption?.RatedCurrent ?? new SZDouble(0d),
                    elements.First().OrderNumber,
                    elements.FirstOrDefault(x => x.CurrentConsumption.Type == "Encoder")?.IsSMI ?? false));
    }
}
