/*
 * Creates an axis inside a selected group from the catalog and then opens the portfolio selection
 * for it. Graphic, GetText and GetDescription look up the globalization service through Resolver,
 * so Resolver must be set before any of them is used. OnSelected also needs TSTServices.
 * OnSelected runs a SizerCommand whose callback builds a persistence, naming and object-manager
 * stack around the command's graph and creates the axis through an AxisGroupFactory. The new group
 * is handed out through a captured local, so navigation happens after Execute returns and only
 * when an axis was created.
 */
using System.Globalization;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.Infrastructure.Statistics;
using Desktop.Common.PlugIn.Types;
using Cyravex.Plugin;
using Shared.Axis.Infrastructure.Axis.Factories;
using Shared.Axis.Infrastructure.Axis.ObjectManager;
using Shared.Axis.Infrastructure.Axis.Persistence;
using Shared.Axis.Infrastructure.Interfaces.Axis.Persistence;
using Shared.Axis.Infrastructure.Interfaces.Axis.ObjectManager;
using Shared.Axis.Infrastructure.Interfaces.Axis.Factories;
using ISizerNameService = Shared.Common.Infrastructure.Commons.ISizerNameService;
using Shared.Axis.Infrastructure.Interfaces.Navigators;
using Shared.Axis.Infrastructure.Interfaces.Portfolio.Persistence;
using Shared.Axis.Infrastructure.Interfaces.Portfolio;
using Shared.Axis.Infrastructure.Persistence;
using Shared.Axis.Infrastructure.Portfolio.Persistence;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using Shared.Common.Infrastructure.Commons.ObjectManager;
using Shared.Common.Infrastructure.Commons.Persistence;
using Shared.Common.Infrastructure.Commons.ProjectNavigation;
using Shared.Common.Infrastructure.Globalization;
using Shared.Common.PlugIn.Accessors;
using Shared.Common.PlugIn.Accessors.Abstractions;
using Shared.Common.PlugIn.ObjectManager;
using Shared.Common.PlugIn.Persistence;
using Shared.Common.PlugIn.TSTServices;
using Shared.Common.PlugIn.SizerVersionControl;
using Shared.Common.UI.Resources;
using Shared.MultiAxis.Infrastructure.Interfaces.Persistence;
using Shared.MultiAxis.Infrastructure.Persistence;
using Shared.Common.Infrastructure.Commons.SizerVersionHelper;

namespace Desktop.Axis.PlugIn.Types.AxisGroup
{
    /// <summary>
    /// Represents an entry for an Axis Group
    /// </summary>
    public class AxisCatalogEntry : PluginCatalogEntry
    {
        /// <summary>
        /// Supplies the NavigationService that OnSelected uses once an axis exists.
        /// </summary>
        private readonly AxisGroupType _axisGroupType;
        /// <summary>
        /// Supplies the portfolio-selection target for that navigation.
        /// </summary>
        private readonly ISizerModuleResolver _sizerModuleResolver;

        /// <summary>
        /// Constructor
        /// </summary>
        public AxisCatalogEntry(AxisGroupType groupType, ISizerModuleResolver sizerModuleNameResolver) : base(CatalogEntry.DriveDimensioning, 0)
        {
            _axisGroupType = groupType;
            _sizerModuleResolver = sizerModuleNameResolver;
        }

        /// <inheritdoc />
        public override object Graphic
        {
            get
            {
                // The service is resolved again on every read, not cached, so replacing Resolver
                // takes effect on the next call.
                return Resolver.Resolve<ISizerDesktopGlobalization>().GetTranslatedPicture("ID_AxisCatalogueEntry");
            }
        }

        /// <inheritdoc />
        public override object Thumbnail
        {
            get
            {
                // No thumbnail picture is offered for this entry.
                return null;
            }
        }

        /// <summary>
        /// Interface to resolve almost all necessary backend dependencies.
        /// </summary>
        public IInstanceProvider Resolver
        {
            get;
            set;
        }
        
        /// <summary>
        /// Wraps various TST services.
        /// </summary>
        public IBackendServiceContainer TSTServices
        {
            get;
            set;
        }

        /// <inheritdoc />
        public override string GetText(CultureInfo culture)
        {
            // The culture argument is not used; the text comes from the resolved globalization
            // service.
            return Resolver.Resolve<ISizerDesktopGlobalization>().GetTranslatedText("ID_CatalogEntryText", true);
        }

        /// <inheritdoc />
        public override string GetDescription(CultureInfo culture)
        {
            // As in GetText, the culture argument is not used.
            return Resolver.Resolve<ISizerDesktopGlobalization>().GetTranslatedText("ID_CatalogEntryDescription", true);
        }

        /// <inheritdoc />
        public override void OnSelected(IReadOnlyGroup group)
        {
            // Stays null if the group has no writer or the factory returns no axis; the null then
            // suppresses navigation below.
            IExtensibleGroup axisGroup = null;
            new SizerCommand("ID_CreateAxis", graph =>
            {
                // Gets a writable view of the selected group from the command's graph; without one
                // the callback ends before anything is built or created.
                IGroup writer = (IGroup)graph.GetWriter(group);
                if (writer == null)
                    return;

                // The graph and property accessors are bound to the graph this callback receives,
                // and every object built below goes through them.
                IGraphAccessor graphAccessor = new GraphAccessor();
                graphAccessor.Set(graph);
                IPropertyPersistence propertyPersistence = new TstPropertyPersistence(graph);
                IPersistenceAccessor persistenceAccessor = new PersistenceAccessor();
                persistenceAccessor.Set(propertyPersistence);
                // The name service combines the TST name service with the graph accessor, so
                // TSTServices must be set before OnSelected runs.
                ISizerNameService sizerNameService = new TstSizerNameService(TSTServices.NameService, graphAccessor);
                IPortfolioPersistence portfolioPersistence = new PortfolioPersistence(persistenceAccessor);
                IAxisPersistence axisPersistence = new AxisPersistence(persistenceAccessor);
                // Version information read from this graph is passed to the default property
                // setter together with the axis and portfolio persistence.
                IWriteVersionInfo versionInfo = TstVersionInfoProvider.GetWriteVersionInfo(graph);
                var axisDefaultPropertySetter = new AxisDefaultPropertySetter(axisPersistence, portfolioPersistence, versionInfo);
                var axisPortfolioFinder = new PortfolioDefaults.AxisPortfolioFinder(TSTServices);
                IReadOnlyAxisObjectManager readOnlyAxisObjectManager = new ReadOnlyAxisObjectManager(new ReadOnlyObjectManager(graph));
                IReadOnlyMultiAxisPersistence multiAxisPersistence = new ReadOnlyMultiAxisPersistence(propertyPersistence);
                IAxisGroupFactory axisFactory = new AxisGroupFactory(new SizerObjectManager(graphAccessor), axisDefaultPropertySetter,
                    readOnlyAxisObjectManager, axisPortfolioFinder, multiAxisPersistence, sizerNameService);
                // The factory receives a SizerGroup built from the writer's Id, not the writer
                // itself.
                SizerGroup selectedGroup = new SizerGroup(writer.Id);
                SizerAxis sizerAxis = axisFactory.CreateAxisInGroup(selectedGroup, UITexts.ID_Axis, false);
                // A null axis ends the callback here, so no statistic is recorded and axisGroup
                // stays null.
                if (sizerAxis == null)
                    return;

                // Looks up the extensible group for the new axis while the graph is still
                // available and keeps it for navigation after Execute.
                axisGroup = graph.GetExtensibleGroup(sizerAxis.ObjectId);

                // Only successful creations reach this line, so the statistic counts created axes.
                Resolver.Resolve<IStatisticService>().Record(StatisticEventId.AxisCreatesViaTstCatalog);
            }).Execute();

            // Runs outside the command, after Execute has returned.
            if (axisGroup != null)
                _axisGroupType.NavigationService.Navigate(axisGroup, _sizerModuleResolver.ResolvePortfolioSelection());
        }
    }
}
