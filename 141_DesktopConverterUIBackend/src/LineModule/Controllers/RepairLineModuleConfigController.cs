namespace Desktop.Converter.UI.Backend.LineModule.Controllers
{
    using Common.Controllers;
    using Cyravex.Plugin;
    using Siemens.Sizer.ConfigurationEngineInterface;
    using Siemens.Sizer.ConfigurationEngineInterface.Implementation;
    using Shared.Common.DomainModel.Commons;
    using Shared.Common.DomainModel.Commons.UpdateArticle;
    using Shared.Common.DomainServices.Commons.UpdateArticle;
    using Shared.Common.DomainServices.Interfaces.Database;
    using Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule;

    /// <summary>Controller for starting the REPAIR configuration process in line module converter.</summary>
    public class RepairLineModuleConfigController : IRepairLineModuleConfigController
    {
        private readonly IConfigInputFromController _inputFromController;

        /// <summary>Gets or sets a value indicating whether to use successor product information.</summary>
        public bool UseSuccessorProductInfo { get; set; }

        /// <summary>Gets the DB adapter for system constraint.</summary>
        public IDBAdapterForSysConstr DbAdapterForSysConstr { get; }

        /// <summary>Gets the factory for new update converter article controllers.</summary>
        public INewUpdateConverterArticleControllerFactory NewUpdateConverterArticleControllerFactory { get; }

        /// <summary>Gets the line module instance.</summary>
        public ILineModule LineModule { get; }

        /// <summary>Initializes a new instance of the <see cref="RepairLineModuleConfigController"/> class.</summary>
        /// <param name="dbAdapterForSysConstr">System constraint DB adapter.</param>
        /// <param name="newUpdateConverterArticleControllerFactory">New update converter article controller factory.</param>
        /// <param name="lineModule">Line module instance.</param>
        /// <param name="inputFromController">Configuration input from controller.</param>
        public RepairLineModuleConfigController(
            IDBAdapterForSysConstr dbAdapterForSysConstr,
            INewUpdateConverterArticleControllerFactory newUpdateConverterArticleControllerFactory,
            ILineModule lineModule,
            IConfigInputFromController inputFromController)
        {
            DbAdapterForSysConstr = dbAdapterForSysConstr;
            NewUpdateConverterArticleControllerFactory = newUpdateConverterArticleControllerFactory;
            LineModule = lineModule;
            _inputFromController = inputFromController;

        }

        /// <summary>Creates an update article controller.</summary>
        /// <returns>The update article controller.</returns>
        public Desktop.Common.UI.Backend.Controller.UpdateArticles.INewUpdateArticleController CreateUpdateArticleController()
        {
            // Order numbers may be null; then no successor lookup is made and the plain factory
            // overload is used further down.
            var orderNumbers = LineModule.GetOrderNumbersForConfiguration();
            // The successor lookup runs even when UseSuccessorProductInfo is false, so the
            // database adapter is queried on every call while order numbers exist.
            var successorProductInfo = orderNumbers != null
                ? this.DbAdapterForSysConstr.GetSuccessorProduct(orderNumbers.PrimaryOrderNumber, string.Empty)
                : null;

            // All three conditions must hold for the successor path; if any one fails, the article
            // controller is built from the line module's own order numbers.
            if (UseSuccessorProductInfo && successorProductInfo != null && orderNumbers != null)
            {
                // The successor order number fills both the first and the third argument, while
                // the secondary order numbers are carried over unchanged from the current
                // configuration.
                var orderNumberWithSuccessor = new OrderNumbers(
                    successorProductInfo.SuccessorOrderNumber,
                    orderNumbers.SecondaryOrderNumbers,
                    successorProductInfo.SuccessorOrderNumber);

                // This overload receives explicit order numbers, so the update starts from the
                // successor article instead of the one currently configured.
                return this.NewUpdateConverterArticleControllerFactory.CreateForLineModule(
                    LineModule,
                    this._inputFromController,
                    orderNumberWithSuccessor);
            }

            return NewUpdateConverterArticleControllerFactory.CreateForLineModule(LineModule, this._inputFromController);
        }

        /// <summary>Sets updated articles with the new article numbers.</summary>
        /// <param name="updatedArticles">Updated device articles.</param>
        public void SetUpdatedArticles(IReadOnlyList<UpdatedDeviceArticles> updatedArticles)
        {
            // With no line module these setters do nothing and raise no error, so callers get no
            // signal that the update was dropped.
            LineModule?.SetUpdatedArticles(updatedArticles);
        }

        /// <summary>Sets the updated number of parallel connections and the updated articles in the case where the number of parallel connections changes without an article configuration update.</summary>
        /// <param name="updatedArticles">Updated device articles.</param>
        /// <param name="numberOfParallelConnections">The new number of parallel connections.</param>
        public void SetUpdatedArticlesOnParallelChange(IReadOnlyList<UpdatedDeviceArticles> updatedArticles, int numberOfParallelConnections)
        {
            this.LineModule?.SetNumberOfParallelConnectionsWithUpdateArticles(updatedArticles, numberOfParallelConnections);
        }

        /// <summary>Sets the updated number of parallel connections and the updated articles in the case where the number of parallel connections changes without an article configuration update.</summary>
        /// <param name="graph">The graph needed for setting the number of parallel connections within the transaction.</param>
        /// <param name="updatedArticles">Updated device articles.</param>
        /// <param name="numberOfParallelConnections">The new number of parallel connections.</param>
        public void SetUpdatedArticlesOnParallelChangeInTransaction(IGraph graph, IReadOnlyList<UpdatedDeviceArticles> updatedArticles, int numberOfParallelConnections)
        {
            // The graph is passed through so that the parallel-connection change runs inside the
            // caller's transaction rather than on its own.
            this.LineModule?.UpdateNumberOfParallelConnectionsInTransaction(graph, updatedArticles, numberOfParallelConnections);
        }
    }
}
