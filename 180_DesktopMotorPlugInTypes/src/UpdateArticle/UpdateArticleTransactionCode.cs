/*
 * Writes updated article lists into a device's containers inside a graph transaction, keeping the
 * device name and drive train networks in step. It reads the current primary motor article and
 * scales each container's new articles by that article's quantity. Only containers whose non-DQ
 * articles need an update are rewritten. When the material container is rewritten, the device name
 * becomes the hyphenated motor order number. A drive train network update then runs once if any
 * container was rewritten.
 */
using Desktop.Common.PlugIn.Types;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Tools;
using Shared.Common.PlugIn.Article;
using Shared.Common.PlugIn.Persistence;
using Shared.Common.Infrastructure.Commons.Persistence;
using Shared.Motor.Infrastructure.Interfaces.Persistence;
using Shared.Motor.Infrastructure.Persistence;

namespace Desktop.Motor.PlugIn.Types.UpdateArticle;

/// <summary>
/// Updates articles in a transaction (test graph) with respect to a given <see cref="UpdatedDeviceArticles"/>.
/// </summary>
public class UpdateArticleTransactionCode : IUpdateArticleTransactionCode
{
    #region Public Members

    /// <inheritdoc />
    public void SetUpdatedArticlesInTransaction(UpdatedDeviceArticles updatedDeviceArticles, IReadOnlyDevice readOnlyMotor, IGraph graphAccessor)
    {
        Precondition.IsNotNull(updatedDeviceArticles, nameof(updatedDeviceArticles));
        Precondition.IsNotNull(readOnlyMotor, nameof(readOnlyMotor));
        Precondition.IsNotNull(graphAccessor, nameof(graphAccessor));

        // All writes go through this writer and through persistence built on the same graph, so
        // they land in the transaction that was passed in.
        var motor = graphAccessor.GetWriter(readOnlyMotor);

        var persistence = new MotorPersistence(new TstPropertyPersistence(graphAccessor));
        var sizerMotor = new SizerMotor(readOnlyMotor.Id);

        // Both values are read before any article is rewritten, so they describe the configuration
        // as it was. They are then handed to the network update at the end.
        var isDriveTrainConfigured = DriveTrainNetworkHelper.IsDriveTrainConfigured(readOnlyMotor, updatedDeviceArticles.ConfigurationConsequences);
        var atexLabelFromConfiguration = DriveTrainNetworkHelper.GetAtexLabelFromConfiguration(motor, updatedDeviceArticles.ConfigurationConsequences);
        var isDriveTrainNetworkUpdateNeeded = false;

        // The quantity of the current first Motor article scales every new article. For example,
        // with 2 motors and a new entry of quantity 3, the stored quantity is 6.
        var primaryArticle = readOnlyMotor.RestoreArticles().FirstOrDefault(x => x.Type == ArticleType.Motor);
        var articleCount = primaryArticle.Quantity;
        var primaryManufacturerName = primaryArticle.ManufacturerName;
        updatedDeviceArticles.MergedNewOrderNumbers.ForEach(article =>
                                                            {
                                                                // Motor-type articles take the manufacturer of the
                                                                // current primary article, while other articles keep
                                                                // their own. The Select is deferred, so the check
                                                                // and the store below each enumerate it afresh.
                                                                var articles = article.Value.Select(x => new ArticleWithQuantity(x.OrderNumber, x.Type,
                                                                                                                                  x.Quantity * articleCount,
                                                                                                                                  x.Type == ArticleType.Motor
                                                                                                                                      ? primaryManufacturerName
                                                                                                                                      : x.ManufacturerName));
                                                                // Containers that need no update are left untouched
                                                                // and do not trigger the network update.
                                                                if (readOnlyMotor.CheckIfUpdateNeeded4NonDqArticlesInContainer(article.Key.ContainerName(), articles))
                                                                {
                                                                    UpdateContainerArticlesInTransaction(motor, article.Key.ContainerName(), articles);
                                                                    if (article.Key == ArticleContainerType.MaterialContainer)
                                                                    {
                                                                        var orderNumber =
                                                                            ArticleWithQuantity.AddHyphens(article.Value.FirstOrDefault(x => x.Type == ArticleType.Motor).OrderNumber);
                                                                        // The name is cut to at most 95 characters. A
                                                                        // 120-character order number keeps its first 95
                                                                        // characters, and a shorter one stays whole.
                                                                        orderNumber = orderNumber.Substring(0, Math.Min(orderNumber.Length, 95));
                                                                        persistence.SetDeviceName(sizerMotor, orderNumber);
                                                                    }

                                                                    isDriveTrainNetworkUpdateNeeded = true;
                                                                }
                                                            });

        if (isDriveTrainNetworkUpdateNeeded)
        {
            // Runs at most once per call, after all containers are written, and uses the motor
            // count read before the loop.
            DriveTrainNetworkHelper.UpdateDriveTrainNetworks(graphAccessor, motor, isDriveTrainConfigured, atexLabelFromConfiguration, articleCount);
        }
    }

    #endregion

    #region Private Members

    /// <summary>
    /// Deletes the container's non-DQ articles before storing the new list, so the new articles
    /// replace them instead of being appended.
    /// </summary>
    private void UpdateContainerArticlesInTransaction(IDevice device, string containerName, IEnumerable<ArticleWithQuantity> articles)
    {
        ArticleSerializationHelper.DeleteNonDqArticlesInContainer(device, containerName);
        ArticleSerializationHelper.StoreArticlesInArticleContainer(device, containerName, articles);
    }

    #endregion
}
