/*
 * Selection master for the SiplusRic configuration. It places a given device on the configuration
 * before the base class initializes it, then persists the memory card selection option.
 */
using Cyravex.Base.SelectionEngine;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionEngine.Core.Configuration.Options;

namespace Cyravex.Talnedor.Product.SiplusRic;

internal class SiplusRicMaster : Cyravex.Base.SelectionEngine.TstSelectionMaster<SiplusRicConfiguration, SiplusRicPageReferrer>
{
    private readonly Device _device;

    public SiplusRicMaster(ITstServiceWrapper tstServiceWrapper, Device device) : base(tstServiceWrapper)
    {
        _device = device;
    }


    protected override void InitializeConfigurationInternal(SiplusRicConfiguration configuration, ITstServiceWrapper serviceWrapper)
    {
        // This is assigned before the base call, so the device is already on the configuration
        // while base initialization runs.
        configuration.Device = _device;

        base.InitializeConfigurationInternal(configuration, serviceWrapper);
        Persist(configuration.MemoryCardSelectionOption);
    }
}
