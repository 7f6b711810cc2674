/*
 * Turns a buffer time and a recharge time into display strings through FormatSecondsConverter, all
 * fixed at construction.
 */
using Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Views.Converter;
using Cyravex.Shared.Units;
using Cyravex.Windows.Prism;

namespace Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.ViewModels.Results;

internal class DcUpsConfigurationTimesViewModel : ViewModelBase
{
    public string BufferTime { get; }
    public string RechargeTime { get; }
    public bool IsVisible { get; }

    public DcUpsConfigurationTimesViewModel(ValueWithUnit bufferTime, ValueWithUnit rechargeTime)
    {
        var bufferAsTime = bufferTime.AsDouble();
        var rechargeAsTime = rechargeTime.AsDouble();

        BufferTime = FormatSecondsConverter.Instance.Convert(bufferAsTime);
        RechargeTime = FormatSecondsConverter.Instance.Convert(rechargeAsTime);

        // Visible only when both times are positive; for example, a buffer of 30 with a recharge
        // of 0 stays hidden.
        IsVisible = bufferAsTime > 0 && rechargeAsTime > 0;
    }
}
