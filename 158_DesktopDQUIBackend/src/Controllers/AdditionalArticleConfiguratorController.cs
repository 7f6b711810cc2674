/*
 * Holds one DriveCliq article configuration (article type, module and motor connectors, 24 V
 * cores, trailable, length and accessory product) and turns each change into a query for one of
 * two controller state machines: one for cables by configuration, one for accessories. The
 * property setters and RaiseConfigurationHasChanged all go through ConfigurationHasChanged. That
 * method feeds the accessory strategy when ArticleType is Accessories and the cable strategy
 * otherwise. Initialize must run before results can arrive; it starts both state machines and
 * subscribes to each strategy's ResultChanged. The handlers store AccessoryResults or CableResults
 * and raise this class's matching event. SetDefaultConfiguration fills the fields from an existing
 * order number without sending a query and raises ConfigurationHasBeenUpdated instead.
 */
using Desktop.DQ.UI.Backend.ControllerContext;
using Desktop.DQ.UI.Backend.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.DQ.ApplicationServices.SS_GetDriveCliqAccessory;
using Shared.DQ.ApplicationServices.SS_GetDriveCliqAccessoryOptions;
using Shared.DQ.ApplicationServices.SS_GetDriveCliqCableByConfig;
using Shared.DQ.ApplicationServices.SS_GetDriveCliqCableOptions;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainModel.Enums;
using Desktop.Common.UI.Backend.Controller;
using Siemens.Sizer.Logging.Interfaces;
using Siemens.Sizer.Significance;
using Compare = Siemens.Sizer.Significance.Compare;
using System;
using System.Collections.Generic;

namespace Desktop.DQ.UI.Backend.Controllers
{
    public sealed class AdditionalArticleConfiguratorController : IAdditionalArticleConfiguratorController
    {
        /// <summary>
        /// Each strategy is shared with the state machine built in the constructor. This class
        /// pushes inputs into the strategy and reads results back from it when ResultChanged fires.
        /// </summary>
        private readonly GetDriveCliqConfigCableControllerStrategy _getDriveCliqConfigCableControllerContext;
        private readonly GetDriveCliqAccessoryControllerStrategy _getDriveCliqAccessoryControllerContext;
        /// <summary>
        /// Not readonly because Dispose sets both state machines to null.
        /// </summary>
        private ControllerStateMachine<ISS_GetDriveCliqCableByConfig, GetDriveCliqCableByConfigInput, GetDriveCliqCableByConfigResult> _getDriveCliqConfigCableControllerStateMachine;
        private ControllerStateMachine<ISS_GetDriveCliqAccessory, GetDriveCliqAccessoryInput, GetDriveCliqAccessoryResult> _getDriveCliqAccessoryControllerStateMachine;
        private readonly ISS_GetDriveCliqCableOptions _getDriveCliqCableOptions;
        private readonly ISS_GetDriveCliqAccessoryOptions _getDriveCliqAccessoryOptions;

        private DriveCliqArticleType _articleType;
        private Shared.Common.DomainModel.Commons.DriveCliq.DriveCliqConnector _moduleEnd;
        private Shared.Common.DomainModel.Commons.DriveCliq.DriveCliqConnector _motorEnd;
        private bool _option24VCores;
        private bool _isTrailable;
        private double _length;
        private DriveCliqAccessoryType _product;

        public event EventHandler AccessoryResultChanged;

        public event EventHandler CableResultChanged;

        public event EventHandler ConfigurationHasBeenUpdated;

        public DriveCliqArticleType ArticleType
        {
            get => _articleType;
            set
            {
                // Only ArticleType skips the query when the value is unchanged; every other setter
                // re-queries on every assignment.
                if (_articleType != value)
                {
                    _articleType = value;
                    ConfigurationHasChanged();
                }
            }
        }

        public Shared.Common.DomainModel.Commons.DriveCliq.DriveCliqConnector ModuleEnd
        {
            get => _moduleEnd;
            set
            {
                _moduleEnd = value;
                ConfigurationHasChanged();
            }
        }

        public Shared.Common.DomainModel.Commons.DriveCliq.DriveCliqConnector MotorEnd
        {
            get => _motorEnd;
            set
            {
                _motorEnd = value;
                ConfigurationHasChanged();
            }
        }

        public bool Option24VCores
        {
            get => _option24VCores;
            set
            {
                _option24VCores = value;
                ConfigurationHasChanged();
            }
        }

        public bool IsTrailable
        {
            get => _isTrailable;
            set
            {
                _isTrailable = value;
                ConfigurationHasChanged();
            }
        }

        public double Length
        {
            get => _length;
            set
            {
                _length = value;
                ConfigurationHasChanged();
            }
        }

        public DriveCliqAccessoryType Product
        {
            get => _product;
            set
            {
                _product = value;
                ConfigurationHasChanged();
            }
        }

        /// <summary>
        /// Stays null until the first accessory result with a non-null value arrives, because
        /// nothing assigns it earlier.
        /// </summary>
        public IReadOnlyList<DriveCliqConfiguratorResult> AccessoryResults { get; private set; }

        public IReadOnlyList<DriveCliqConfiguratorCableResult> CableResults { get; private set; }

        public AdditionalArticleConfiguratorController(
            ISS_GetDriveCliqCableByConfig getDriveCliqConfigCableService,
            ISS_GetDriveCliqCableOptions getDriveCliqCableOptions,
            ISS_GetDriveCliqAccessory getDriveCliqAccessory,
            ISS_GetDriveCliqAccessoryOptions getDriveCliqAccessoryOptions,
            ISizerLogger logger)
        {
            // The strategies are created here rather than injected, so each controller instance
            // has its own pair.
            _getDriveCliqConfigCableControllerContext = new GetDriveCliqConfigCableControllerStrategy();
            _getDriveCliqConfigCableControllerStateMachine = new ControllerStateMachine<ISS_GetDriveCliqCableByConfig, GetDriveCliqCableByConfigInput, GetDriveCliqCableByConfigResult>(
                getDriveCliqConfigCableService,
                _getDriveCliqConfigCableControllerContext, logger);

            _getDriveCliqAccessoryControllerContext = new GetDriveCliqAccessoryControllerStrategy();
            _getDriveCliqAccessoryControllerStateMachine = new ControllerStateMachine<ISS_GetDriveCliqAccessory, GetDriveCliqAccessoryInput, GetDriveCliqAccessoryResult>(
                getDriveCliqAccessory,
                _getDriveCliqAccessoryControllerContext, logger);

            _getDriveCliqCableOptions = getDriveCliqCableOptions;
            _getDriveCliqAccessoryOptions = getDriveCliqAccessoryOptions;
        }

        public void SetDefaultConfiguration(string selectedCableOrderNumber)
        {
            // Null or empty input returns without raising ConfigurationHasBeenUpdated.
            if (string.IsNullOrEmpty(selectedCableOrderNumber))
            {
                return;
            }

            // get default values of accessory configurator
            var accessoryOptions = _getDriveCliqAccessoryOptions.RequestSync(new GetDriveCliqAccessoryOptionsInput(selectedCableOrderNumber));
            // A null response counts as invalid. When the accessory lookup succeeds, cable options
            // are never requested, and the connector, 24 V, trailable and length fields keep their
            // previous values.
            if (accessoryOptions?.IsValid == true)
            {
                // The fields are written directly, bypassing the setters, so no query is sent;
                // RaiseConfigurationHasChanged can send one afterwards.
                _articleType = DriveCliqArticleType.Accessories;
                _product = accessoryOptions.AccessoryType!.Value;

                ConfigurationHasBeenUpdated?.Invoke(this, EventArgs.Empty);
                return;
            }

            // get default values of cable configurator
            var cableOptions = _getDriveCliqCableOptions.RequestSync(new GetDriveCliqCableOptionsInput(selectedCableOrderNumber));
            if (cableOptions?.IsValid == true)
            {
                // Each `!.Value` relies on a valid response having all of these values set.
                _isTrailable = cableOptions.IsTrailable!.Value;
                _motorEnd = cableOptions.MotorEnd!.Value;
                _moduleEnd = cableOptions.ModuleEnd!.Value;
                _option24VCores = cableOptions.Has24VCores!.Value;
                _articleType = cableOptions.ArticleType!.Value;

                // set default length only if none has been set. Otherwise the user could be in the process of choosing another cable
                if (Compare.Double.IsEqual(_length, 0d) || double.IsNaN(_length))
                {
                    // Example: a current length of 0 or NaN becomes the option's Length, or 0 if
                    // it has none; a current length of 2.5 stays 2.5.
                    _length = cableOptions.Length.GetValueOrDefault();
                }

                ConfigurationHasBeenUpdated?.Invoke(this, EventArgs.Empty);
            }
        }

        public void RaiseConfigurationHasChanged()
        {
            ConfigurationHasChanged();
        }

        private void ConfigurationHasChanged()
        {
            // Accessory input carries only the article type and product; connectors, length and
            // the cable flags are ignored on this branch.
            if (ArticleType == DriveCliqArticleType.Accessories)
            {
                _getDriveCliqAccessoryControllerContext.RaiseInputChangedWithOptions(_articleType, _product);
            }
            else
            {
                // The single connector values are wrapped in one-element lists because the query
                // input accepts sets of connectors. The article type is always DriveCliQ
                // here, whatever non-accessory ArticleType is selected.
                CableQueryInput cableQueryInput = new()
                {
                    ArticleType = ArticleAtConnectionType.DriveCliQ,
                    ModuleEndConnectors = [_moduleEnd],
                    MotorEndConnectors = [_motorEnd],
                    Length = _length,
                    Has24VCore = _option24VCores,
                    IsTrailable = _isTrailable
                };

                _getDriveCliqConfigCableControllerContext.RaiseInputChanged(cableQueryInput);
            }
        }

        /// <summary>
        /// If Initialize is called again without Deinitialize, the handlers are added a second time
        /// and each result is handled twice.
        /// </summary>
        public void Initialize()
        {
            _getDriveCliqConfigCableControllerStateMachine.Initialize();
            _getDriveCliqAccessoryControllerStateMachine.Initialize();

            _getDriveCliqConfigCableControllerContext.ResultChanged += OnConfigCableServiceResultChanged;
            _getDriveCliqAccessoryControllerContext.ResultChanged += OnAccessoryServiceResultChanged;
        }

        public void Deinitialize()
        {
            _getDriveCliqConfigCableControllerStateMachine.Deinitialize();
            _getDriveCliqAccessoryControllerStateMachine.Deinitialize();

            _getDriveCliqConfigCableControllerContext.ResultChanged -= OnConfigCableServiceResultChanged;
            _getDriveCliqAccessoryControllerContext.ResultChanged -= OnAccessoryServiceResultChanged;
        }

        private void OnAccessoryServiceResultChanged(
            object sender,
            EventArgs e)
        {
            // If the sender is not the accessory strategy, or its Result is null, the previous
            // AccessoryResults stay in place but AccessoryResultChanged is still raised.
            var result = (sender as GetDriveCliqAccessoryControllerStrategy)?.Result;
            if (result != null)
            {
                AccessoryResults = result.Accessories;
            }

            AccessoryResultChanged?.Invoke(this, EventArgs.Empty);
        }

        private void OnConfigCableServiceResultChanged(
            object sender,
            EventArgs e)
        {
            // Only the DriveCliQ slice of the strategy result is read. As with accessories, a
            // missing result keeps the old CableResults while the event still fires.
            var result = (sender as GetDriveCliqConfigCableControllerStrategy)?.GetResultByType(ArticleAtConnectionType.DriveCliQ);

            if (result != null)
            {
                CableResults = result.Cables;
            }

            CableResultChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The null-conditional calls let Dispose run more than once. The ResultChanged handlers
        /// are removed only by Deinitialize, not here.
        /// </summary>
        public void Dispose()
        {
            _getDriveCliqConfigCableControllerStateMachine?.Dispose();
            _getDriveCliqConfigCableControllerStateMachine = null;

            _getDriveCliqAccessoryControllerStateMachine?.Dispose();
            _getDriveCliqAccessoryControllerStateMachine = null;
        }
    }
}
