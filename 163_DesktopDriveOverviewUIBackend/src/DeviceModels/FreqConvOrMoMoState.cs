/*
 * States for an axis's frequency converter or MoMo slot, including CombiInternalMoMo.
 */
namespace Desktop.DriveOverview.UI.Backend.DeviceModels
{
    public enum FreqConvOrMoMoState
    {
        NoFreqConv,

        HasFreqConv,

        NoMoMo,

        HasMoMo,

        CombiInternalMoMo
    }
}
