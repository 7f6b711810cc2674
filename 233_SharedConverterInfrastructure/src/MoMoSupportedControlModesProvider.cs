/*
 * Reports the supported control modes for a motor module. With no primary order number it uses the
 * series lookup. With one, it loads the module by that number and asks the motor module adapter
 * for the modes that match the module's order number, short options and series id.
 */
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Converter.DomainModel.MotorModule.ProductData;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Motor.Infrastructure.Interfaces;

namespace Shared.Converter.Infrastructure;

public class MoMoSupportedControlModesProvider : ConverterSupportedControlModesProvider
{
    public MoMoSupportedControlModesProvider(IDBAdapterForMotorModules dbAdapterForMotorModules, IDBAdapterForPortfolioSelection dbAdapterForPortfolioSelection, string primaryOrderNumber)
        : base(dbAdapterForPortfolioSelection, primaryOrderNumber)
    {
        DbAdapterForMotorModules = dbAdapterForMotorModules;
    }

    public override IReadOnlyList<ControlMode> GetSupportedControlModes(IReadOnlyList<int> seriesIds)
    {
        if (!IsBaseTypeSelected())
        { 
          return GetSupportedControlModesForConverterSeries(seriesIds);
        }

        var motorModuleProductData = GetMotorModuleProductData();
        if (motorModuleProductData == null)
        {
            // Unlike the frequency converter provider, a module that is not found yields an empty
            // list, not the default modes.
            return Enumerable.Empty<ControlMode>().ToList();
        }

        return DbAdapterForMotorModules.GetSupportedControlModes(motorModuleProductData.GeneralData.OrderNumber, motorModuleProductData.GeneralData.ShortOptions, motorModuleProductData.GeneralData.SeriesId).ToList();
    }

    private IDBAdapterForMotorModules DbAdapterForMotorModules { get; }

    private MotorModuleProductData? GetMotorModuleProductData()
    {
        // Looks the module up with ControlUnitGeneration.None; the result may be null, and the
        // caller handles that case.
        return DbAdapterForMotorModules.GetConverter(PrimaryOrderNumber, ControlUnitGeneration.None);
    }
}
