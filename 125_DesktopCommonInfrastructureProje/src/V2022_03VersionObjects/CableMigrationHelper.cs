/*
 * Converts every "CableSolution" container in an axis into a power, signal or brake connection
 * container, chosen from the first article's order number. MigrateCableSolutions snapshots the old
 * containers, then MigrateSingleCableSolution classifies each one with the Is* predicates and
 * calls the matching Migrate*Connection method. Each of those creates the new container on the
 * same axis and then copies the length and article through the shared MigrateBasicLength and
 * MigrateArticle helpers. The old containers are removed in one call only after all replacements
 * exist.
 */
using Cyravex.Plugin;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Shared.Common.Infrastructure.Commons.NumericValue;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.Common.Infrastructure.ProjectMigration.V2022_03VersionObjects
{
    public class CableMigrationHelper
    {
        /// <summary>
        /// The axis that is read for old containers and written with the new ones; every migration
        /// step creates into and removes from this same group.
        /// </summary>
        private readonly IExtensibleGroup _axis;

        public CableMigrationHelper(IExtensibleGroup axis)
        {
            _axis = axis;
        }

        /// <summary>
        /// Finds all cable solutions in the axis and replaces them with power connection / signal connection.
        /// </summary>
        public void MigrateCableSolutions()
        {
            // ToList fixes the set of old containers before any new container is added to the
            // axis.
            var oldContainers = _axis.GetContainers()
                .Where(x => x.ContainerType == "CableSolution")
                .ToList();

            var oldContainerReferences = new List<IReadOnlyArticleContainer>(oldContainers.Count);

            foreach (var oldContainer in oldContainers)
            {
                MigrateSingleCableSolution(oldContainer);
                oldContainerReferences.Add(oldContainer);
            }

            // Every collected container is removed, including those skipped for having no article
            // or an unrecognized order number, so those are dropped without a replacement.
            _axis.Remove(oldContainerReferences.ToArray());
        }

        private void MigrateSingleCableSolution(IArticleContainer oldContainer)
        {
            // Only the first article decides the cable kind; any further articles are ignored.
            var mainArticle = oldContainer.GetArticles().FirstOrDefault();
            if (mainArticle == null) //Cable solution must have an order no.
            {
                return;
            }

            // For example, an Mlfb of "6FX3002-2..." becomes "6FX30022...", which then matches the
            // encoder prefix.
            var cableOrderNo = mainArticle.Mlfb.Replace("-", ""); //The "-" in the front and back part would make the cable connections not be identified

            if (string.IsNullOrEmpty(cableOrderNo))
            {
                return; //Cable solution does not have an article
            }

            // The first matching predicate wins, and a number that matches none creates no new
            // container.
            if (IsPowerConnection(cableOrderNo))
            {
                MigratePowerConnection(oldContainer);
            }
            else if (IsEncoderConnection(cableOrderNo))
            {
                MigrateEncoderConnection(oldContainer);
            }
            else if (IsBrakeConnection(cableOrderNo))
            {
                MigrateBrakeConnection(oldContainer);
            }
        }

        private static bool IsPowerConnection(string cableOrderNo)
        {
            if (cableOrderNo.StartsWith("HTG:"))
            {
                return true; //Hanning power cable
            }
            if (cableOrderNo.StartsWith("ZKT:"))
            {
                return true;//Zealcion power cable
            }
            if (cableOrderNo.StartsWith("6FX30025C"))
            {
                return true;//PN power cable
            }

            // The pattern must match the whole dash-free number. For example, "6FX80028AB1.0"
            // matches, while "6FX80026AB" fails on the "26" group. Any character other than a word
            // character, '.' or '?' after the prefix also makes it fail.
            var isDqCable = new Regex(@"^6FX(5|8)00(25|28|81)[\w\.\?]*$"); //PL power cable

            if (isDqCable.IsMatch(cableOrderNo))
            {
                return true;
            }

            return false;
        }

        private static bool IsEncoderConnection(string cableOrderNo)
        {
            return cableOrderNo.StartsWith("6FX30022");
        }

        private static bool IsBrakeConnection(string cableOrderNo)
        {
            // This prefix differs from the power prefix "6FX30025C" only in its ninth character,
            // so the two checks never overlap.
            return cableOrderNo.StartsWith("6FX30025B");
        }
        private void MigratePowerConnection(IArticleContainer oldContainer)
        {
            var newContainer = _axis.CreateContainer("PowerConnection");

            // Default value was not serialized in old version.
            newContainer.StoreBool("CustomCable", false);
            // If no "AmbTemp" value was stored, 40 is written.
            newContainer.StoreInt("PowerCableAmbientTemperature", oldContainer.RestoreInt("AmbTemp") ?? 40);

            MigrateBasicLength(oldContainer, newContainer);
            MigrateArticle(oldContainer, newContainer);
        }

        private void MigrateEncoderConnection(IArticleContainer oldContainer)
        {
            var newContainer = _axis.CreateContainer("SignalConnection");

            newContainer.StoreBool("UseCustomSignalCable", false);
            // Every migrated encoder cable gets the same fixed encoder type and connector type,
            // whatever the old container held.
            newContainer.StoreEnum<SignalConnectionEncoderType>("SignalConnection", SignalConnectionEncoderType.MotorEncoder);
            newContainer.StoreEnum<SignalConnectionType>("SignalConnectionType", SignalConnectionType.SIG_INT_SUBD);

            MigrateBasicLength(oldContainer, newContainer);
            MigrateArticle(oldContainer, newContainer);
        }

        private void MigrateBrakeConnection(IArticleContainer oldContainer)
        {
            var newContainer = _axis.CreateContainer("BrakeConnection");

            MigrateBasicLength(oldContainer, newContainer);
            MigrateArticle(oldContainer, newContainer);
        }

        private static void MigrateBasicLength(IReadOnlyPropertyContainer oldContainer, IPropertyContainer newContainer)
        {
            var length = oldContainer.RestoreSZDouble("Length");
            // A missing "Length" becomes 5 in the basic cable length.
            newContainer.StoreNumericInputValue("BasicCableLength", new NumericInputValue(length ?? new SZDouble(5), UnitGroupId.Length, 1, 999));
        }

        private static void MigrateArticle(IArticleContainer oldContainer, IArticleContainer newContainer)
        {
            // Along the migration path the caller has already rejected containers without an
            // article, so this early return is not reached from there.
            var mainArticle = oldContainer.GetArticles().FirstOrDefault();
            if (mainArticle == null) //Cable solution must have an order no.
            {
                return;
            }

            // The new article keeps the original Mlfb, dashes included; only the classification
            // used the dash-free form.
            var article = newContainer.CreateArticle(mainArticle.Mlfb);

            article.StoreEnum<ArticleAtConnectionType>("ArticleAtConnectionType", ArticleAtConnectionType.BasicCable);

            // Unlike the basic length, a missing length falls back to the SZDouble default here,
            // not 5, and a missing "Trailable" becomes false.
            article.StoreSZDouble("CableLength", oldContainer.RestoreSZDouble("Length") ?? default);            
            article.StoreBool("IsTrailable", oldContainer.RestoreBool("Trailable") ?? default);
            article.StoreString("CableDescription", oldContainer.GetName());
        }
    }
}
