using Desktop.Common.Infrastructure.Statistics;
using Desktop.Common.UI.Frontend;
using Desktop.Motor.UI.Backend.Common;
using Desktop.Motor.UI.Frontend.Common.Models.Factory.Product;

using Microsoft.Practices.Prism.Mvvm;

using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Motor.ApplicationServices;
using Shared.Motor.ApplicationServices.SS_GetUpdatedSelectedMotorBaseType;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Shared.Common.Infrastructure.Commons;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.Motor.UI.Frontend.Common.ViewModels
{
    /// <summary>
    /// View model for the <see cref="UIBaseTypeModel"/>.
    /// </summary>
    public class BaseTypeListItemViewModel : BindableBase, IViewModel, IBaseTypeListItemViewModelBase
    {
        /// <summary>
        /// These dependencies are null for hint items, which are built with the bool constructor.
        /// </summary>
        protected readonly IServiceBase<StartConfigurationInput, StartConfigurationResult> StartConfiguration;

        protected readonly IServiceBase<GetUpdatedSelectedMotorBaseTypeInput, GetUpdatedSelectedMotorBaseTypeResult>
            GetUpdatedSelectedMotorBaseType;

        protected readonly IConfigInputBuilderFactory ConfigInputBuilderFactory;

        protected ISizerLogger Logger { get; }

        /// <summary>
        /// Gets the <see cref="IStatisticService"></see>referencing the statistic service.
        /// </summary>
        public IStatisticService StatisticService { get; }

        /// <summary>
        /// Initialize a new instance of <see cref="BaseTypeListItemViewModel"/>.
        /// </summary>
        /// <param name="motorBaseType">The single motor base type UI model we need to show.</param>
        /// <param name="uiFlags">The UI flags.</param>
        public BaseTypeListItemViewModel(
            UIBaseTypeModel motorBaseType,
            UIModelAccessFlags uiFlags,
            IServiceBase<StartConfigurationInput, StartConfigurationResult> startConfiguration,
            IServiceBase<GetUpdatedSelectedMotorBaseTypeInput, GetUpdatedSelectedMotorBaseTypeResult> getUpdatedSelectedMotorBaseType,
            IConfigInputBuilderFactory configInputBuilderFactory,
            ISizerLogger logger,
            IStatisticService statisticService)
        {
            MotorBaseType = motorBaseType;
            UiFlags = uiFlags;
            StartConfiguration = startConfiguration;
            GetUpdatedSelectedMotorBaseType = getUpdatedSelectedMotorBaseType;
            ConfigInputBuilderFactory = configInputBuilderFactory;
            // Items built with the full constructor are always real items, never hints.
            IsHintItem = false;
            Logger = logger;
            StatisticService = statisticService;
        }

        /// <summary>
        /// Initialize a new instance of <see cref="BaseTypeListItemViewModel"/>.
        /// </summary>
        public BaseTypeListItemViewModel(bool isHintItem)
        {
            IsHintItem = isHintItem;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is hint item.
        /// </summary>
        public bool IsHintItem { get; }

        /// <summary>
        /// Set by the owner when the item stands for the motor already chosen for the axis.
        /// </summary>
        public bool IsMotorSelected { get; set; }

        public UIBaseTypeModel MotorBaseType { get; }

        /// <summary>
        /// Gets the UI flags.
        /// </summary>
        public UIModelAccessFlags UiFlags { get; }

        /// <summary>
        /// Initializes the view model of the <see cref="UIBaseTypeModel"/>.
        /// </summary>
        public void Initialize()
        {

        }

        /// <summary>
        /// Deinitializes the view model of the <see cref="UIBaseTypeModel"/>.
        /// </summary>
        public void Deinitialize()
        {

        }
    }
}
