/*
 * Applies updated articles to a control unit and the control electronics around it, and hands out
 * the controller that computes those updates. Every article method first loads the database data
 * for the control unit's selected id and then passes it, with the articles, to an adapter.
 * SetUpdatedArticles also resolves the CNC software of the CPU assigned to the unit's control
 * electronics group and writes through the control unit adapter. The assign, update, reassign and
 * unassign methods write through the control electronics adapter instead.
 * CreateUpdateArticleController delegates to the factory with the stored control unit and config
 * input.
 */
namespace Desktop.CE.UI.Backend.ControlUnitControllers
{
    using Shared.CE.DomainServices.Interfaces;
    using Shared.CE.DomainServices.Interfaces.Database;
    using Shared.CE.Infrastructure.Adapter.Interfaces;
    using Shared.Common.DomainModel.Commons.UpdateArticle;
    using Shared.Common.DomainServices.Commons.UpdateArticle;

    using System.Collections.Generic;
    using System.Linq;

    using Desktop.CE.UI.Backend.Interfaces;
    using Desktop.Common.UI.Backend.Controller.UpdateArticles;
    using Shared.Project.Infrastructure.Adapter.Interfaces;

    public class RepairControlUnitConfigController : IControlUnitRepairConfigController
    {
        private readonly INewUpdateControlUnitArticleControllerFactory _newUpdateControlUnitArticleControllerFactory;
        private readonly IControlUnitAdapter _controlUnit;
        private readonly IDBAdapterForControlElectronics _dbAdapter;
        private readonly IControlElectronicsAdapter _controlElectronicsAdapter;
        private readonly IConfigInputFromController _inputFromController;

        public bool UseSuccessorProductInfo { get; set; }

        public RepairControlUnitConfigController(INewUpdateControlUnitArticleControllerFactory newUpdateControlUnitArticleControllerFactory, IControlUnitAdapter controlUnit, IDBAdapterForControlElectronics dbAdapter, IControlElectronicsAdapter controlElectronicsAdapter, IConfigInputFromController inputFromController)
        {
            _dbAdapter = dbAdapter;
            _controlElectronicsAdapter = controlElectronicsAdapter;
            _newUpdateControlUnitArticleControllerFactory = newUpdateControlUnitArticleControllerFactory;
            _controlUnit = controlUnit;
            _inputFromController = inputFromController;
        }

        public INewUpdateArticleController CreateUpdateArticleController()
        {
            // A new controller is created on every call; none is cached here.
            return _newUpdateControlUnitArticleControllerFactory.CreateForControlUnit(_controlUnit, _inputFromController);
        }

        public void SetUpdatedArticles(IReadOnlyList<UpdatedDeviceArticles> updatedArticles)
        {
            // Data is looked up by the selected control unit id, not by the adapter's Id.
            var controlUnitData = _dbAdapter.GetControlUnitDataById(_controlUnit.GetSelectedControlUnitId());
            // Finds the group whose Id equals the unit's parent id; if none matches, cpuId is null
            // and is passed on as is.
            var cpuId = _controlElectronicsAdapter.GetControlElectronicsGroups().FirstOrDefault(x => x.Id == _controlUnit.ParentId)?.GetAssignedCPUId();
            var versionVfd = _controlElectronicsAdapter.GetCncSoftware(cpuId);
            // Writes through the control unit adapter, unlike the other update methods, which use
            // the control electronics adapter.
            _controlUnit.SetUpdatedArticles(updatedArticles, controlUnitData, versionVfd);
        }

        public void SetUpdatedArticlesOnAssign(IEnumerable<UpdatedDeviceArticles> updatedArticles, MotionControlInfo motionControlInfo, IEnumerable<Shared.Common.DomainModel.Commons.PropertyContainer> axisProperties)
        {
            var controlUnitData = _dbAdapter.GetControlUnitDataById(_controlUnit.GetSelectedControlUnitId());
            // The target is this controller's control unit Id, while the data comes from its
            // selected control unit id.
            _controlElectronicsAdapter.AssignPropertyContainerWithUpdateArticles(_controlUnit.Id, updatedArticles, controlUnitData, motionControlInfo, axisProperties);
        }

        public void UpdateArticles(IEnumerable<UpdatedDeviceArticles> updatedArticles, MotionControlInfo motionControlInfo)
        {
            var controlUnitData = _dbAdapter.GetControlUnitDataById(_controlUnit.GetSelectedControlUnitId());
            // Same data lookup as the other methods, applied to this control unit's Id with the
            // given motion control info.
            _controlElectronicsAdapter.UpdateArticles(_controlUnit.Id, updatedArticles, controlUnitData, motionControlInfo);
        }

        public void SetUpdatedArticlesOnReAssign(string sourceCuId, string targetCuId, IEnumerable<UpdatedDeviceArticles> updatedArticles, MotionControlInfo motionControlInfo, IEnumerable<string> itemIds, IEnumerable<Shared.Common.DomainModel.Commons.Enums.AxisType> supportedAxisTypes)
        {
            // Source and target ids come from the caller, but the database data is still that of
            // this controller's selected control unit.
            var controlUnitData = _dbAdapter.GetControlUnitDataById(_controlUnit.GetSelectedControlUnitId());
            _controlElectronicsAdapter.ReassignPropertyContainerWithUpdateArticles(sourceCuId, targetCuId, updatedArticles, controlUnitData, motionControlInfo, itemIds, supportedAxisTypes);
        }

        public void SetUpdatedArticlesOnUnAssign(string controlUnitId, IEnumerable<UpdatedDeviceArticles> updatedArticles, MotionControlInfo motionControlInfo, IEnumerable<string> itemIds)
        {
            // The unit to unassign from is the parameter, while the data again comes from this
            // controller's own control unit.
            var controlUnitData = _dbAdapter.GetControlUnitDataById(_controlUnit.GetSelectedControlUnitId());
            _controlElectronicsAdapter.UnAssignPropertyContainerWithUpdateArticles(controlUnitId, updatedArticles, controlUnitData, motionControlInfo, itemIds);
        }
    }
}
