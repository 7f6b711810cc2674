// InfeedSelectionViewModel: the "separate 24 V infeed" check cell of a module column; reads and writes the module's InfeedBySeparateDc24VoltPowerSupply property.
using System;
using System.Globalization;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Windows.Prism;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.Dc24VoltDetails.ViewModels
{
    /// <summary>
    /// Whether a module is fed by its own 24 V power supply (2L infeed). The value lives in the
    /// module's property, so the calculation and the rules on the popup's graph see each change;
    /// ModuleColumnBase compares it with the original article when the changes are applied.
    /// </summary>
    internal class InfeedSelectionViewModel : ViewModelBase
    {
        private const string InfeedPropertyKey = "InfeedBySeparateDc24VoltPowerSupply";
        private readonly Module _module;
        private bool _canChangeInfeed2L;
        private bool _changedByUser;

        public InfeedSelectionViewModel(Module module)
        {
            _module = module;
        }

        /// <summary>
        /// A missing property counts as false, as in ModuleColumnBase.GetBoolFromArticleProperties.
        /// </summary>
        public bool Value
        {
            get => Convert.ToBoolean(_module.GetProperty(InfeedPropertyKey) ?? bool.FalseString, CultureInfo.InvariantCulture);
            set
            {
                if (value == Value)
                {
                    return;
                }

                _module.SetProperty(InfeedPropertyKey, value.ToString(CultureInfo.InvariantCulture), true);
                ChangedByUser = true;
                RaisePropertyChanged(nameof(Value));
            }
        }

        /// <summary>
        /// Set once the user has changed the value in this popup.
        /// </summary>
        public bool ChangedByUser
        {
            get => _changedByUser;
            private set
            {
                if (value == _changedByUser)
                {
                    return;
                }

                _changedByUser = value;
                RaisePropertyChanged(nameof(ChangedByUser));
            }
        }

        /// <summary>
        /// Only modules with an optional separate infeed may be switched.
        /// </summary>
        public bool CanChangeInfeed2L
        {
            get => _canChangeInfeed2L;
            set
            {
                if (value == _canChangeInfeed2L)
                {
                    return;
                }

                _canChangeInfeed2L = value;
                RaisePropertyChanged(nameof(CanChangeInfeed2L));
            }
        }
    }
}
