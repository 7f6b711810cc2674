/*
 * Supplies the update-articles input for a multi-axis group and receives the search service's
 * state and result back, raising events when they change. GetInputData walks every axis id of the
 * multi-axis, looks each axis up in the project and builds a motor article only for axes whose
 * portfolio settings combine altitude or ambient temperature, or for the axis matching the change
 * source id. Each article's builder comes from the motor data factory fed with
 * ConfigInputFromController, so that property should be assigned before GetInputData runs. State
 * and result arrive through SetSearchServiceState and SetSearchServiceResult, whose private
 * setters raise StateChanged and ResultChanged.
 */
using System;
using System.Collections.Generic;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Axis.Infrastructure.Factories;
using Shared.Common.ApplicationServices.General.SS_UpdateArticles;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Common.Infrastructure.Commons;
using Shared.Multiaxis.Adapter.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Desktop.Common.UI.Backend.Controller.UpdateArticles
{
    public sealed class MultiAxisUpdateArticleControllerStrategy : IUpdateArticleControllerStrategy
    {
        private readonly IReadOnlyMultiAxis _multiAxis;
        private readonly IMotorDataProviderForAxisFactory _motorDataProviderForAxisFactory;

        /// <summary>
        /// Axis id that GetInputData always considers, whatever that axis's portfolio settings are.
        /// </summary>
        private readonly string _changeSouceId;

        // projekt wird für die motor-konfiguration benötigt
        private readonly IReadOnlyProject _project;
        private readonly UpdateableArticleFactory _articleFactory;

        private UpdateArticlesResult _result;
        public UpdateArticlesResult Result
        {
            get { return _result; }
            // ResultChanged fires on every assignment, even when the same result object is set
            // again.
            private set { _result = value; ResultChanged?.Invoke(this, EventArgs.Empty); }
        }
        private SearchServiceState _state;
        public SearchServiceState State
        {
            get { return _state; }
            // StateChanged fires on every assignment, even when the state does not change.
            private set { _state = value; StateChanged?.Invoke(this, EventArgs.Empty); }
        }
        public ICreateUpdateableArticleInput[]? MotorArticleInput { get; set; }
        public ICreateUpdateableArticleInput[]? GearboxArticleInput { get; set; }
        public ICreateUpdateableArticleInput[]? ConverterArticleInput { get; set; }
        public event EventHandler StateChanged;
        public event EventHandler ResultChanged;
        public event EventHandler InputChanged;
        public IEnumerable<IConfigInputFromController> ConfigInputFromController { get; set; } = [];
        public MultiAxisUpdateArticleControllerStrategy(IReadOnlyMultiAxis multiAxis, IReadOnlyProject project, IConfigurator configurator, IMotorDataProviderForAxisFactory motorDataProviderForAxisFactory, string changeSouceId)
        {
            _multiAxis = multiAxis;
            _project = project;
            _motorDataProviderForAxisFactory = motorDataProviderForAxisFactory;
            _changeSouceId = changeSouceId;
            _articleFactory = new UpdateableArticleFactory(configurator);
        }

        /// <summary>
        /// Builds at most one motor article per axis id, in the order GetAxisIds returns them.
        /// </summary>
        public UpdateArticlesInput GetInputData()
        {
            var axisIds = _multiAxis.GetAxisIds();
            List<IUpdateableArticle> iUpdateableArticles = [];
            foreach (var axisId in axisIds)
            {
                var axisAdapter = _project.GetAxis(axisId);
                var updateableArticleForMotor = CreateArticleForMotor(axisAdapter);

                // Axes that fail the filter, have no motor or have no selected base type are
                // skipped, so the list can be empty.
                if (updateableArticleForMotor is not null)
                    iUpdateableArticles.Add(updateableArticleForMotor);
            }
            var result = new UpdateArticlesInput { ListOfArticles = iUpdateableArticles };
            return result;
        }

        private IUpdateableArticle? CreateArticleForMotor(IReadOnlyAxis axis)
        {
            // An axis qualifies when either installation altitude or ambient temperature is marked
            // as combined in its portfolio settings.
            bool AxisToBeConscidered(IReadOnlyAxis p)
            {
                return p.GetPortfolioSettings().GetInstallationAltitudeIsCombined()
                    || p.GetPortfolioSettings().GetAmbientTemperatureIsCombined();
            }

            if ((AxisToBeConscidered(axis) || axis.Id == _changeSouceId))
            {
                var motorAdapter = axis.GetMotor();
                if (motorAdapter == null)
                    return null;

                // A motor without a selected base type cannot be updated, so no article is
                // produced for it.
                if (motorAdapter.GetSelectedBaseTypeDataId() == null)
                    return null;

                var confingInputBilder = _motorDataProviderForAxisFactory.GetConfigInputBuilder(axis.Id, ConfigInputFromController);
                // Both flags are false, so the factory takes its plain motor path and builds an
                // UpdateableArticle from the motor config input.
                var result = _articleFactory.CreateUpdateableArticleMotor(confingInputBilder, motorAdapter, axis.Name, isDriveSystem: false, isDriveTrain: false);
                return result;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Done as soon as any one of the three inputs is set; Failed only when all three are null,
        /// for example right after InvalidateArticleInput.
        /// </summary>
        public ValidationState GetStateOfInputs()
        {
            if (MotorArticleInput is null && GearboxArticleInput is null && ConverterArticleInput is null)
                return ValidationState.Failed;
            return ValidationState.Done;
        }

        public void InvalidateArticleInput()
        {
            MotorArticleInput = null;
            GearboxArticleInput = null;
            ConverterArticleInput = null;
        }

        /// <summary>
        /// This strategy subscribes to nothing, and progress reports below are ignored.
        /// </summary>
        public void RegisterForEvents()
        { }

        public void UnregisterFromEvents()
        { }

        public void SetSearchServiceProgress(int progress)
        { }

        public void SetSearchServiceResult(UpdateArticlesResult result)
        {
            Result = result;
        }

        public void SetSearchServiceState(SearchServiceState state)
        {
            State = state;
        }
    }
}
