using System.Windows;
using System.Windows.Controls.Primitives;
using Desktop.Common.UI.Backend.Attributes;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Motor.UI.Backend.Interfaces.LinearMotor;
using Desktop.Motor.UI.Frontend.Common.ViewModels;
using Desktop.Motor.UI.Frontend.LinearMotor.Models;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Motor.ApplicationServices.LinearMotor.SS_GetForceFactorForSimpleSelectionLinear;

namespace Desktop.Motor.UI.Frontend.LinearMotor.ViewModels
{
    /// <summary>
    ///     View model of the linear motor selected dimensioning factors view.
    /// </summary>
    public class SelectedLinearMotorFactorsViewModel : AbstractSelectedMotorFactorsViewModel<IServiceBase<GetForceFactorForSimpleSelectionLinearInput, GetForceFactorForSimpleSelectionLinearResult>>
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="SelectedLinearMotorFactorsViewModel" /> class.
        /// </summary>
        /// <param name="axis">The axis.</param>
        /// <param name="controller">The factors controller.</param>
        public SelectedLinearMotorFactorsViewModel(IAxis axis, ISelectedLinearMotorFactorsController controller) : base(true)
        {
            // The controller becomes the factors controller; base(true) is passed as is and the
            // axis argument is not stored.
            FactorsController = controller;
        }
    }
}
