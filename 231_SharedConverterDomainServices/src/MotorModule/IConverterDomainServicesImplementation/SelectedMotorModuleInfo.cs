/*
 * Decides whether the selected motor module needs a power connector. It takes the first selected
 * catalog number and loads that module's product data for the configured control unit generation.
 * It answers true only when the rated current is at or below the fixed limit; no selection or an
 * unknown product gives false.
 */
using System.Collections.Generic;
using System.Linq;
using Shared.Converter.DomainModel.MotorModule.ProductData;
using Shared.Converter.DomainServices.Interfaces.Database;
using Siemens.Sizer.Significance;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainServices.Common.IConverterDomainServicesImplementation;

namespace Shared.Converter.DomainServices.MotorModule.IConverterDomainServicesImplementation;

public class SelectedMotorModuleInfo : SelectedConverterInfo
{
    private readonly IDBAdapterForMotorModules _dbAdapterForMotorModules;
    private readonly ControlUnitGeneration _controlUnitGeneration;
    /// <summary>
    /// The limit is inclusive: a rated current of exactly 30 still needs the connector, while 30.5
    /// does not.
    /// </summary>
    private const double PowerConnectorCurrentLimit = 30;

    public SelectedMotorModuleInfo(bool isProductSelected, List<string> selectedProducts,
        IDBAdapterForMotorModules dbAdapterForMotorModules, ControlUnitGeneration controlUnitGeneration) : base(
        isProductSelected, selectedProducts)
    {
        _dbAdapterForMotorModules = dbAdapterForMotorModules;
        _controlUnitGeneration = controlUnitGeneration;
    }

    public override bool IsPowerConnectorNeeded()
    {
        // Only the first selected product counts; any further selections are ignored.
        var selectedCatalogNumber = GetSelectedProducts().FirstOrDefault();
        if (string.IsNullOrEmpty(selectedCatalogNumber))
        {
            return false;
        }

        var productData = _dbAdapterForMotorModules.GetConverter(selectedCatalogNumber, _controlUnitGeneration);
        if (productData == null)
        {
            return false;
        }

        // The library's lower-or-equal double comparison is used here instead of a raw <=
        // operator.
        return Siemens.Sizer.Significance.Compare.Double.IsLowerOrEqual(productData.ElectricalData.RatedCurrent, PowerConnectorCurrentLimit);
    }
}
