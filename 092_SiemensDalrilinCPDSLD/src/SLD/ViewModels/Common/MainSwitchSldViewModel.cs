// Missing type of this part, written from the callers of its IEC and UL forms (089's main switch configurator and main
// switch report): the infeed source with its main switch, as the infeed view models draw them.
using System.Windows;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.SLD.Common;
using Siemens.Dalrilin.CPD.SLD.Interfaces;
using Siemens.Dalrilin.CPD.SLD.ViewModels;

namespace Siemens.Dalrilin.CPD.SLD.SLD.ViewModels.Common
{
    /// <summary>
    /// The source, the line to the main switch, the main switch and the line down to where the busbar would be.
    /// </summary>
    public abstract class MainSwitchSldViewModel : SldConfigViewModel
    {
        private protected void CreateComponents(IInfeedComponentCreator creator, IReadOnlyDevice mainSwitchDevice)
        {
            double sourceLeft = SldConstants.InfeedSourceWidth / Constants.Const_Two;
            SldViewModelBase source = creator.GetInfeedSourceViewModel(sourceLeft, 0, false);
            ComponentCollection.Add(source);
            var sourceToSwitch = new ConnectionViewModel(source.ConnectionPointOutput,
                new Point(source.ConnectionPointOutput.X, source.Height + SldConstants.ConnectionLengthInfeedSourceToCircuitBreaker));
            ConnectionCollection.Add(sourceToSwitch);

            double switchLeft = source.Left + (SldConstants.InfeedSourceWidth - SldConstants.CircuitBreakerWidth) / Constants.Const_Two;
            SldViewModelBase mainSwitch = creator.GetMainSwitchCircuitBreaker(switchLeft, sourceToSwitch.B.Y, mainSwitchDevice);
            ComponentCollection.Add(mainSwitch);
            var switchToBusBar = new ConnectionViewModel(mainSwitch.ConnectionPointOutput,
                mainSwitch.ConnectionPointOutput + new Vector(0, SldConstants.ConnectionLengthCircuitBreakerToBusBar));
            ConnectionCollection.Add(switchToBusBar);

            Width = SldConstants.SldWidth;
            Height = switchToBusBar.B.Y;
        }
    }
}
