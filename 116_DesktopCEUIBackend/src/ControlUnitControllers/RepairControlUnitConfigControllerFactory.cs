/*
 * Creates repair config controllers for a control unit. The update-article controller factory and
 * the database adapter are injected once and shared by all created controllers. The control
 * electronics adapter, the control unit and the config input are supplied per Create call.
 */
namespace Desktop.CE.UI.Backend.ControlUnitControllers
{
    using Shared.CE.Infrastructure.Adapter.Interfaces;
    using Shared.Common.DomainServices.Commons.UpdateArticle;
    using Shared.CE.DomainServices.Interfaces;
    using Shared.Project.Infrastructure.Adapter.Interfaces;

    using Desktop.CE.UI.Backend.Interfaces;
    using Shared.CE.DomainServices.Interfaces.Database;

    public class RepairControlUnitConfigControllerFactory : IRepairControlUnitConfigControllerFactory
    {
        private readonly INewUpdateControlUnitArticleControllerFactory _newUpdateControlUnitArticleControllerFactory;
        private readonly IDBAdapterForControlElectronics _dbAdapter;

        public RepairControlUnitConfigControllerFactory(INewUpdateControlUnitArticleControllerFactory newUpdateControlUnitArticleControllerFactory, IDBAdapterForControlElectronics dbAdapter)
        {
            _newUpdateControlUnitArticleControllerFactory = newUpdateControlUnitArticleControllerFactory;
            _dbAdapter = dbAdapter;
        }

        public IControlUnitRepairConfigController Create(IControlElectronicsAdapter controlElectronicsAdapter, IControlUnitAdapter controlUnit, IConfigInputFromController inputFromController)
        {
            // Each call returns a new controller that pairs the shared dependencies with the
            // per-call ones; nothing is cached.
            return new RepairControlUnitConfigController(_newUpdateControlUnitArticleControllerFactory, controlUnit, _dbAdapter, controlElectronicsAdapter, inputFromController);
        }
    }
}
