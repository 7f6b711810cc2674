using System;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Converter.UI.Backend.MotorModule.Controllers;
using Desktop.Converter.UI.Frontend.Common.ViewModels;

namespace Desktop.Converter.UI.Frontend.MotorModule.ViewModels
{
    /// <summary>
    /// Represents the sum state view model of the Motor module.
    /// </summary>
    public class MotorModuleSumStateViewModel : BaseSumStateViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MotorModuleSumStateViewModel"/> class.
        /// </summary>
        /// <param name="controller">The controller.</param>
        /// <param name="globalization">The globalization.</param>
        public MotorModuleSumStateViewModel(MotorModuleSumStateController controller, ISizerDesktopGlobalization globalization)
            : base(controller, globalization)
        {
        }
    }
}
