/*
 * Creates update-article controllers for a project's control units and checks whether assigning an
 * axis would change a unit's configuration context. GetUpdateArticleController builds a config
 * input with no axis ids, passes it to a repair controller, and returns the controller that one
 * creates. IsUpdateArticleNeeded fills one context without the axis and one with it, then compares
 * them.
 */
using System;

using Desktop.Common.UI.Backend.Controller.UpdateArticles;
using Desktop.Common.UI.Backend.Interfaces;

using Shared.CE.Infrastructure.Interfaces;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.CE.UI.Backend.ControlUnitControllers
{
    public class CuNewUpdateArticleControllerFactory : ICuNewUpdateArticleControllerFactory
    {
        private readonly IReadOnlyProject _project;
        private readonly IControlUnitConfigInput4AxisAssignmentFactory _configInput4AxisAssignmentFactory;
        private readonly IRepairControlUnitConfigControllerFactory _repairControlUnitConfigControllerFactory;

        public CuNewUpdateArticleControllerFactory(IReadOnlyProject project, 
            IControlUnitConfigInput4AxisAssignmentFactory configInput4AxisAssignmentFactory, 
            IRepairControlUnitConfigControllerFactory repairControlUnitConfigControllerFactory)
        {
            _project = project;
            _configInput4AxisAssignmentFactory = configInput4AxisAssignmentFactory;
            _repairControlUnitConfigControllerFactory = repairControlUnitConfigControllerFactory;
        }

        public INewUpdateArticleController GetUpdateArticleController(string controlUnitId)
        {
            var controlUnit = _project.ControlElectronics.GetControlUnit(controlUnitId);
            // An unknown control unit id gives null instead of a controller.
            if (controlUnit == null)
                return null;

            // Array.Empty<string>() passes no axis ids into the input.
            var configInput = _configInput4AxisAssignmentFactory.Create(controlUnitId, Array.Empty<string>());

            // The repair controller is used only to create the update-article controller and is
            // not kept.
            return _repairControlUnitConfigControllerFactory.Create(_project.ControlElectronics, controlUnit, configInput)
                .CreateUpdateArticleController();
        }

        public bool IsUpdateArticleNeeded(string cuId, string axisId, ControlMode selectedControlMode)
        {
            // The old context comes from the input without the axis, and the new context from the
            // input with axisId and selectedControlMode. Any difference reported by
            // DictionariesEqual means an update is needed.
            var oldContext = new System.Collections.Generic.Dictionary<string, object>();
            _configInput4AxisAssignmentFactory.Create(cuId, Array.Empty<string>()).UpdateContextWithUserInput(oldContext);

            var newContext = new System.Collections.Generic.Dictionary<string, object>();
            _configInput4AxisAssignmentFactory.Create(cuId, axisId, selectedControlMode).UpdateContextWithUserInput(newContext);

            return !oldContext.DictionariesEqual(newContext);
        }
    }
}
