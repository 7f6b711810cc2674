/*
 * Reads and writes motor settings (rated speeds, cooling methods, linear-motor cooling, precision
 * cooler, traversing distance, secondary section) and migrates a motor, geared motor or
 * adapter-geared motor to new base-type and article strings. Getters read straight from the
 * read-only persistence objects for SizerMotor. Setters compare against the current value first
 * and return early when nothing changed; otherwise they wrap every write in a named SizerCommand
 * whose callback gets a graph and builds a persistence object over TstPropertyPersistence for it.
 * Migration runs as a chain: public methods open the command, the InTransaction variants do the
 * writes, and the adapter variant calls the geared one, which calls the plain motor one.
 */
using Compare = Siemens.Sizer.Significance.Compare;
using Desktop.Common.Infrastructure.Commons;
using Cyravex.Plugin;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.Infrastructure.Commons.Persistence;
using Shared.Common.Infrastructure.PropertyNames;
using Shared.Common.PlugIn;
using Shared.Common.PlugIn.Persistence;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Persistence;
using Shared.Motor.Infrastructure.Interfaces.Persistence.DataModels;
using Shared.Motor.Infrastructure.Interfaces.Persistence.LinearMotor;
using Shared.Motor.Infrastructure.Persistence;
using Shared.Motor.Infrastructure.Persistence.LinearMotor;
using Siemens.Sizer.Significance;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Desktop.Motor.PlugIn.Types
{
    public partial class Motor : IMotor, IExpanderStateStoreDevice
    {
        /// <summary>
        /// An empty or null list removes the stored rated speeds rather than storing an empty list.
        /// </summary>
        public void SetRatedSpeeds(IReadOnlyList<RatedSpeed> ratedSpeeds)
        {
            if (GetRatedSpeeds().SequenceEqualSafe(ratedSpeeds)) return;

            // The lambda is not run here; the writes inside it happen only when Execute is called
            // below.
            var command = new SizerCommand("ID_Command_ChangedRatedSpeeds", graphAccessor =>
            {
                var motorPersistence = new MotorPersistence(new TstPropertyPersistence(graphAccessor));
                if (ratedSpeeds != null && ratedSpeeds.Any())
                {
                    // Each domain value is mapped one by one with
                    // MotorEnumPersistenceMapper.ToPersisted before the whole list is written for
                    // SizerMotor.
                    motorPersistence.SetRatedSpeeds(SizerMotor, ratedSpeeds.Select(x => MotorEnumPersistenceMapper.ToPersisted(x)).ToList());
                }
                else
                {
                    motorPersistence.DeleteRatedSpeeds(SizerMotor);
                }
            });
            command.Execute();
        }

        public void SetCoolingMethods(IReadOnlyList<CoolingMethod> coolingMethods)
        {
            // The unchanged check runs outside the command, so an identical list opens no command
            // at all.
            if (GetCoolingMethods().SequenceEqualSafe(coolingMethods))
            {
                return;
            }

            var command = new SizerCommand("ID_Command_ChangedCoolingMethods", graphAccessor => SetCoolingMethods_InTransaction(graphAccessor, coolingMethods));
            command.Execute();
        }

        private void SetCoolingMethods_InTransaction(IGraph graph, IReadOnlyList<CoolingMethod> coolingMethods)
        {
            // The comparison is repeated inside the transaction. A null argument skips this early
            // return and falls through to the delete branch below.
            if (coolingMethods != null && coolingMethods.SequenceEqualSafe(GetCoolingMethods()))
            {
                return;
            }

            // The graph is checked only after the equality test, so a null graph with an unchanged
            // non-null list returns without an error.
            Precondition.IsNotNull(graph, nameof(graph));
            IPropertyPersistence propertyPersistenceTransaction = new TstPropertyPersistence(graph);

            MotorPersistence motorPersistence = new(propertyPersistenceTransaction);
            if (coolingMethods != null && coolingMethods.Any())
            {
                motorPersistence.SetCoolingMethods(SizerMotor, coolingMethods.Select(x => MotorEnumPersistenceMapper.ToPersisted(x)).ToList());
            }
            else
            {
                motorPersistence.DeleteCoolingMethods(SizerMotor);
            }

        }

        /// <summary>
        /// Both getters read outside any command and return whatever is currently persisted for
        /// SizerMotor.
        /// </summary>
        public SZDouble? GetInertiaRatioLimit()
        {
            return ReadOnlyMotorPersistence.GetInertiaRatioLimit(SizerMotor);
        }

        public SZDouble GetAssumedMotorCableLength()
        {
            return ReadOnlyMotorPersistence.GetAssumedMotorCableLength(SizerMotor);
        }

        /// <summary>
        /// There is no unchanged check, so every call opens a command, even when the list is null
        /// or empty and the callback then writes nothing.
        /// </summary>
        public void SetUpdatedArticles(IReadOnlyList<UpdatedDeviceArticles> updatedArticles)
        {
            var command = new SizerCommand("Sizer_ID_Command_RepairConfiguration", graphAccessor =>
            {
                if (updatedArticles?.Any() == true)
                {
                    // Only the first entry whose DeviceId equals this motor's Id is used. When
                    // none matches, null is passed on.
                    var motorArticles = updatedArticles.FirstOrDefault(x => x.DeviceId == this.Id);

                    SetUpdatedArticlesInTransaction(motorArticles, graphAccessor);
                }
            });
            command.Execute();
        }

        public void SetMigratedMotorProduct(string migratedFullBaseType, string migratedFullArticle)
        {
            // An empty base type or article ends the call before any command is created.
            if (string.IsNullOrEmpty(migratedFullBaseType) || string.IsNullOrEmpty(migratedFullArticle))
            {
                return;
            }

            var command = new SizerCommand("Sizer_ID_MigrateMotorProduct", graphAccessor =>
            {
                graphAccessor.GetWriter(this.ReadOnlyMotor);
                // The same base-type string is passed as both the full base type and the data-id
                // base type.
                SetMigratedMotorProductInTransaction(graphAccessor, migratedFullBaseType, migratedFullBaseType, migratedFullArticle);
            });
            command.Execute();
        }

        /// <summary>
        /// Must run inside an open command, because every write goes through the given graph. The
        /// public wrappers supply that graph.
        /// </summary>
        public void SetMigratedMotorProductInTransaction(IGraph graphAccessor, string migratedFullBaseType, string migratedDataIdBaseType, string migratedFullArticle)
        {
            ArgumentNullException.ThrowIfNull(graphAccessor);

            // The empty-string guard sits here as well, so callers that reach this method directly
            // also skip the writes on empty input.
            if (string.IsNullOrEmpty(migratedFullBaseType) || string.IsNullOrEmpty(migratedFullArticle))
            {
                return;
            }

            var motorPersistence = new MotorPersistence(new TstPropertyPersistence(graphAccessor));

            var orderNumberOperations = new OrderNumberOperations(migratedFullBaseType);
            var orderNumberOperationsDataId = new OrderNumberOperations(migratedDataIdBaseType);
            // The migrated article list is built first, from the current containers of
            // ReadOnlyMotor, and only then do the writes below start.
            var migratedMotorArticles = MigrateMotorArticles(migratedFullArticle).ToList();

            // The full base type supplies the order number with its short options. The data-id
            // base type supplies the short options alone and the raw order number.
            motorPersistence.SetSelectedBaseTypeOrderNumber(SizerMotor, orderNumberOperations.GetOrderNumberWithShortOptionsAsString());
            motorPersistence.SetBaseTypeShortOptions(SizerMotor, orderNumberOperationsDataId.GetShortOptionsAsString());
            motorPersistence.SetSelectedBaseTypeOrderNumberRaw(SizerMotor, orderNumberOperationsDataId.GetOrderNumber());
            // The device name becomes the migrated article string run through
            // ArticleWithQuantity.AddHyphens.
            this.SetDeviceNameInTransaction(graphAccessor, ArticleWithQuantity.AddHyphens(migratedFullArticle));
            // When the motor container is missing or has no Motor article, the list is empty and
            // it is still passed on under the "Motor" container name.
            UpdateArticlesInTransaction("Motor", migratedMotorArticles, graphAccessor);
        }

        /// <summary>
        /// Adds only a null check on the graph and then delegates, so geared and plain motors
        /// migrate the same way.
        /// </summary>
        public void SetMigratedGearedMotorProductInTransaction(IGraph graphAccessor, string migratedFullBaseType, string migratedDataIdBaseType, string migratedFullArticle)
        {
            ArgumentNullException.ThrowIfNull(graphAccessor);

            SetMigratedMotorProductInTransaction(graphAccessor, migratedFullBaseType, migratedDataIdBaseType, migratedFullArticle);
        }

        /// <summary>
        /// First migrates the motor part, then the gearbox container, and last updates the
        /// drive-train networks from the writable motor's state.
        /// </summary>
        public void SetMigratedAdapterGearedMotorProductInTransaction(IDevice writableMotor, IGraph graphAccessor, string migratedFullBaseType, string migratedDataIdBaseType, string migratedFullArticleMotor, string migratedFullArticleGearbox)
        {
            ArgumentNullException.ThrowIfNull(writableMotor);

            SetMigratedGearedMotorProductInTransaction(graphAccessor, migratedFullBaseType, migratedDataIdBaseType, migratedFullArticleMotor);

            // The gearbox articles are written only when migration produced any. A missing
            // "AdapterGearbox" container leaves the gearbox untouched.
            var migratedGearboxArticles = MigrateGearboxArticles(migratedFullArticleGearbox).ToList();
            if (migratedGearboxArticles.Any())
            {
                UpdateArticlesInTransaction("AdapterGearbox", migratedGearboxArticles, graphAccessor);
            }

            var configured = writableMotor.IsDriveTrainConfigured();
            var atexLabel = writableMotor.GetAtexLabelFromConfiguration();
            // First throws if the motor container holds no Motor-type article, so the drive-train
            // update needs that article to exist.
            var counter = this.GetArticlesFromMotorContainer().First(x => x.Type == ArticleType.Motor).Quantity;
            // Whether the drive train is configured, the ATEX label and the motor quantity are
            // read just before this call and passed in together.
            graphAccessor.UpdateDriveTrainNetworks(writableMotor, configured, atexLabel, counter);
        }

        public void SetMigratedGearedMotorProduct(string migratedFullBaseType, string migratedDataIdBaseType, string migratedFullArticle)
        {
            // Same empty-input guard as the plain motor migration, applied before the command is
            // created.
            if (string.IsNullOrEmpty(migratedFullBaseType) || string.IsNullOrEmpty(migratedFullArticle))
            {
                return;
            }

            var command = new SizerCommand("Sizer_ID_MigrateMotorProduct", graphAccessor =>
            {
                SetMigratedGearedMotorProductInTransaction(graphAccessor, migratedFullBaseType, migratedDataIdBaseType, migratedFullArticle);
            });
            command.Execute();
        }

        /// <summary>
        /// This wrapper has no empty-string guard. If the base type is empty, the motor writes are
        /// skipped further down, but the gearbox migration and drive-train update still run. The
        /// one base type is passed as both the full and the data-id value.
        /// </summary>
        public void SetMigratedAdapterGearedMotorProduct(string migratedFullBaseType, string migratedFullArticleMotor, string migratedFullArticleGearbox)
        {
            var command = new SizerCommand("Sizer_ID_MigrateMotorProduct", graphAccessor =>
            {
                // The writer from GetWriter is the device that the adapter path passes on and uses
                // for the drive-train queries.
                var writableMotor = graphAccessor.GetWriter(this.ReadOnlyMotor);
                SetMigratedAdapterGearedMotorProductInTransaction(writableMotor, graphAccessor, migratedFullBaseType, migratedFullBaseType, migratedFullArticleMotor, migratedFullArticleGearbox);
            });
            command.Execute();
        }

        /// <summary>
        /// Picks the first container typed "Motor". A null result becomes an empty list in
        /// MigrateArticlesInContainer.
        /// </summary>
        private IEnumerable<ArticleWithQuantity> MigrateMotorArticles(string migratedFullArticle)
        {
            var motor = this.ReadOnlyMotor.GetContainers().FirstOrDefault(x => x.ContainerType == "Motor");

            return this.MigrateArticlesInContainer(motor, migratedFullArticle);
        }

        /// <summary>
        /// Same as the motor lookup, but for the container typed "AdapterGearbox".
        /// </summary>
        private IEnumerable<ArticleWithQuantity> MigrateGearboxArticles(string migratedFullArticle)
        {
            var gearbox = this.ReadOnlyMotor.GetContainers().FirstOrDefault(x => x.ContainerType == "AdapterGearbox");
            return this.MigrateArticlesInContainer(gearbox, migratedFullArticle);
        }

        /// <summary>
        /// Returns an empty list when the container is missing, the article string is empty or the
        /// container holds no Motor article; otherwise returns the container articles with the Motor
        /// article swapped for the migrated one, keeping its quantity and manufacturer.
        /// </summary>
        private IEnumerable<ArticleWithQuantity> MigrateArticlesInContainer(IReadOnlyArticleContainer container, string migratedFullArticle)
        {
            if (container == null)
            {
                return new List<ArticleWithQuantity>();
            }

            if (string.IsNullOrEmpty(migratedFullArticle))
            {
                return new List<ArticleWithQuantity>();
            }

            // The list is materialised so that the Motor article can be removed and its
            // replacement added in place.
            var motorArticlesWithQuantities = this.GetNonDqArticleWithQuantitiesFromContainer(container.ContainerType).ToList();

            // FirstOrDefault returns null when the container has no Motor-type article; there is
            // then nothing to migrate.
            var mainArticle = motorArticlesWithQuantities.FirstOrDefault(a => a.Type == ArticleType.Motor);
            if (mainArticle == null)
            {
                return new List<ArticleWithQuantity>();
            }

            // Only the article string changes. For example, a Motor article with quantity 2
            // becomes the migrated article with quantity 2, the same type and the same
            // manufacturer name.
            var migratedArticle = new ArticleWithQuantity(migratedFullArticle, mainArticle.Type, mainArticle.Quantity, mainArticle.ManufacturerName);

            // Removing and then adding moves the migrated article to the end: [Motor A x2, Part B
            // x1] becomes [Part B x1, migrated x2].
            motorArticlesWithQuantities.Remove(mainArticle);
            motorArticlesWithQuantities.Add(migratedArticle);

            return motorArticlesWithQuantities;
        }

        public CoolingMethodLinearMotor? GetCoolingMethodLinearMotor()
        {
            return ReadOnlyLinearMotorPersistence.GetCoolingMethod(SizerMotor).ToDomain();
        }

        public bool GetPrecisionCoolerNeeded()
        {
            return ReadOnlyLinearMotorPersistence.GetPrecisionCoolerNeeded(SizerMotor);
        }

        public SZDouble? GetMaxTraversingDistance()
        {
            return ReadOnlyLinearMotorPersistence.GetMaxTraversingDistance(SizerMotor);
        }

        public SecondarySectionConfiguration? GetSecondarySectionConfiguration()
        {
            return ReadOnlyLinearMotorPersistence.GetSecondarySectionConfiguration(SizerMotor).ToDomain();
        }

        public bool GetHeatSinkProfilesNeeded()
        {
            return ReadOnlyLinearMotorPersistence.GetHeatSinkProfilesNeeded(SizerMotor);
        }

        public SZDouble? GetAirGap()
        {
            // A null FeatureToggleState, or a toggle that is off, yields null even when an air gap
            // is stored.
            if (FeatureToggleState?.LinearMotorAirGap == true)
            {
                return ReadOnlyLinearMotorPersistence.GetAirGap(SizerMotor);
            }
            return null;
        }

        public void SetCoolingMethodLinearMotor(CoolingMethodLinearMotor coolingMethod, bool precisionCoolerNeeded, double airGap, IReadOnlyList<UpdatedDeviceArticles> updatedArticles)
        {
            // Only the cooling method is compared. A call that changes only the precision cooler
            // flag or the air gap, with the same cooling method, writes nothing.
            if (coolingMethod == GetCoolingMethodLinearMotor())
            {
                return;
            }

            var command = new SizerCommand("ID_Command_ChangedCoolingMethods", graphAccessor =>
            {
                var linearMotorPersistence = new LinearMotorPersistence(new TstPropertyPersistence(graphAccessor), FeatureToggleState);
                // The cooling method, precision cooler flag and air gap are written in one
                // persistence call, using the same FeatureToggleState as the getters.
                linearMotorPersistence.SetCoolingMethod(SizerMotor, coolingMethod.ToPersisted(), precisionCoolerNeeded, airGap);
                // Article updates happen in the same command as the property write, so both land
                // together. A null or empty list skips them.
                if (updatedArticles?.Any() == true)
                {
                    var motorArticles = updatedArticles.FirstOrDefault(x => x.DeviceId == this.Id);

                    SetUpdatedArticlesInTransaction(motorArticles, graphAccessor);
                }
            });
            command.Execute();
        }

        public void SetPrecisionCoolerNeeded(bool precisionCoolerNeeded, IReadOnlyList<UpdatedDeviceArticles> updatedArticles)
        {
            // A flag equal to the stored one returns without opening a command.
            if (GetPrecisionCoolerNeeded() == precisionCoolerNeeded)
            {
                return;
            }

            var command = new SizerCommand("ID_Command_ChangedPrecisionCoolerNeeded", graphAccessor =>
            {
                var linearMotorPersistence = new LinearMotorPersistence(new TstPropertyPersistence(graphAccessor), FeatureToggleState);
                linearMotorPersistence.SetPrecisionCoolerNeeded(SizerMotor, precisionCoolerNeeded);
                if (updatedArticles?.Any() == true)
                {
                    var motorArticles = updatedArticles.FirstOrDefault(x => x.DeviceId == this.Id);

                    SetUpdatedArticlesInTransaction(motorArticles, graphAccessor);
                }
            });
            command.Execute();
        }

        public void SetMaxTraversingDistance(SZDouble? maxTraversingDistance, IReadOnlyList<UpdatedDeviceArticles> updatedArticles)
        {
            // The stored and requested distances are compared with Compare.Double.IsEqual, and a
            // command is opened only when they differ.
            if(!Compare.Double.IsEqual(GetMaxTraversingDistance(), maxTraversingDistance))
            {
                var command = new SizerCommand("ID_Command_ChangedMaxTraversingDistance", graphAccessor =>
                {
                    var linearMotorPersistence = new LinearMotorPersistence(new TstPropertyPersistence(graphAccessor), FeatureToggleState);
                    // Updated articles are applied only when a distance is set. A null distance
                    // deletes the stored value and leaves the articles alone.
                    if (maxTraversingDistance != null)
                    {
                        linearMotorPersistence.SetMaxTraversingDistance(SizerMotor, maxTraversingDistance);
                        if (updatedArticles?.Any() == true)
                        {
                            var motorArticles = updatedArticles.FirstOrDefault(x => x.DeviceId == this.Id);

                            SetUpdatedArticlesInTransaction(motorArticles, graphAccessor);
                        }
                    }
                    else
                    {
                        linearMotorPersistence.DeleteMaxTraversingDistance(SizerMotor);
                    }
                });
                command.Execute();
            }
        }

        public void SetSecondarySectionConfiguration(SecondarySectionConfiguration secondarySectionConfiguration, IReadOnlyList<UpdatedDeviceArticles> updatedArticles)
        {
            // Compares the domain value read back from persistence. An equal configuration opens
            // no command.
            if (GetSecondarySectionConfiguration() == secondarySectionConfiguration)
            {
                return;
            }

            var command = new SizerCommand("ID_Command_ChangedSecondarySectionConfiguration", graphAccessor =>
            {
                var linearMotorPersistence = new LinearMotorPersistence(new TstPropertyPersistence(graphAccessor), FeatureToggleState);
                // The configuration is mapped with ToPersisted before it is stored. Article
                // updates then follow in the same command, as in the other linear-motor setters.
                linearMotorPersistence.SetSecondarySectionConfiguration(SizerMotor, secondarySectionConfiguration.ToPersisted());
                if (updatedArticles?.Any() == true)
                {
                    var motorArticles = updatedArticles.FirstOrDefault(x => x.DeviceId == this.Id);

                    SetUpdatedArticlesInTransaction(motorArticles, graphAccessor);
                }
            });
            command.Execute();
        }

    }
}
