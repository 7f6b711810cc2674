/*
 * Supplies the configuration section of an alien motor printout by delegating to an empty
 * configuration collector, so details and options carry no motor-specific content.
 */
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Printing.DataCollectors.Interfaces;
using Desktop.Common.UI.Printing.Helpers;

namespace Desktop.Motor.UI.Printing.DataCollector.Alien
{
    public class AlienMotorConfigurationData : IConfigurationData
    {
        public IFormatHelper FormatHelper { get; }

        public AlienMotorConfigurationData(IFormatHelper formatHelper)
        {
            FormatHelper = formatHelper;
        }

        /// <summary>
        /// Needs no setup or teardown; both lifecycle calls do nothing.
        /// </summary>
        public void Initialize()
        {
        }

        public void Deinitialize()
        {
        }

        public DetailsAndOptionsData CollectDetailsAndOptions()
        {
            // A new EmptyConfigurationData is built with the stored format helper on each call.
            return new EmptyConfigurationData(FormatHelper).CollectDetailsAndOptions();
        }
    }
}
