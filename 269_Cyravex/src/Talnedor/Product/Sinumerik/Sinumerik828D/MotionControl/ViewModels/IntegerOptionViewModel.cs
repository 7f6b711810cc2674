/*
 * Edits one integer option of the 828D axes configuration and commits the axes model whenever the
 * value really changes. Options whose value is supplied from elsewhere get a localized line such
 * as "<assigned axes text> 3", built from the connected axis count of an axis option, plus a
 * heading for the additional axes.
 */
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Core.Structure;
using Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Model;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Structure.Options;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.ViewModels
{
    internal class IntegerOptionViewModel : IntegerOptionViewModelBase
    {
        private readonly AxesModel828D _model;

        public IntegerOptionViewModel(IntegerOption option, IUpdateHandler updateHandler, AxesModel828D model,
            ILocalizationService localizationService) : base(option, updateHandler)
        {
            _model = model;
            // The information texts are filled in only when the value is provided externally and
            // the option is an AxisOption; in every other case they keep their defaults.
            HasValueInformation = option.ValueProvidedExternally;
            if (HasValueInformation && option is AxisOption axisOptionBase)
            {
                string assignedAxes = localizationService.GetProgramText("Sinumerik.MotionControl.AssignedAxes").Text;
                int count = axisOptionBase.ConnectedAxisCount;
                ValueInformation = $"{assignedAxes} {count}";
                AdditionalAxesHeading = localizationService.GetProgramText("Sinumerik.MotionControl.AdditionalAxes").Text;
            }
        }

        public string? AdditionalAxesHeading { get; }

        public bool HasValueInformation { get; }

        public string ValueInformation { get; }
        
        /// <summary>
        /// Any negative bound from the base is raised to zero, for example a base Min of -3 becomes
        /// 0, so the editor never offers negative counts.
        /// </summary>
        public override int Max => base.Max >= 0 ? base.Max : 0;

        public override int Min => base.Min >= 0 ? base.Min : 0;

        public override int Value
        {
            get => Option.Value;
            set
            {
                // Setting the same value again does nothing, so no extra transaction runs on the
                // axes model.
                if (Option.Value == value)
                {
                    return;
                }

                Option.Value = value;
                UpdateHandler.TransactionCompleted(_model);
            }
        }
    }
}
