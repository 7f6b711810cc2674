using Shared.Motor.DomainModel.LinearMotor;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Motor.UI.Backend.Helpers.interfaces;
using Desktop.Motor.UI.Backend.Interfaces.LinearMotor;
using Desktop.Motor.UI.Frontend.Common.ViewModels;
using System;
using System.Collections.Generic;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Desktop.Motor.UI.Frontend.LinearMotor.ViewModels
{
    /// <summary>
    /// The view model for the dialog with which a linear motor can be selected via its order number
    /// </summary>
    public class SearchLinearMotorOrderNumberDialogViewModel : SearchOrderNumberDialogViewModelBase<LinearMotorBaseTypeData>
    {
        /// <summary>
        /// Gets the controller of the linear motor search order number dialog.
        /// </summary>
        public ISearchLinearMotorOrderNumberDialogController Controller { get; }

        /// <summary>
        /// The info extractor for this dialog.
        /// </summary>
        public ILinearMotorInfoExtractor InfoExtractor { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="SearchLinearMotorOrderNumberDialogViewModel" /> class.
        /// </summary>
        /// <param name="controller">The controller for search order number of linear motor</param>
        /// <param name="infoExtractor">The info extractor for this dialog.</param>
        /// <param name="globalization">The globalization</param>
        public SearchLinearMotorOrderNumberDialogViewModel(ISearchLinearMotorOrderNumberDialogController controller,
            ILinearMotorInfoExtractor infoExtractor,
            ISizerDesktopGlobalization globalization)
            : base(globalization)
        {
            // Neither argument is checked for null, and Initialize uses Controller directly.
            Controller = controller;
            InfoExtractor = infoExtractor;
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            // Handlers are attached before Controller.Initialize, so state and result changes
            // raised while it starts are handled.
            Controller.StateChanged += OnStateChanged;
            Controller.ResultChanged += OnResultChanged;
            Controller.Initialize();
        }

        /// <summary>
        /// Deinitializes this instance.
        /// </summary>
        public override void Deinitialize()
        {
            // Teardown runs in the reverse order of Initialize, and the handlers are detached
            // last, after the controller has stopped.
            base.Deinitialize();
            Controller.Deinitialize();
            Controller.StateChanged -= OnStateChanged;
            Controller.ResultChanged -= OnResultChanged;
        }

        private void OnResultChanged(object sender, EventArgs e)
        {
            // The result is read from the controller when the event fires, so base type and
            // configuration always come from the same controller state.
            OnSearchOrderNumberResultChanged(Controller.BaseTypeData, Controller.Configuration);
        }

        private void OnStateChanged(object sender, EventArgs e)
        {
            OnSearchOrderNumberServiceStateChanged(Controller.State);
        }

        /// <summary>
        /// Handles the search order number
        /// </summary>
        /// <param name="orderNumberWithoutHyphens">The order number</param>
        /// <param name="shortOptionsInList"> shortOptionsInList to search with order number</param>
        protected override void HandleSearchOrderNumber(string orderNumberWithoutHyphens,
            IList<string> shortOptionsInList)
        {
            Controller.SearchOrderNumber(orderNumberWithoutHyphens, shortOptionsInList);
        }

        /// <summary>
        /// Handles the set found base type
        /// </summary>
        /// <param name="baseTypeData">Base type data</param>
        /// <param name="configuration">the actual configuration</param>
        protected override void HandleSetFoundBaseType(LinearMotorBaseTypeData baseTypeData,
            IConfiguration configuration)
        {
            // A null base type is ignored, so the controller is never asked to set an empty
            // result.
            if (baseTypeData == null)
            {
                return;
            }

            Controller.SetFoundBaseType(baseTypeData, configuration);
        }

        /// <summary>
        ///  Handles the cancel
        /// </summary>
        protected override void HandleCancel()
        {
            // Cancelling only tears the dialog down and detaches the controller events; the
            // controller is not told to set anything.
            Deinitialize();
        }

        /// <summary>
        /// Gets the service state
        /// </summary>
        /// <returns>The state of the search service.</returns>
        protected override SearchServiceState GetServiceState()
        {
            return Controller.State;
        }

        /// <summary>
        /// Gets the base type from search result
        /// </summary>
        /// <returns>The found base type data.</returns>
        protected override LinearMotorBaseTypeData GetBaseTypeFromResult()
        {
            return Controller.BaseTypeData ;
        }

        /// <summary>
        ///  Gets the configuration from search result
        /// </summary>
        /// <returns>The found configuration.</returns>
        protected override IConfiguration GetConfigurationFromResult()
        {
            return Controller.Configuration;
        }

        /// <summary>
        /// Gets the validity from search result
        /// </summary>
        /// <returns>True if the input was valid, otherwise false.</returns>
        protected override bool GetIsInputValidFromResult()
        {
            return Controller.IsInputValidFromResult;
        }

        /// <summary>
        /// Determines whether given result is an alternative product or not
        /// </summary>
        /// <returns>True if the result is an alternative product, otherwise false.</returns>
        protected override bool GetIsAlternativeProductFromResult()
        {
            return Controller.IsAlternativeProductFromResult;
        }

        /// <summary>
        /// Gets the image id
        /// </summary>
        /// <param name="orderNumberWithoutHyphens">The order number</param>
        /// <param name="shortOptions">The short option of this order number</param>
        /// <returns>The image id.</returns>
        protected override string GetImageId(string orderNumberWithoutHyphens, string shortOptions)
        {
            return Controller.GetLinearMotorImageId(orderNumberWithoutHyphens, shortOptions);
        }

        /// <summary>
        /// Builds the description of the found base type.
        /// </summary>
        /// <param name="motorBaseTypeData">the base type data</param>
        /// <returns>The description, or an empty string if no base type data is given.</returns>
        protected override string BuildDescription(LinearMotorBaseTypeData motorBaseTypeData)
        {
            // An empty description is returned when there is no search result, so the view never
            // shows a null text.
            if (motorBaseTypeData == null)
            {
                return string.Empty;
            }

            return InfoExtractor.ExtractInfoForSearchFromOrderNumber(motorBaseTypeData);
        }
    }
}
