/*
 * Reports the converters selected for a drive-system axis. It returns the order numbers of all
 * articles in the motor's drive-system converter container and whether any of those articles is a
 * primary product. An axis that is missing, not part of a drive system or without a motor gets a
 * result of false with an empty list.
 */
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Cable.DomainServices.Interfaces;
using Shared.Cable.Infrastructure.Factories.Interfaces;
using Shared.Converter.DomainServices.Common.IConverterDomainServicesImplementation;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.Motor.Infrastructure.Factories;

public class SelectedConverterInfoFactory4DriveSystem : ISelectedConverterInfoFactory4DriveSystem
{
    readonly IReadOnlyProject _project;

    public SelectedConverterInfoFactory4DriveSystem(IReadOnlyProject project)
    {
        _project = project;
    }

    public ISelectedConverterInfo GetSelectedConverterInfo(string axisId)
    {
        // Created up front and shared by the three early returns below.
        ISelectedConverterInfo defaultResult = new SelectedConverterInfo(false, new List<string>());
        var axis = _project.GetAxis(axisId);
        if (axis == null)
        {
            return defaultResult;
        }

        if (!axis.IsAxis4DriveSystem())
        {
            return defaultResult;
        }

        var motor = axis.GetMotor();
        if (motor == null)
        {
            return defaultResult;
        }

        var orderNumbers = new List<string>();
        // Materialized once with ToList, so the loop and the primary-product search below work on
        // the same snapshot. The order numbers keep the container's order and any duplicates.
        var convertersWithQuantities = motor.GetArticlesFromConverterContainer4DriveSystem().ToList();
        foreach (var converterWithQuantity in convertersWithQuantities)
        {
            orderNumbers.Add(converterWithQuantity.OrderNumber);
        }

        // The flag is true when FirstOrDefault finds an article of type PrimaryProduct, which is
        // detected by comparing the result against default(ArticleWithQuantity).
        return new SelectedConverterInfo(convertersWithQuantities.FirstOrDefault(x => x.Type == ArticleType.PrimaryProduct) != default(ArticleWithQuantity),
                                         orderNumbers);
    }
}
