/*
 * Returns a motor configuration section that has its translated header but no options, for use
 * when no configuration data is available. The initialize and deinitialize calls do nothing.
 */
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Printing.DataCollectors.Interfaces;
using Desktop.Common.UI.Printing.Helpers;

namespace Desktop.Motor.UI.Printing.DataCollector
{
    public class EmptyConfigurationData : IConfigurationData, IDataInitialize
    {
        public EmptyConfigurationData(IFormatHelper formatHelper)
        {
            FormatHelper = formatHelper;
        }

        /// <summary>
        /// Builds its own format helper from the globalization service.
        /// </summary>
        public EmptyConfigurationData(ISizerDesktopGlobalization globalization) : this(new FormatHelper(globalization))
        {
        }

        private IFormatHelper FormatHelper { get; }

        public DetailsAndOptionsData CollectDetailsAndOptions()
        {
            // The options list is new and empty on each call, so the printout shows the heading
            // with no option entries.
            return new DetailsAndOptionsData
            {
                HeaderText = FormatHelper.GetTranslatedText("ID_Printing_MotorConfiguration"),
                OptionWMlfbs = new List<Option>()
            };
        }

        public void Initialize()
        {
        }

        public void Deinitialize()
        {
        }
    }
}
