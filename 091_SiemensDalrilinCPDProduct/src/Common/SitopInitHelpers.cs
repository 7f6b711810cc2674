/*
 * Fills an IEC load's power-supply data from an article: its pole, selected device properties,
 * display name and load current. The two public overloads differ only in where the name and the
 * culture come from (service container or graph). Both run InitPowerSupply first, then set the
 * name, then set the current, which reads the SelectedSitopDevice just written. For non-Sitop
 * articles, InitPowerSupply changes nothing, but the name and current are still assigned.
 */
namespace Siemens.Dalrilin.CPD.Product.Common;

using System;
using System.Globalization;
using System.Linq;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.DeviceSelection;
using static Siemens.Dalrilin.PmdDataLib.Common.Pmds.Sitop;

public static class SitopInitHelpers
{
    public static void InitPowerSupplyModel(
        ICpdServiceContainer service,
        IReadOnlyArticle powerSupplyArticle,
        IElectricalLoadIec load)
    {
        ArgumentValidator.AssertNotNull(() => powerSupplyArticle);
        ArgumentValidator.AssertNotNull(() => load);
        ArgumentValidator.AssertNotNull(() => service);
        var backendService = service.Backend;
        InitPowerSupply(powerSupplyArticle, load, backendService.CultureProvider);
        load.PowerSupply.Name = SitopGetHelpers.GetPowerSupplyName(service, powerSupplyArticle.GetDevice()?.Id);
        // The cast throws InvalidCastException when the load is not an ElectricalLoadIecModel.
        SitopHelpers.SetLoadCurrent((ElectricalLoadIecModel)load);
    }

    public static void InitPowerSupplyModel(
        IReadOnlyGraph graph,
        IReadOnlyArticle powerSupplyArticle,
        IElectricalLoadIec load,
        ICultureProvider cultureProvider)
    {
        ArgumentValidator.AssertNotNull(() => powerSupplyArticle);
        ArgumentValidator.AssertNotNull(() => load);
        InitPowerSupply(powerSupplyArticle, load, cultureProvider);
        load.PowerSupply.Name = SitopGetHelpers.GetPowerSupplyName(graph, powerSupplyArticle.GetDevice()?.Id);
        SitopHelpers.SetLoadCurrent((ElectricalLoadIecModel)load);
    }

    private static void InitPowerSupply(IReadOnlyArticle powerSupplyArticle, IElectricalLoadIec load, ICultureProvider cultureProvider)
    {
        if (powerSupplyArticle.IsSitop())
        {
            // type receives the type string looked up for the article number, and the call's
            // return value is ignored.
            PowerSupplyType.GetValueFromCpd(powerSupplyArticle.Mlfb, out string? type);

            var deviceData = new DeviceDataSitop();
            var phaseConnections = deviceData.GetPhaseConnectionsForSitop(powerSupplyArticle.Mlfb);

            // Keeps the load's pole if the article supports it. Otherwise, or when it is None, it
            // takes the first supported connection, or the default value if the list is empty.
            if (load.Pole == Poles.None || !phaseConnections.Contains(load.Pole))
            {
                load.Pole = phaseConnections.FirstOrDefault();
            }

            // The upper bound of the net's nominal voltage, as an int, feeds the rated-current
            // lookup below.
            var nominalVoltage = load.ElectricalNet.NominalVoltage.Maximum.AsInt();

            // Both comma and dot become the current culture's separator. For example, "2.5" under
            // a comma culture becomes "2,5".
            var decimalSeparator = cultureProvider.GetCurrentCulture().NumberFormat.NumberDecimalSeparator;
            type = type.Replace(",", decimalSeparator, StringComparison.Ordinal);
            type = type.Replace(".", decimalSeparator, StringComparison.Ordinal);

            // The rated current depends on the article, the voltage and the pole fixed above, so
            // that fix must come first. It is rounded down to two decimals, for example 4.867 to
            // 4.86.
            load.PowerSupply.SelectedSitopDevice = new SitopProperties
            {
                ArticleNumber = powerSupplyArticle.Mlfb,
                MainCircuitCurrent = deviceData.GetRatedCurrent(powerSupplyArticle.Mlfb, nominalVoltage, load.Pole).RoundDown(2)!,
                PowerSupplyDeviceType = powerSupplyArticle.GetDevice()?.DeviceType.DeviceTypeId,
                Pole = deviceData.GetNumberOfPoles(powerSupplyArticle.Mlfb).ToString(CultureInfo.InvariantCulture),
                PowerSupplyType = type,
            };
        }
    }
}
