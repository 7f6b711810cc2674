/*
 * Runs the update-articles pop-up for one axis and returns its result. Initialize must come first:
 * it stores the axis and repair flag and picks a strategy. It uses the multi-axis strategy when
 * the axis's parent group belongs to a multi-axis, and otherwise the single-axis one built from
 * the axis's motor and converter. Update feeds the strategy the controller inputs plus one motor
 * config builder per axis id, shows the modal and collects the result from ResultChanged.
 * Deinitialize clears the axis and strategy again.
 */
using Desktop.Common.UI.Backend;
using Desktop.Common.UI.Backend.Controller.UpdateArticles;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend.ViewModels;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Axis.Infrastructure.Factories;
using Shared.Common.ApplicationServices.General.SS_UpdateArticles;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using System.Globalization;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Axis.UI.Backend.UpdateArticle
{
    public class UpdateArticleModal : IUpdateArticleModal
    {
        private readonly IReadOnlyProject _project;

        private ISS_UpdateArticles UpdateArticleService { get; }
        private ISizerPluginPopUpService PopUpService { get; }
        private IConfigurator Configurator { get; }
        private IMotorDataProviderForAxisFactory MotorDataProviderForAxisFactory { get; }
        private IReadOnlyAxis Axis { get; set; }
        public IUpdateArticleControllerStrategy Strategy { get;  private set; }
        private ISizerLogger Logger { get; }

        public UpdateArticleModal(ISS_UpdateArticles updateArticlesService, IMotorDataProviderForAxisFactory motorDataProviderForxisFactory, ISizerPluginPopUpService popUpService, IConfigurator configurator, ISizerLogger logger, IReadOnlyProject project)
        {
            UpdateArticleService = updateArticlesService;
            MotorDataProviderForAxisFactory = motorDataProviderForxisFactory;
            PopUpService = popUpService;
            Configurator = configurator;
            Logger = logger;
            _project = project;
        }

        /// <summary>
        /// The caller's handler, forwarded to the pop-up only for the length of one Update call.
        /// </summary>
        public EventHandler ResultChanged { get; set; }
        public EventHandler CancelEventHandler { get; set; }
        public UpdateArticlesResult Update(IEnumerable<IConfigInputFromController> inputMotor, IEnumerable<IConfigInputFromController> inputGearbox)
        {
            UpdateArticlesResult result = null;
            // Builders are made for every axis of the multi-axis, or just this axis; a multi-axis
            // with ids A and B yields two builders.
            var multiAxis = _project.GetMultiAxisByChildGroup(Axis.ParentId);
            var ids = Array.Empty<string>() as IReadOnlyList<string>;
            if (multiAxis != null)
            {
                ids = multiAxis.GetAxisIds();
            }
            else
            {
                ids = [Axis.Id];
            }

            Strategy.ConfigInputFromController = inputMotor;
            Strategy.MotorArticleInput = ids.Select(id => MotorDataProviderForAxisFactory.GetConfigInputBuilder(id, inputMotor)).ToArray();
            var wizardService = new UpdateArticlePopUpViewModel(UpdateArticleService, Strategy, PopUpService, Logger);
            wizardService.ResultChanged += ResultChanged; //Forward event
            // Captures the pop-up's Result into the local and invalidates the strategy's article
            // input; if ResultChanged is never raised, Update returns null.
            EventHandler resultHandler = (sender, _) =>
            {
                if (sender is UpdateArticlePopUpViewModel popupValues)
                {
                    result = popupValues.Result;
                    Strategy.InvalidateArticleInput();
                }
            };
            wizardService.ResultChanged += resultHandler;
            wizardService.Initialize();
            var model = wizardService.GetPopupDefinition(true, _repairConfig);
            // The pop-up may already count as closing after Initialize or GetPopupDefinition; then
            // no modal is shown and the result keeps whatever a handler captured.
            if (!wizardService.AttemptedToClose)
                PopUpService?.ShowModal(model);
            // Both handlers are detached and the pop-up deinitialized, so later events from it no
            // longer reach this method's local or the caller.
            wizardService.ResultChanged -= ResultChanged; //Forward event
            wizardService.ResultChanged -= resultHandler;
            wizardService.Deinitialize();

            return result;
        }
        public UpdateArticlesResult Update(IEnumerable<IConfigInputFromController> inputMotor)
        {
            // Shortcut that passes an empty gearbox input collection.
            return Update(inputMotor, []);
        }
        /// <summary>Whether the dialog repairs the configuration (its header says so); set by Initialize.</summary>
        private bool _repairConfig;

        public void Initialize(IAxis axis, CultureInfo cultureInfo, bool withoutCancelButton, bool repairConfig)
        {
            Precondition.IsNotNull(axis);

            var multiAxis = _project.GetMultiAxisByChildGroup(axis.ParentId);
            if (multiAxis != null)
            {
                // The multi-axis strategy gets the whole multi-axis plus this axis id.
                Strategy = new MultiAxisUpdateArticleControllerStrategy(multiAxis, _project, Configurator, MotorDataProviderForAxisFactory, axis.Id);
            }
            else
            {
                Strategy = new UpdateArticlesControllerStrategy(axis.GetMotor(), axis.GetConverter(), Configurator); 
            }
            Axis = axis;
            _repairConfig = repairConfig;
        }

        public void Deinitialize()
        {
            // Update dereferences Axis and Strategy, so it needs a new Initialize after this.
            Axis = null;
            Strategy = null;
        }
    }
}
