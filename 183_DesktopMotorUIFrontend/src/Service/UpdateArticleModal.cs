/*
 * Shows a modal pop-up for updating the articles of the axis's selected motor and returns the
 * pop-up's result. Initialize stores the axis, the culture and two pop-up flags. Update then needs
 * a selected base type, and sets exactly one kind of article input on the shared update-article
 * strategy. It then builds a pop-up view model, wires its result and cancel events, shows it and
 * tears it down. Deinitialize clears the axis and culture, so Update belongs between Initialize
 * and Deinitialize.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Desktop.Common.UI.Backend;
using Desktop.Common.UI.Backend.Controller.UpdateArticles;
using Desktop.Common.UI.Frontend.ViewModels;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Shared.Common.ApplicationServices.General.SS_UpdateArticles;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Motor.DomainServices.UpdateArticles;

namespace Desktop.Motor.UI.Frontend.Service
{
    public partial class UpdateArticleModal : IUpdateArticleModal
    {
        /// <summary>
        /// Passed to every config-input builder call; set to null by Deinitialize.
        /// </summary>
        private CultureInfo CultureInfo { get; set; }

        /// <summary>
        /// Forwarded to GetPopupDefinition together with RepairConfig.
        /// </summary>
        private bool WithoutCancelButton { get; set; }

        private bool RepairConfig { get; set; }

        private ISizerLogger Logger { get; }

        /// <summary>
        /// Only the long-lived services are injected here; the axis and culture arrive later
        /// through Initialize.
        /// </summary>
        public UpdateArticleModal(
            ISizerPluginPopUpService popupService,
            IConfigInputBuilderFactory factory,
            ISS_UpdateArticles updateArticles,
            IUpdateArticleControllerStrategy strategy,
            ISizerLogger logger)
        {
            this.PopupService = popupService;
            this.ConfigInputBuilderFactory = factory;
            this.UpdateArticles = updateArticles;
            this.UpdateArticleStrategy = strategy;
            this.Logger = logger;
        }

        /// <summary>
        /// Must run before Update, which dereferences Axis with no null check.
        /// </summary>
        public void Initialize(IAxis axis, CultureInfo cultureInfo, bool withoutCancelButton, bool repairConfig)
        {
            this.CultureInfo = cultureInfo;
            this.Axis = axis;
            this.WithoutCancelButton = withoutCancelButton;
            this.RepairConfig = repairConfig;
        }

        /// <summary>
        /// Leaves the two flags unchanged, so a later Initialize must supply them again.
        /// </summary>
        public void Deinitialize()
        {
            this.CultureInfo = null;
            this.Axis = null;
        }

        /// <summary>
        /// Update calls ShowModal through a null-conditional, so a null service means no pop-up is
        /// shown.
        /// </summary>
        public ISizerPluginPopUpService PopupService { get; set; }

        public IAxis Axis { get; set; }

        public ISS_UpdateArticles UpdateArticles { get; }

        public IUpdateArticleControllerStrategy UpdateArticleStrategy { get; }

        private IConfigInputBuilderFactory ConfigInputBuilderFactory { get; }

        /// <summary>
        /// Subscribed to the CancelChange event of each pop-up view model that Update creates,
        /// using the value held when Update runs.
        /// </summary>
        public EventHandler CancelEventHandler { get; set; }

        public EventHandler ResultChanged { get; set; }

        /// <summary>
        /// Motor-only overload; the empty gearbox list is only read in the adapter-geared branch.
        /// </summary>
        public UpdateArticlesResult Update(IEnumerable<IConfigInputFromController> inputMotor)
        {
            return Update(inputMotor, new List<IConfigInputFromController>());
        }

        public UpdateArticlesResult Update(IEnumerable<IConfigInputFromController> inputMotor, IEnumerable<IConfigInputFromController> inputGearbox)
        {
            // Stays null unless a ResultChanged event of the pop-up's view model assigns it.
            UpdateArticlesResult result = null;
            // With no selected base type, no pop-up is built and null is returned.
            if (this.Axis.GetMotor().GetSelectedBaseTypeDataId() != null)
            {
                // Sets the strategy's MotorArticleInput before the strategy is handed to the view
                // model.
                this.SelectInputForUpdateArticle(inputMotor, inputGearbox);

                var model = new UpdateArticlePopUpViewModel(this.UpdateArticles, this.UpdateArticleStrategy, this.PopupService, this.Logger);
                // Delegates run in subscription order, so the external handler sees the event
                // before the local capture below.
                model.ResultChanged += this.ResultChanged;
                // Keeps the view model's latest Result and invalidates the strategy's article
                // input; a sender of another type changes nothing.
                model.ResultChanged += (sender, args) =>
                                       {
                                           var vm = sender as UpdateArticlePopUpViewModel;
                                           if (vm != null)
                                           {
                                               result = vm.Result;
                                               this.UpdateArticleStrategy.InvalidateArticleInput();
                                           }
                                       };
                // Clears any earlier result, so a cancel after a result change makes Update return
                // null.
                model.CancelChange += (sender, args) => result = null;
                model.CancelChange += this.CancelEventHandler;
                model.Initialize();
                SizerPopupDefinition popupDefinition = model.GetPopupDefinition(this.WithoutCancelButton, this.RepairConfig);
                // If the view model already tried to close during setup, the pop-up is skipped and
                // the result is whatever the events set so far.
                if (model.AttemptedToClose == false)
                {
                    this.PopupService?.ShowModal(popupDefinition);
                }
                // Runs whether or not the pop-up was shown.
                model.Deinitialize();
            }

            return result;
        }

        /// <summary>
        /// First match wins, in this order: linear, no gearbox, direct gearbox, adapter gearbox,
        /// then drive system. For example, a direct-gearbox axis that is also a drive-system axis
        /// fails the geared check. It then fails the adapter check and falls through to the
        /// drive-system branch.
        /// </summary>
        private void SelectInputForUpdateArticle(IEnumerable<IConfigInputFromController> inputMotor, IEnumerable<IConfigInputFromController> inputB)
        {
            if (this.SetLinearMotorInput(inputMotor))
            {
                return;
            }

            if (this.SetNonGearedMotorInput(inputMotor))
            {
                return;
            }

            if (this.SetGearedMotorInput(inputMotor))
            {
                return;
            }

            if (this.SetAdapterGearedMotorInput(inputMotor, inputB))
            {
                return;
            }

            this.SetDrivesystemInput(inputMotor);
        }

        /// <summary>
        /// Builds the motor and gearbox inputs from their separate lists and joins them into one
        /// drive-train input.
        /// </summary>
        private bool SetAdapterGearedMotorInput(IEnumerable<IConfigInputFromController> inputMotor, IEnumerable<IConfigInputFromController> inputGearbox)
        {
            if (!this.Axis.GetPortfolioSettings().GetGearBoxForPortfolio().MotorTypeIsAdapterGearBoxMotor)
            {
                return false;
            }

            var articleInputMotor = this.ConfigInputBuilderFactory.CreateForMotor(this.Axis.Id, inputMotor, this.CultureInfo);
            var articleInputGearbox = this.ConfigInputBuilderFactory.CreateForAdapterGearbox(this.Axis.Id, inputGearbox, this.CultureInfo);

            this.UpdateArticleStrategy.MotorArticleInput = new ICreateUpdateableArticleInput[]
                                                           {
                                                               new CreateUpdateableArticleInputForDriveTrain(
                                                                                                             articleInputMotor,
                                                                                                             articleInputGearbox)
                                                           };

            return true;
        }

        /// <summary>
        /// Drive-system axes are excluded here so they reach the drive-system fallback.
        /// </summary>
        private bool SetGearedMotorInput(IEnumerable<IConfigInputFromController> input)
        {
            if (!this.Axis.GetPortfolioSettings().GetGearBoxForPortfolio().MotorTypeIsDirectGearBoxMotor ||
                this.Axis.IsAxis4DriveSystem())
            {
                return false;
            }

            var articleInput = this.ConfigInputBuilderFactory.CreateForGearedMotor(this.Axis.Id, input, this.CultureInfo);
            this.UpdateArticleStrategy.MotorArticleInput = new ICreateUpdateableArticleInput[]
                                                             {
                                                                 new CreateUpdateableArticleInputForMotor(articleInput)
                                                             };

            return true;
        }

        /// <summary>
        /// Taken when the portfolio's gearbox is disabled; builds a plain motor input.
        /// </summary>
        private bool SetNonGearedMotorInput(IEnumerable<IConfigInputFromController> input)
        {
            if (this.Axis.GetPortfolioSettings().GetGearBoxForPortfolio().IsEnabled)
            {
                return false;
            }

            var articleInput = this.ConfigInputBuilderFactory.CreateForMotor(this.Axis.Id, input, this.CultureInfo);
            this.UpdateArticleStrategy.MotorArticleInput = new ICreateUpdateableArticleInput[]
                                                             {
                                                                 new CreateUpdateableArticleInputForMotor(articleInput)
                                                             };

            return true;
        }

        /// <summary>
        /// The fallback: a drive-system axis updates motor and converter together, joined as 181's
        /// update-article controller factory joins them.
        /// </summary>
        private void SetDrivesystemInput(IEnumerable<IConfigInputFromController> input)
        {
            // The motor and drive-system inputs are both built from the same controller input
            // list.
            var motorInput = this.ConfigInputBuilderFactory.CreateForMotor(this.Axis.Id, input, this.CultureInfo);
            var driveSystemInput = this.ConfigInputBuilderFactory.CreateForDriveSystem(this.Axis.Id, string.Empty, input, this.CultureInfo);
            // A null inverter mounting becomes the default value of its type.
            this.UpdateArticleStrategy.MotorArticleInput = new ICreateUpdateableArticleInput[]
                                                             {
                                                                 new CreateUpdateableArticleInputForDriveSystem(
                                                                     motorInput,
                                                                     driveSystemInput,
                                                                     this.Axis.GetMotor().GetInverterMounting() ?? default)
                                                             };
        }

        /// <summary>
        /// Checked first, so a linear-motor axis never takes the gearbox branches.
        /// </summary>
        private bool SetLinearMotorInput(IEnumerable<IConfigInputFromController> input)
        {
            if (!this.Axis.IsAxis4LinearMotor())
            {
                return false;
            }

            // Adds the motor's linear dimension specs, which are null when the motor is null.
            var articleInput = this.ConfigInputBuilderFactory.CreateForLinearMotor(
                                                                                   this.Axis.Id,
                                                                                   this.Axis?.GetMotor()?.GetLinearMotorDimSpecs(),
                                                                                   input, this.CultureInfo);
            this.UpdateArticleStrategy.MotorArticleInput = new ICreateUpdateableArticleInput[]
                                                             {
                                                                 new CreateUpdateableArticleInputForMotor(articleInput)
                                                             };

            return true;
        }
    }
}
