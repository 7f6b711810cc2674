/*
 * Clamps three integer infrastructure options of every area (multi-area clients, single-area
 * clients and PCUs) into the Min and Max that each option reports. Unlike the other count
 * corrections, it also runs when the delivery mode is NoHardware.
 */
using Cyravex.Talnedor.Product.Braumat.Business.Localization;
using Cyravex.Talnedor.Product.Braumat.Business.Model.Configurator;
using Cyravex.Talnedor.Product.Braumat.Business.Structure;
using Cyravex.Talnedor.Product.Braumat.Business.Structure.Options;

namespace Cyravex.Talnedor.Product.Braumat.Business.Corrections;

internal static class InfrastructureCountsCorrection
{
    public static void Apply(BraumatModel model, ILocalizationService localizationService)
    {
        foreach (var area in model.Areas)
        {
            var infrastructureModel = area.InfrastructureModel;
            Clamp(new NumberClientsMultiAreaOption(infrastructureModel, localizationService));
            Clamp(new NumberClientsSingleAreaOption(infrastructureModel, localizationService));
            Clamp(new NumberPcuOption(infrastructureModel, localizationService));
        }
    }

    /// <summary>
    /// The value is written through the option's own Value setter. Min is applied first, so if Min
    /// exceeds Max the value ends at Max.
    /// </summary>
    private static void Clamp(IntegerOption option)
    {
        if (option.Value < option.Min) option.Value = option.Min;

        if (option.Value > option.Max) option.Value = option.Max;
    }
}
