namespace Desktop.Converter.UI.Backend.LineModule.Controllers
{
    using Common.Controllers;
    using Shared.Common.DomainServices.Commons.UpdateArticle;
    using Shared.Common.DomainServices.Interfaces.Database;
    using Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule;
    
    /// <summary>Factory class for creating RepairLineModuleConfigController instances.</summary>
    public class RepairLineModuleConfigControllerFactory : IRepairLineModuleConfigControllerFactory
    {
        /// <summary>Gets the database adapter for System Constraint.</summary>
        public IDBAdapterForSysConstr DbAdapterForSysConstr { get; }

        /// <summary>Gets the factory for creating new update converter article controllers.</summary>
        public INewUpdateConverterArticleControllerFactory NewUpdateConverterArticleControllerFactory { get; }        

        /// <summary>Initializes a new instance of the <see cref="RepairLineModuleConfigControllerFactory"/> class.</summary>
        /// <param name="dbAdapterForSysConstr">The database adapter for System Constraint.</param>
        /// <param name="newUpdateConverterArticleControllerFactory">The factory for creating new update converter article controllers.</param>
        public RepairLineModuleConfigControllerFactory(             
            IDBAdapterForSysConstr dbAdapterForSysConstr,
            INewUpdateConverterArticleControllerFactory newUpdateConverterArticleControllerFactory)
        {
            // The factory only holds shared services; the line module and the controller input
            // differ per call and are given to Create.
            this.DbAdapterForSysConstr = dbAdapterForSysConstr;
            this.NewUpdateConverterArticleControllerFactory = newUpdateConverterArticleControllerFactory;            
        }        

        /// <summary>Creates an IRepairLineModuleConfigController instance with the specified parameters.</summary>
        /// <param name="lineModule">The ILineModule instance.</param>
        /// <param name="inputFromController">The input from the controller.</param>
        /// <returns>An IRepairLineModuleConfigController instance.</returns>
        public IRepairLineModuleConfigController Create(ILineModule lineModule, IConfigInputFromController inputFromController)
        {
            // Each call builds a new controller with UseSuccessorProductInfo at its default of
            // false; callers must set it before creating the update article controller.
            return new RepairLineModuleConfigController(
                this.DbAdapterForSysConstr, 
                this.NewUpdateConverterArticleControllerFactory,
                lineModule, 
                inputFromController);
        }
    }
}
