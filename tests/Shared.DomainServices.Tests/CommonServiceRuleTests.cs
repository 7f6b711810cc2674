/*
 * Tests common service rules: whether the suitability filter keeps or drops a validation result
 * for the checked entries and the mode, which order number the start-configuration job gives the
 * configurator, how an article config turns an order-number change into a change set, and what the
 * load-cycle service reports. Every test shares one static infrastructure whose logger discards
 * all output. Small hand-written doubles either record what the code under test passes to them or
 * throw when a member the test does not expect is called.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.ConfigurationCommons.Enums;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.DomainServices.Commons;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Common.PlugIn.Article;
using Shared.Load.ApplicationServices.LoadCycle.SS_CalculateLoadCycle;
using Shared.Load.DomainModel.LoadCycle.DomainObjects;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.ConfigurationEngineInterface.Implementation;
using Siemens.Sizer.Logging.Interfaces;
using Xunit;

namespace Shared.DomainServices.Tests;

public class CommonServiceRuleTests
{
    /// <summary>
    /// Discards every message. GetLogger returns the same instance, so any logger the services ask
    /// for is silent too.
    /// </summary>
    private sealed class NoLogging : ISizerLogging, ISizerLogger
    {
        public ISizerLogger GetLogger(string contextName) => this;
        public void Trace(string message) { }
        public void Trace(Exception exception, string message) { }
        public void Debug(string message) { }
        public void Debug(Exception exception, string message) { }
        public void Info(string message) { }
        public void Info(Exception exception, string message) { }
        public void Warning(string message) { }
        public void Warning(Exception exception, string message) { }
        public void Error(string message) { }
        public void Error(Exception exception, string message) { }
        public void Fatal(string message) { }
        public void Fatal(Exception exception, string message) { }
    }

    /// <summary>
    /// Shared by all tests and built once. Its first argument is null, so only the silent logger is
    /// supplied.
    /// </summary>
    private static readonly IServiceInfrastructure Infrastructure = new ServiceInfrastructure(null, new NoLogging());

    [Fact]
    public void Suitability_filter_drops_results_by_the_checked_filters_and_mode()
    {
        // Builds a filter with a single suitability criterion whose checked entries are the given
        // values. Called with no values, it gives a suitability criterion with nothing checked.
        FilterApplicator4Find Filter(params string[] values) =>
            new(new ProductFilterSettings(new() { new SelectionFilterCriteria(FilterCriteria.FilterID_Suitability, new(values)) }, new(), new()));
        var suitablesOnly = Filter(FilterCriteria.FilterEntry_SuitablesOnly);
        var both = Filter(FilterCriteria.FilterEntry_SuitablesOnly, FilterCriteria.FilterEntry_NonSuitablesOnly);

        Assert.True(suitablesOnly.IsFilterFulfilled_Suitability(ValidationResult.Warning, SuitabilityFilterApplicationMode.Normal));
        Assert.False(suitablesOnly.IsFilterFulfilled_Suitability(ValidationResult.Error, SuitabilityFilterApplicationMode.Normal));
        Assert.True(both.IsFilterFulfilled_Suitability(ValidationResult.Error, SuitabilityFilterApplicationMode.Normal));
        // The mode changes the result for the same checked entries: with both entries checked,
        // Normal keeps an Error result, AlwaysDropNonSuitables drops it and
        // OnlyDropNonSuitablesIfNeeded keeps it.
        Assert.False(both.IsFilterFulfilled_Suitability(ValidationResult.Error, SuitabilityFilterApplicationMode.AlwaysDropNonSuitables));
        Assert.True(both.IsFilterFulfilled_Suitability(ValidationResult.Error, SuitabilityFilterApplicationMode.OnlyDropNonSuitablesIfNeeded));
        // With no entry checked, an Error result is expected to pass even in
        // AlwaysDropNonSuitables mode.
        Assert.True(Filter().IsFilterFulfilled_Suitability(ValidationResult.Error, SuitabilityFilterApplicationMode.AlwaysDropNonSuitables));
        // Casting 99 gives a mode that is not a defined member, and the method is expected to
        // reject it with ArgumentException.
        Assert.Throws<ArgumentException>(() => both.IsFilterFulfilled_Suitability(ValidationResult.Ok, (SuitabilityFilterApplicationMode)99));
    }

    /// <summary>
    /// Records the order numbers from the last StartConfiguration call in Started. Every other
    /// configuration method throws, so the test fails if the job calls one of them.
    /// </summary>
    private sealed class RecordingConfigurator : IConfigurator
    {
        public IOrderNumbers Started;
        public int CacheLimit { get; set; }
        public ISizerLogging Logger => null;
        public IDictionary<string, bool> FeatureToggles { get; } = new Dictionary<string, bool>();
        public IConfiguration StartConfiguration(IOrderNumbers orderNumbers, IConfigContext configContext, CultureInfo cultureInfo, CancellationToken cancellationToken)
        {
            Started = orderNumbers;
            // The job's result is not checked, so a null configuration is enough here.
            return null;
        }
        public IConfiguration GetConfiguration(IOrderNumbers o, IConfigContext c, CultureInfo ci, CancellationToken t) => throw new InvalidOperationException();
        public IConfiguration ChangeConfiguration(IOrderNumbers o, IConfigContext c, CultureInfo ci, IOption a, IOptionValue v, CancellationToken t) => throw new InvalidOperationException();
        public IConfigurationStatus GetStatus(IOrderNumbers o, IConfigContext c, CultureInfo ci, CancellationToken t = default) => throw new InvalidOperationException();
        public void Dispose() { }
    }

    private sealed class FixedInputBuilder(ConfigInput input) : IConfigInputBuilder
    {
        public ConfigInput CreateConfigInput() => input;
        public ConfigInput CreateConfigInputForProduct(IProductDataID productDataId) => input;
        public string GetPrimaryOrderNumber() => input.OrderNumbers.PrimaryOrderNumber;
        /// <summary>
        /// Returns the same instance rather than a copy, so any clone hands out the same fixed
        /// input.
        /// </summary>
        public IConfigInputBuilder Clone() => this;
    }

    [Fact]
    public void Start_configuration_on_reset_starts_from_the_base_type_order_number()
    {
        var configurator = new RecordingConfigurator();
        var job = new StartConfigurationServiceJob(Infrastructure, configurator);
        var builder = new FixedInputBuilder(new ConfigInput(new OrderNumbers("6SL3210-1PE21-8UL0", null, "6SL3210-1PE2"), null, CultureInfo.InvariantCulture));

        // Reset is expected to replace the primary order number with the base type, so both
        // numbers are equal afterwards: primary "6SL3210-1PE21-8UL0" with base "6SL3210-1PE2"
        // starts as "6SL3210-1PE2".
        job.Execute(new StartConfigurationInput(builder, ConfigurationUseCase.Reset), null, default);
        Assert.Equal(("6SL3210-1PE2", "6SL3210-1PE2"), (configurator.Started.PrimaryOrderNumber, configurator.Started.BaseTypeOrderNumber));

        // Without a use case, the full primary order number is passed through unchanged.
        job.Execute(new StartConfigurationInput(builder), null, default);
        Assert.Equal("6SL3210-1PE21-8UL0", configurator.Started.PrimaryOrderNumber);
        // A null input must throw ArgumentNullException before anything reaches the configurator.
        Assert.Throws<ArgumentNullException>(() => job.Execute(null, null, default));
    }

    /// <summary>
    /// Builds its stored configuration directly from the given list. The overrides that read from
    /// the plugin return null or do nothing, because CreateChanges is only compared against Config
    /// here.
    /// </summary>
    private sealed class TestArticleConfig : ArticleConfigBase
    {
        public TestArticleConfig(IList<ArticleStore> config) : base("Primary") { Config = config; }
        /// <summary>
        /// Makes the protected change set visible so the test can inspect it.
        /// </summary>
        public ArticleConfigChangeSet Changes => ChangeSet;
        protected override ArticleWithQuantity? ConstructOneArticle(Cyravex.Plugin.IReadOnlyArticle article) => null;
        protected override void RestoreArticleContainerProperties(Cyravex.Plugin.IReadOnlyArticleContainer container, ArticleStoreProperties store) { }
        protected override ArticleStore RestoreArticleStore(Cyravex.Plugin.IReadOnlyArticleContainer articleContainer) => null;
    }

    /// <summary>
    /// Builds one "Primary" store, "c1", holding a single primary-product article. The article id
    /// defaults to "a1", so two calls with different order numbers share an article id.
    /// </summary>
    private static ArticleStore Store(string orderNumber, string articleId = "a1") =>
        new("Primary", "c1") { Articles = { new ArticleWithProperties(orderNumber, ArticleType.PrimaryProduct, articleId) } };

    [Fact]
    public void A_changed_order_number_under_the_same_article_id_is_a_delete_plus_an_add()
    {
        var config = new TestArticleConfig(new List<ArticleStore> { Store("6SL3210-1PE21-8UL0") });

        // Same store and article id but a different order number. The expected result is the old
        // article deleted and the new one added, not an in-place update.
        config.CreateChanges(new List<ArticleStore> { Store("6SL3210-1PE22-7UL0") });

        var storeChanges = Assert.Single(config.Changes.UpdatedArticleStores);
        Assert.Equal("6SL3210-1PE21-8UL0", Assert.Single(storeChanges.DeletedArticles).OrderNumber);
        Assert.Equal("6SL3210-1PE22-7UL0", Assert.Single(storeChanges.AddedArticles).OrderNumber);
        Assert.Empty(storeChanges.UpdatedArticles);
        Assert.False(storeChanges.HasPropertyChanges);

        // Going back to the stored order number with a null article id is expected to produce no
        // changes at all.
        config.CreateChanges(new List<ArticleStore> { Store("6SL3210-1PE21-8UL0", null) });
        Assert.False(config.HasChanges);
    }

    [Fact]
    public void Calculate_load_cycle_service_is_ok_for_a_load_cycle_and_error_without_one()
    {
        // The service wraps a real calculation job and uses the shared infrastructure.
        var service = new SS_CalculateLoadCycle(new CalculateLoadCycleServiceJob(Infrastructure), Infrastructure);

        var calculated = service.RequestSync(new CalculateLoadCycleServiceInput { LoadCycle = new LoadCycleData() });

        Assert.Equal(ValidationResult.Ok, calculated.ValidationResult);
        Assert.NotNull(calculated.LoadCycle);
        // An input without a load cycle is expected to report Error instead of throwing.
        Assert.Equal(ValidationResult.Error, service.RequestSync(new CalculateLoadCycleServiceInput()).ValidationResult);
    }
}
