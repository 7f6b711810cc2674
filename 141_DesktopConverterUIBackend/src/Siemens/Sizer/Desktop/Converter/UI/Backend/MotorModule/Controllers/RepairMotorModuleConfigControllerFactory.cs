using Desktop.Common.UI.Backend.Controller;
using Desktop.Converter.UI.Backend.Common.Controllers;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainServices.Interfaces.Database;

namespace Desktop.Converter.UI.Backend.MotorModule.Controllers
{
    /// <summary>
    /// Factory for creating RepairMotorModuleConfigController
    /// </summary>
    public class RepairMotorModuleConfigControllerFactory : IRepairMotorModuleConfigControllerFactory
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dbAdapterForSysConstr">DB adapter for sys constr</param>
        /// <param name="newUpdateConverterArticleControllerFactory">New update converter article controller factory</param>
        public RepairMotorModuleConfigControllerFactory(IDBAdapterForSysConstr dbAdapterForSysConstr, INewUpdateConverterArticleControllerFactory newUpdateConverterArticleControllerFactory)
        {
            DbAdapterForSysConstr = dbAdapterForSysConstr;
            NewUpdateConverterArticleControllerFactory = newUpdateConverterArticleControllerFactory;
        }

        /// <summary>
        /// The DB adapter for sys constr
        /// </summary>
        public IDBAdapterForSysConstr DbAdapterForSysConstr { get; }
    
        /// <summary>
        /// The new update converter article controller factory
        /// </summary>
        public INewUpdateConverterArticleControllerFactory NewUpdateConverterArticleControllerFactory { get; }

        /// <inheritdoc />
        public IRepairConfigController Create(IAxis axis)
        {
            // Each call returns a new controller bound to the given axis, sharing the factory's
            // adapter and article-controller factory; UseSuccessorProductInfo starts as false.
            return new RepairMotorModuleConfigController(DbAdapterForSysConstr, NewUpdateConverterArticleControllerFactory, axis);
        }
    }
}
