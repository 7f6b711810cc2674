/*
 * Updates a batch of articles one by one and gathers the updated articles and all reported errors
 * into one result. Progress rises in equal integer steps per article and ends at 100. The service
 * base runs this at low priority with a request table limit of 5.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Shared.Common.DomainModel.Commons.UpdateArticle;

namespace Shared.Common.ApplicationServices.General.SS_UpdateArticles
{
    public class SS_UpdateArticles : ServiceBase<UpdateArticlesInput, UpdateArticlesResult>, ISS_UpdateArticles
    {
        private const int MaxRequestTableSize = 5;

        #region Constructors

        public SS_UpdateArticles(IServiceInfrastructure serviceInfrastructure)
            : base(serviceInfrastructure, TaskPriority.Low, MaxRequestTableSize)
        {
        }

        #endregion Constructors



        #region IServiceBase implementation

        protected override UpdateArticlesResult JobFunction(UpdateArticlesInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
        {
            List<UpdatedDeviceArticles> outputList = new();
            List<string> errorList = new();

            // Integer division gives the step: 3 articles give 33, so progress goes 0, 33, 66, 99
            // and then 100. An empty list uses a divisor of 1 to avoid dividing by zero.
            var step = 100 / (input.ListOfArticles.Count == 0 ? 1 : input.ListOfArticles.Count);
            var counter = 0;
            progress?.Report(counter, cancelToken);
            foreach (var article in input.ListOfArticles)
            {
                // Articles without a config input are skipped but still advance progress by one
                // step.
                if (article.ConfigInput is not null)
                {
                    var (updatedArticle, errors) = article.UpdateArticle(cancelToken);
                    outputList.Add(updatedArticle);
                    errorList.AddRange(errors);
                }
                counter += step;
                progress?.Report(counter, cancelToken);
            }

            progress?.Report(100, cancelToken);
            // Null updated articles are dropped here, while errors are kept in the order they were
            // reported.
            return new UpdateArticlesResult { UpdatedArticles = outputList.Where(x => x != null).ToList(), Errors = errorList };
        }

        #endregion
    }
}
