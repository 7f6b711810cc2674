/*
 * Holds one entry of the linear motor base type list: either a real entry that stores a motor base
 * type, its selection flags and the services passed in, or a hint placeholder built by the
 * single-flag constructor. All properties are get-only and are set once in a constructor, so
 * nothing here raises change notifications even though the class derives from BindableBase. In the
 * hint constructor, MotorBaseType and every service stay null. Initialize and Deinitialize do
 * nothing, so the item needs no lifecycle calls.
 */
namespace Desktop.Motor.UI.Frontend.LinearMotor.ViewModels
{
    using Desktop.Common.Infrastructure.Commons.Observer;
    using Desktop.Common.Infrastructure.Statistics;
    using Desktop.Common.UI.Controls.SizerPluginPopUpService;
    using Desktop.Common.UI.Frontend;
    using Desktop.Motor.Infrastructure.Adapter.Interfaces;
    using Desktop.Motor.UI.Frontend.Common.ViewModels;
    using Desktop.Motor.UI.Frontend.LinearMotor.Models;
    using Microsoft.Practices.Prism.Mvvm;
    using Shared.Axis.Infrastructure.Adapter.Interfaces;
    using Shared.Common.ApplicationServices.Commons;
    using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
    using Shared.Motor.ApplicationServices.SS_GetUpdatedSelectedMotorBaseType;
    using Shared.Motor.Infrastructure.Interfaces.Factories;
    using Siemens.Sizer.Logging.Interfaces;
    using System.Globalization;

    /// <summary>
    /// ViewModel for a single <see cref="LinearMotorUiBaseTypeModel"/> in the list
    /// of base types.
    /// </summary>
    public class LinearMotorBaseTypeListItemViewModel :
        BindableBase, IViewModel, IBaseTypeListItemViewModelBase
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public LinearMotorBaseTypeListItemViewModel(
            LinearMotorUiBaseTypeModel motorBaseType,
            bool isMotorSelected,
            bool isConverterSelected,
            IAxis axis,
            IChangeObserver changeObserver,
            ISizerPluginPopUpService popupService,
            CultureInfo cultureInfo,
            IServiceBase<StartConfigurationInput,
                StartConfigurationResult>
                    startConfiguration,
            IServiceBase<GetUpdatedSelectedMotorBaseTypeInput,
                GetUpdatedSelectedMotorBaseTypeResult>
                    getUpdatedSelectedMotorBaseType,
            IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory,
            IConfigInputBuilderFactory configInputBuilderFactory,
            ISizerLogger logger,
            IStatisticService statisticService)
        {
            // Every argument is stored as given, with no null checks, so a null service passed
            // here stays null until a consumer uses it.
            MotorBaseType = motorBaseType;
            IsMotorSelected = isMotorSelected;
            IsConverterSelected = isConverterSelected;
            Axis = axis;
            ChangeObserver = changeObserver;
            PopupService = popupService;
            CultureInfo = cultureInfo;
            StartConfiguration = startConfiguration;
            GetUpdatedSelectedMotorBaseType = getUpdatedSelectedMotorBaseType;
            AuxiliaryInterfacesFactory = auxiliaryInterfacesFactory;
            // An item built through this constructor is never a hint, whatever the other arguments
            // are.
            IsHintItem = false;
            ConfigInputBuilderFactory = configInputBuilderFactory;
            Logger = logger;
            StatisticService = statisticService;
        }

        /// <summary>
        /// Constructor for hint item.
        /// </summary>
        public LinearMotorBaseTypeListItemViewModel(bool isHintItem)
        {
            // Only the three flags are set here; MotorBaseType, Axis and all services stay null,
            // so code that reads a hint item must check IsHintItem first and not touch them.
            IsHintItem = isHintItem;
            // A hint item is never reported as selected, which keeps it from being treated as the
            // chosen motor or converter.
            IsMotorSelected = false;
            IsConverterSelected = false;
        }

        /// <inheritdoc/>
        public bool IsHintItem { get; }

        /// <inheritdoc/>
        public LinearMotorUiBaseTypeModel MotorBaseType { get; }

        /// <inheritdoc/>
        public bool IsMotorSelected { get; }

        /// <inheritdoc/>
        public bool IsConverterSelected { get; }

        /// <inheritdoc/>
        public IAxis Axis { get; }

        /// <inheritdoc/>
        public IChangeObserver ChangeObserver { get; }

        /// <inheritdoc/>
        public ISizerPluginPopUpService PopupService { get; }

        /// <inheritdoc/>
        public CultureInfo CultureInfo { get; }

        /// <inheritdoc/>
        public IServiceBase<StartConfigurationInput, StartConfigurationResult>
            StartConfiguration { get; }

        /// <inheritdoc/>
        public IServiceBase<GetUpdatedSelectedMotorBaseTypeInput,
            GetUpdatedSelectedMotorBaseTypeResult>
                GetUpdatedSelectedMotorBaseType
        { get; }

        /// <inheritdoc/>
        public IAuxiliaryInterfacesFactory AuxiliaryInterfacesFactory { get; }

        /// <inheritdoc/>
        public IConfigInputBuilderFactory ConfigInputBuilderFactory { get; }

        /// <summary>
        /// Unlike the other dependencies, the logger is private and is not one of the inherited
        /// interface members.
        /// </summary>
        private ISizerLogger Logger { get; }

        /// <inheritdoc/>
        public IStatisticService StatisticService { get; }

        #region IViewModel Members

        /// <inheritdoc/>
        public void Initialize()
        {
        }

        /// <inheritdoc/>
        public void Deinitialize()
        {
        }

        #endregion
    }
}
