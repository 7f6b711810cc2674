using Desktop.Common.Infrastructure.Globalization;
using Desktop.Converter.UI.Backend.LineModule.Controllers;
using Desktop.Converter.UI.Frontend.Common.ViewModels;

namespace Desktop.Converter.UI.Frontend.LineModule.ViewModels
{
    /// <summary>
    /// View model for the sum state
    /// </summary>
    public class LineModuleSumStateViewModel : BaseSumStateViewModel
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="controller">Inject sum state controller</param>
        /// <param name="globalization">Inject Globalization</param>
        public LineModuleSumStateViewModel(LineModuleSumStateController controller, ISizerDesktopGlobalization globalization) : base(controller, globalization)
        {
        }
    }
}
