/*
 * Rescales every article quantity in each of a device's containers when the number of motors
 * changes, taking the quantity of the device's first single article as the current motor count. It
 * returns false and changes nothing when the device is null or the count is unchanged, and true
 * after all containers are rewritten.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.PlugIn.Types;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.Motor.PlugIn.Types
{
    public static class MotorInGroupDriveArticleUpdater
    {
        public static bool UpdateArticleQuantities(IDevice device, int numberOfMotors)
        {
            if (device is null)
            {
                return false;
            }

            var currentNumberOfMotors = device.RestoreArticles().FirstOrDefault(x => x.Type == ArticleType.SingleArticle).Quantity;
            if (currentNumberOfMotors == numberOfMotors)
            {
                return false;
            }

            foreach (var container in device.GetContainers())
            {
                var articles = device.RestoreArticles(container.ContainerType);
                List<ArticleWithQuantity> updatedArticles = new();
                foreach (var articleWithQuantity in articles)
                {
                    // The division happens before the multiplication: quantity 6 with 3 current
                    // and 5 new motors gives 6 / 3 * 5 = 10, while quantity 4 gives 4 / 3 = 1,
                    // times 5 = 5.
                    int quantity = articleWithQuantity.Quantity / currentNumberOfMotors * numberOfMotors;
                    updatedArticles.Add(new ArticleWithQuantity(articleWithQuantity.OrderNumber, articleWithQuantity.Type, quantity, articleWithQuantity.ManufacturerName));
                }

                // Deleting and then storing replaces the container's article list with the
                // rescaled one.
                ArticleSerializationHelper.DeleteArticles(container);
                ArticleSerializationHelper.StoreArticlesInArticleContainer(container, updatedArticles);
            }

            return true;
        }
    }
}
