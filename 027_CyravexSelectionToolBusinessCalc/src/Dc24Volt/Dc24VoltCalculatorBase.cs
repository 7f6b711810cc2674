namespace Cyravex.SelectionTool.Business.Calculation.Dc24Volt;

using System.Globalization;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;

/// <summary>
/// Provides a base implementation of the <see cref="IDc24VoltCalculator" /> interface.
/// </summary>
/// <remarks>
/// A concrete calculator for a device should be implemented by inheriting from this base class and overriding the necessary methods.
/// </remarks>
/// <seealso cref="Cyravex.SelectionTool.Business.Calculation.IDc24VoltCalculator" />
internal abstract class Dc24VoltCalculatorBase : IDc24VoltCalculator
{
    /// <summary>
    ///     The key of the property to store the result of a <see cref="GetLoadCurrent(ISolutionGraph, Article)" /> calculation for <c>1L</c>.
    /// </summary>
    protected const string PropertyKeySumCurrent1L = "SumCurrent1L";

    /// <summary>
    ///     The key of the property to store the result of a <see cref="GetLoadCurrent(ISolutionGraph, Article)" /> calculation for <c>2L</c>.
    /// </summary>
    protected const string PropertyKeySumCurrent2L = "SumCurrent2L";

    /// <summary>
    ///     The key of the property to store the result of the current consumption calculation for <c>1L</c>.
    /// </summary>
    protected const string PropertyKeyModified1L = "ModifiedL1Sum";

    /// <summary>
    ///     The key of the property to store the result of the current consumption calculation for <c>2L</c>.
    /// </summary>
    protected const string PropertyKeyModified2L = "ModifiedL2Sum";

    /// <summary>
    ///     The key of the property to store the result of a <see cref="GetLoadCurrent(ISolutionGraph, Article)" /> calculation.
    /// </summary>
    private const string PropertyKeySumCurrent = "SumCurrent";

    /// <inheritdoc />
    public abstract bool AreCurrentsDefinedByUser { get; }

    /// <inheritdoc />
    public abstract bool SupportsDetailedCalculation(Device device);

    /// <inheritdoc />
    public abstract double GetCurrentConsumption(ISolutionGraph solutionGraph, NetworkInterface networkInterface);

    /// <inheritdoc />
    public abstract double GetCurrentConsumptionMax(ISolutionGraph solutionGraph, NetworkInterface networkInterface);

    /// <inheritdoc />
    public abstract bool IsSuppliedBy1L(ISolutionGraph solutionGraph, Article article);

    /// <inheritdoc />
    public abstract bool IsSupplyFor1L(ISolutionGraph solutionGraph, Article article);

    /// <summary>
    ///     Initializes a new instance of the <see cref="Dc24VoltCalculatorBase" /> class.
    /// </summary>
    /// <param name="productService">The product service.</param>
    protected Dc24VoltCalculatorBase(IProductService productService)
    {
        this.ProductService = productService;
    }
    /// <summary>
    ///     Gets the device type identifier of the device which is handled by this instance of a <see cref="Dc24VoltCalculatorBase"/>.
    /// </summary>
    /// <value>The device type identifier.</value>
    public virtual string DeviceType => string.Empty;

    /// <inheritdoc />
    public virtual bool IsCalculatorFor(Device device)
    {
        // With the default empty DeviceType, only devices whose type id is empty match.
        return device.DeviceTypeId == this.DeviceType;
    }

    /// <summary>
    ///     Gets the list of article group names which are not allowed to be members together with another article group to decide if a article may have a separate <c>DC24V</c> infeed.
    /// </summary>
    protected virtual IEnumerable<string> InfeedExclusion => Enumerable.Empty<string>();

    /// <summary>
    ///     Gets the list of article group names which are allowed to be members to decide if a article may have a separate <c>DC24V</c> infeed.
    /// </summary>
    protected virtual IEnumerable<string> InfeedInclusion => Enumerable.Empty<string>();

    /// <summary>
    ///     Gets the current product service.
    /// </summary>
    /// <value>The product service.</value>
    public IProductService ProductService { get; }

    /// <inheritdoc />
    public virtual bool CanHaveInfeed2L(ISolutionGraph solutionGraph, Article article)
    {
        // An article qualifies only if it is in at least one inclusion group and in no exclusion
        // group. With the empty default inclusion list nothing qualifies.
        bool containsIncludedArticleGroup = this.InfeedInclusion.Any(articleGroup => this.ProductService.IsMemberOfArticleGroup(article.Mlfb, articleGroup));
        bool containsExcludedArticleGroup = this.InfeedExclusion.Any(articleGroup => this.ProductService.IsMemberOfArticleGroup(article.Mlfb, articleGroup));
        return containsIncludedArticleGroup && !containsExcludedArticleGroup;
    }

    /// <inheritdoc />
    public virtual bool CanHaveLoadCurrent2L(ISolutionGraph solutionGraph, Article article)
    {
        return true;
    }

    /// <inheritdoc />
    public virtual IEnumerable<Article> GetArticlesWithMandatorySeparateInfeed(ISolutionGraph solutionGraph, Device device)
    {
        // Only the first qualifying module in plugged order is mandatory; the rest become optional
        // in GetArticlesWithOptionalSeparateInfeed.
        return device.GetArticlesPluggedAnywhere<Module>(solutionGraph).Where(a => this.CanHaveInfeed2L(solutionGraph, a)).Take(1);
    }

    /// <inheritdoc />
    public IEnumerable<Article> GetArticlesWithOptionalSeparateInfeed(ISolutionGraph solutionGraph, Device device)
    {
        IEnumerable<Module> pluggedModules = device.GetArticlesPluggedAnywhere<Module>(solutionGraph);
        IEnumerable<Article> mandatoryInfeeds = this.GetArticlesWithMandatorySeparateInfeed(solutionGraph, device);

        // Except removes the mandatory article so it is never reported as both mandatory and
        // optional, and it also removes duplicates from the result.
        return pluggedModules.Where(a => this.CanHaveInfeed2L(solutionGraph, a)).Except(mandatoryInfeeds);
    }

    /// <summary>
    ///     Gets the <see cref="bool" /> value of an article property with the specified property key.
    /// </summary>
    /// <param name="article">The article.</param>
    /// <param name="propertyKey">The property key.</param>
    /// <returns>The <see cref="bool" /> value.</returns>
    protected static bool GetBoolFromArticleProperties(Article article, string propertyKey)
    {
        // A missing property counts as false. A value that is not a boolean string throws
        // FormatException.
        return Convert.ToBoolean(article.GetProperty(propertyKey) ?? bool.FalseString, CultureInfo.InvariantCulture);
    }

    /// <summary>
    ///     The current consumption for the segment of the given article: by default the article's own 1L consumption.
    /// </summary>
    public virtual double GetCurrentConsumption(ISolutionGraph solutionGraph, Article articleInSegment)
    {
        return GetCurrentConsumption1L(articleInSegment);
    }

    /// <summary>
    ///     The 1L share of the current at the network interface: all of it on a 1L interface, none on another.
    /// </summary>
    public virtual double GetCurrentConsumption1L(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
    {
        return IsNetworkInterface1L(networkInterface) ? GetCurrentConsumption(solutionGraph, networkInterface) : 0.0;
    }

    /// <summary>
    ///     The 2L share of the current at the network interface: all of it on a 2L interface, none on another.
    /// </summary>
    public virtual double GetCurrentConsumption2L(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
    {
        return IsNetworkInterface2L(networkInterface) ? GetCurrentConsumption(solutionGraph, networkInterface) : 0.0;
    }

    /// <inheritdoc />
    public virtual double GetCurrentConsumption1L(Article article)
    {
        return this.GetCurrentConsumptionOwn(article);
    }

    /// <inheritdoc />
    public virtual double GetCurrentConsumptionOwn(Article article)
    {
        double currentConsumptionMax = this.GetDoubleFromProductData(article, "CurrentConsumptionMax");
        double currentConsumption = this.GetDoubleFromProductData(article, "CurrentConsumtion");

        // A positive nominal value wins over the maximum; only when it is zero or missing does the
        // maximum serve as the fallback, and 0 is returned when both are missing. The key spelling
        // "CurrentConsumtion" must match the product data as stored.
        if (currentConsumption > 0.0)
            return currentConsumption;

        if (currentConsumptionMax > 0.0)
            return currentConsumptionMax;

        return 0.0;
    }

    /// <summary>
    ///     Calculates the current consumption of the current rack.
    /// </summary>
    /// <param name="solutionGraph">The current solution graph.</param>
    /// <param name="networkInterface">The network interface.</param>
    protected virtual double GetCurrentConsumptionInRack(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
    {
        Article article = NetworkHelper.GetArticleForNetworkInterface(solutionGraph, networkInterface);
        // Read once before branching because both the 1L and the 2L branch depend on it; a missing
        // property reads as 0 and means no override.
        double modifiedCurrentConsumption1L = GetDoubleFromPropertiesContainer(article, PropertyKeyModified1L); // A value greater zero indicates that the current consumption is user defined or that the CPU is peculiar in a special way.
        if (IsNetworkInterface1L(networkInterface))
        {
            IEnumerable<Module> segment = this.GetSegmentOfPluggedModules(solutionGraph, article, _ => true);
            // Zero or negative means no override, so the sum is computed from the modules supplied
            // by 1L.
            if (modifiedCurrentConsumption1L <= 0)
                return segment.Select(a => IsSuppliedBy1L(solutionGraph, a) ? GetCurrentConsumption1L(a) : 0.0).Sum();
            return modifiedCurrentConsumption1L;
        }

        if (IsNetworkInterface2L(networkInterface))
        {
            // The 2L segment runs from the interface article up to, but not including, the next
            // module with its own infeed, because that module opens a new 2L segment. Example:
            // modules A(start), B, C(infeed), D gives A, B.
            IEnumerable<Module> segment = GetSegmentOfPluggedModules(solutionGraph, article, m => IsSegmentTail(m));
            double modifiedCurrentConsumption2L = GetDoubleFromPropertiesContainer(article, PropertyKeyModified2L); // A value greater zero indicates that the current consumption is user defined or that the CPU is peculiar in a special way.
            if (modifiedCurrentConsumption2L > 0)
            {
                // When both sums are user defined, the two values alone are returned and module
                // contributions are ignored. Example: 1.2 A and 0.8 A give 2.0 A.
                if (modifiedCurrentConsumption1L > 0)
                    return modifiedCurrentConsumption1L + modifiedCurrentConsumption2L;
                return modifiedCurrentConsumption2L + segment.Select(a => IsSuppliedBy2L(solutionGraph, a) ? GetCurrentConsumption1L(a) : 0.0).Sum();
            }

            if (modifiedCurrentConsumption1L > 0.0)
                return modifiedCurrentConsumption1L + segment.Select(a => GetLoadCurrent2L(solutionGraph, a) + this.GetCurrentConsumptionOwn(a)).Sum();

            // Without overrides each module adds its own 1L consumption only when 2L supplies it,
            // and its 2L load current always.
            return segment.Select(a => (IsSuppliedBy2L(solutionGraph, a) ? GetCurrentConsumption1L(a) : 0.0) + GetLoadCurrent2L(solutionGraph, a)).Sum();
        }

        // An interface that is neither 1L nor 2L draws no current.
        return 0.0;
    }

    /// <summary>
    ///     Determines whether module is a point where the segment can end.
    /// </summary>
    protected virtual bool IsSegmentTail(Article module)
    {
        // A module with its own 2L infeed ends the preceding segment.
        return !HasInfeed2L(module);
    }

    /// <summary>
    /// Calculates the maximum current consumption of the current rack.
    /// </summary>
    /// <param name="solutionGraph">The solution graph.</param>
    /// <param name="networkInterface">The network interface.</param>
    protected virtual double GetCurrentConsumptionInRackMax(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
    {
        Article article = NetworkHelper.GetArticleForNetworkInterface(solutionGraph, networkInterface);
        double modifiedCurrentConsumption1L = GetDoubleFromPropertiesContainer(article, PropertyKeyModified1L); // A value greater zero indicates that the current consumption is user defined or that the CPU is peculiar in a special way.
        if (IsNetworkInterface1L(networkInterface))
        {
            IEnumerable<Module> segment = this.GetSegmentOfPluggedModules(solutionGraph, article, _ => true);
            if (modifiedCurrentConsumption1L <= 0)
                return segment.Select(a => IsSuppliedBy1L(solutionGraph, a) ? GetCurrentConsumptionMax1L(a, solutionGraph) : 0.0).Sum();
            return modifiedCurrentConsumption1L;
        }

        if (IsNetworkInterface2L(networkInterface))
        {
            // This uses HasInfeed2L directly instead of IsSegmentTail, so an override of
            // IsSegmentTail changes the normal calculation but not the maximum one.
            IEnumerable<Module> segment = this.GetSegmentOfPluggedModules(solutionGraph, article, m => !HasInfeed2L(m));
            double modifiedCurrentConsumption2L = GetDoubleFromPropertiesContainer(article, PropertyKeyModified2L); // A value greater zero indicates that the current consumption is user defined or that the CPU is peculiar in a special way.
            // Unlike the normal calculation, the maximum adds the 1L override (zero when unset)
            // and also the module sum, so it is never below the normal value for the same
            // overrides.
            if (modifiedCurrentConsumption2L > 0)
                return modifiedCurrentConsumption1L + modifiedCurrentConsumption2L + segment.Select(a => IsSuppliedBy2L(solutionGraph, a) ? GetCurrentConsumptionMax1L(a, solutionGraph) : 0.0).Sum();

            if (modifiedCurrentConsumption1L > 0.0)
                return modifiedCurrentConsumption1L + segment.Select(a => GetLoadCurrent2L(solutionGraph, a) + this.GetCurrentConsumptionOwnMax(a)).Sum();

            return segment.Select(a => (IsSuppliedBy2L(solutionGraph, a) ? GetCurrentConsumptionMax1L(a, solutionGraph) : 0.0) + GetLoadCurrent2L(solutionGraph, a)).Sum();
        }

        return 0.0;
    }

    /// <summary>
    ///     Returns the maximum current consumption of the module in 1L supply mode.
    /// </summary>
    /// <param name="article">The article.</param>
    /// <param name="solutionGraph">The current solution graph.</param>
    /// <returns>
    ///     Amper (A) of current consumption.
    /// </returns>
    public virtual double GetCurrentConsumptionMax1L(Article article, ISolutionGraph solutionGraph)
    {
        // The 1L load current adds only when CanHaveLoadCurrent1L allows it, which the base never
        // does.
        return this.GetCurrentConsumptionOwnMax(article) + GetLoadCurrent1L(solutionGraph, article);
    }

    /// <summary>
    ///     Returns the maximum current consumption of the module in 2L supply mode.
    /// </summary>
    /// <param name="article">The article.</param>
    /// <param name="solutionGraph">The current solution graph.</param>
    /// <returns>
    ///     Amper (A) of current consumption.
    /// </returns>
    public virtual double GetCurrentConsumptionMax2L(Article article, ISolutionGraph solutionGraph)
    {
        return this.GetDoubleFromProductData(article, "SumCurrent2LMax");
    }

    /// <summary>
    ///     Returns the maximum current consumption of an article which is exists multiple times in a solution in <c>1L</c> and <c>2L</c> mode.
    /// </summary>
    /// <param name="article">The article.</param>
    /// <returns>
    ///     Amper (A) of current consumption. Returns <c>0</c> if current consumption cannot be calculated for the provided article.
    /// </returns>
    public virtual double GetCurrentConsumptionOwnMax(Article article)
    {
        double currentConsumptionMax = this.GetDoubleFromProductData(article, "CurrentConsumptionMax");
        double currentConsumption = this.GetDoubleFromProductData(article, "CurrentConsumtion");
        // When no maximum is stored, the nominal value is scaled by 1.5, for example 0.2 A gives
        // 0.3 A. If both are missing the result is 0.
        if (currentConsumptionMax <= 0.0)
        {
            return currentConsumption * 1.5; // Estimated worst case value
        }

        return currentConsumptionMax;
    }

    /// <summary>
    ///     Returns the load current in <c>1L</c> mode.
    /// </summary>
    /// <param name="graph">The current graph.</param>
    /// <param name="article">The article.</param>
    public double GetLoadCurrent1L(ISolutionGraph graph, Article article)
    {
        // The stored 1L value is ignored unless a subclass allows 1L load current.
        if (!CanHaveLoadCurrent1L(graph, article))
            return 0.0;
        return GetDoubleFromPropertiesContainer(article, PropertyKeySumCurrent1L);
    }

    /// <inheritdoc />
    public virtual double GetLoadCurrent2L(ISolutionGraph graph, Article article)
    {
        return this.GetLoadCurrent(graph, article);
    }

    /// <summary>
    /// Gets a value indicating whether the article can have load current in <c>1L</c> mode.
    /// </summary>
    /// <param name="solutionGraph">The solution graph.</param>
    /// <param name="article">The article.</param>
    protected virtual bool CanHaveLoadCurrent1L(ISolutionGraph solutionGraph, Article article)
    {
        return false;
    }

    /// <summary>
    ///     Reads the <see cref="double" /> value for the provided <paramref name="article" /> and <paramref name="propertyKey" /> from the <see cref="ProductService" />.
    /// </summary>
    /// <param name="article">The article.</param>
    /// <param name="propertyKey">The property key.</param>
    protected double GetDoubleFromProductData(Article article, string propertyKey)
    {
        return this.ProductService.GetPropertyValueById(article.Mlfb, propertyKey).AsDouble();
    }

    /// <summary>
    ///     Gets the <see cref="double" /> value of a <see cref="PropertiesContainer" /> with the specified property key.
    /// </summary>
    /// <param name="identifiable">The container.</param>
    /// <param name="propertyKey">The property key.</param>
    /// <returns>The <see cref="double" /> value.</returns>
    protected static double GetDoubleFromPropertiesContainer(Identifiable identifiable, string propertyKey)
    {
        // A missing property reads as 0, which callers treat as "not set". A non-numeric string
        // throws FormatException. The parse uses the invariant culture to match the setters, which
        // write with the invariant culture.
        return Convert.ToDouble(identifiable.GetProperty(propertyKey) ?? "0.0", CultureInfo.InvariantCulture);
    }

    /// <summary>
    ///     Reads the <see cref="int" /> value for the provided <paramref name="article" /> and <paramref name="propertyKey" /> from the <see cref="ProductService" />.
    /// </summary>
    /// <param name="article">The article.</param>
    /// <param name="propertyKey">The property key.</param>
    protected int GetIntFromProductData(Article article, string propertyKey)
    {
        return this.ProductService.GetPropertyValueById(article.Mlfb, propertyKey).AsInt();
    }

    /// <summary>
    ///     Returns the current consumption on the <c>DC 24 V</c> line of the article.
    /// </summary>
    /// <param name="graph">The solution graph.</param>
    /// <param name="article">The article.</param>
    /// <returns>Load current in Ampere.</returns>
    public virtual double GetLoadCurrent(ISolutionGraph graph, Article article)
    {
        // Modules that may not carry a 2L load current contribute 0 even if a value was stored.
        if (!CanHaveLoadCurrent2L(graph, article))
            return 0.0;
        return GetDoubleFromPropertiesContainer(article, PropertyKeySumCurrent);
    }

    /// <summary>
    ///     Takes an input of all modules and selects the modules belonging to the segment
    ///     starting with <paramref name="segmentStart"/>.
    /// </summary>
    /// <remarks>
    ///     All modules in front of <paramref name="segmentStart"/> are skipped. The result starts with
    ///     <paramref name="segmentStart"/> itself and continues until a module does not satisfy
    ///     <paramref name="allowedArticleSelector"/> or the input enumerable is exhausted.
    ///     If <paramref name="segmentStart"/> is not contained in <paramref name="articles"/>, an empty enumerable is returned.
    /// </remarks>
    /// <param name="articles">The articles in their plugged order.</param>
    /// <param name="segmentStart">
    ///     The reference article from which the segment should be traversed.
    /// </param>
    /// <param name="allowedArticleSelector">
    ///     Takes an article as an input and returns
    ///     <c>true</c> if that article is allowed to be contained in the resulting segment.
    /// </param>
    protected static IEnumerable<Module> GetSegment(IEnumerable<Module> articles, Article segmentStart, Func<Article, bool> allowedArticleSelector)
    {
        // The start article is always included even if the selector rejects it, so a 2L segment
        // headed by a module with its own infeed is not cut off at its first element. Reference
        // equality is used; an equal but different instance yields an empty segment.
        return articles.SkipWhile(m => m != segmentStart).TakeWhile(m => m == segmentStart || allowedArticleSelector.Invoke(m));
    }

    /// <summary>
    ///     Get's a segment starting with the specified module.
    /// </summary>
    /// <param name="solutionGraph">The solution graph.</param>
    /// <param name="segmentStart">
    ///     The start of the segment. Usually, this is the CPU or a module which may start its own segment.
    /// </param>
    /// <param name="allowedArticleSelector">
    ///     A function which tells whether an article may be part of the segment or is the end of the segment.
    /// </param>
    /// <returns>a list of modules within a segment.</returns>
    /// <seealso cref="DeviceExtensions.GetArticlesPluggedAnywhere{T}(Device, ISolutionGraph)" />
    protected virtual IEnumerable<Module> GetSegmentOfPluggedModules(ISolutionGraph solutionGraph, Article segmentStart, Func<Article, bool> allowedArticleSelector)
    {
        Device device = solutionGraph.GetDevice(segmentStart);
        IEnumerable<Module> modules = device.GetArticlesPluggedAnywhere<Module>(solutionGraph);

        return GetSegment(modules, segmentStart, allowedArticleSelector);
    }

    /// <summary>
    ///     Reads the <see cref="string" /> value for the provided <paramref name="article" /> and <paramref name="propertyKey" /> from the <see cref="ProductService" />.
    /// </summary>
    /// <param name="article">The article.</param>
    /// <param name="propertyKey">The property key.</param>
    protected ValueWithUnit GetStringFromProductData(Article article, string propertyKey)
    {
        return this.ProductService.GetPropertyValueById(article.Mlfb, propertyKey);
    }

    /// <summary>
    ///     Returns <see langword="true" /> if device has more than one supply voltage.
    /// </summary>
    /// <param name="article">The article.</param>
    public virtual bool HasOtherSupplyVoltage(Article article)
    {
        return false;
    }

    /// <summary>
    ///   Determines whether the specified article has a separate Dc 24 Volt infeed.
    /// </summary>
    protected static bool HasInfeed2L(Article article)
    {
        return GetBoolFromArticleProperties(article, "InfeedBySeparateDc24VoltPowerSupply"); // An article may start its own <c>2L</c> segment if it has a separate infeed
    }

    /// <summary>
    ///     Gets a value indicating whether this accessory contains a certain infeed type.
    /// </summary>
    /// <param name="accessory">The accessory.</param>
    /// <param name="infeedType">The infeed type.</param>
    protected bool HasInfeedType(Accessory accessory, string infeedType)
    {
        return this.ProductService.GetArticlePropertyValue(accessory.Mlfb, "Einspeisung").AsString() == infeedType;
    }

    /// <summary>
    ///     Gets a value indicating whether this <see cref="Article" /> is a <c>CPU</c>.
    /// </summary>
    /// <param name="article">The article.</param>
    protected bool IsCpu(Article article)
    {
        return this.ProductService.IsMemberOfArticleGroup(article.Mlfb, "Cpu");
    }

    /// <summary>
    ///     Returns <see langword="true" /> if the data of the device is valid.
    /// </summary>
    /// <param name="device">The device.</param>
    public virtual bool IsDataValid(Device device)
    {
        return true;
    }

    /// <summary>
    ///     Gets a value indicating whether this <see cref="Article" /> is a <c>IM</c>.
    /// </summary>
    /// <param name="article">The article.</param>
    protected bool IsIm(Article article)
    {
        return this.ProductService.IsMemberOfArticleGroup(article.Mlfb, "Interfacemodule");
    }

    /// <summary>
    ///     Gets a value indicating whether this <see cref="NetworkInterface" /> uses Dc24Volt 1L technology.
    /// </summary>
    /// <param name="networkInterface">The network interface.</param>
    protected static bool IsNetworkInterface1L(NetworkInterface networkInterface)
    {
        // The "as string" cast makes a missing or non-string property compare false instead of
        // throwing.
        return networkInterface.GetProperty("Dc24VoltInterfaceType") as string == "Dc24Volt1L";
    }

    /// <summary>
    ///     Gets a value indicating whether this <see cref="NetworkInterface" /> uses Dc24Volt 2L technology.
    /// </summary>
    /// <param name="networkInterface">The network interface.</param>
    protected static bool IsNetworkInterface2L(NetworkInterface networkInterface)
    {
        return networkInterface.GetProperty("Dc24VoltInterfaceType") as string == "Dc24Volt2L";
    }

    /// <summary>
    ///     Gets a value indicating whether this <see cref="Article" /> is a power mudule
    /// </summary>
    /// <param name="article">The article.</param>
    protected bool IsPowerModule(Article article)
    {
        return this.ProductService.IsMemberOfArticleGroup(article.Mlfb, "Powermodule");
    }

    /// <inheritdoc />
    public virtual bool IsSuppliedBy2L(ISolutionGraph solutionGraph, Article article)
    {
        return false;
    }

    /// <inheritdoc />
    public virtual bool IsSupplyFor2L(ISolutionGraph solutionGraph, Article article)
    {
        return false;
    }

    /// <inheritdoc />
    public virtual bool NeedsNetworkInterface1L(ISolutionGraph solutionGraph, Article article)
    {
        return false;
    }

    /// <inheritdoc />
    public void SetLoadCurrent1L(Article article, double value)
    {
        // The invariant culture keeps the decimal point stable so GetDoubleFromPropertiesContainer
        // can read the value back under any UI culture.
        article.SetProperty(PropertyKeySumCurrent1L, value.ToString(CultureInfo.InvariantCulture));
    }

    /// <inheritdoc />
    public virtual void SetLoadCurrent2L(Article article, double value)
    {
        SetLoadCurrent(article, value);
    }

    /// <inheritdoc />
    public void SetLoadCurrent(Article article, double value)
    {
        article.SetProperty(PropertyKeySumCurrent, value.ToString(CultureInfo.InvariantCulture));
    }

    /// <inheritdoc />
    public virtual IEnumerable<Article>? GetArticlesWhichShouldHaveRedundantNetworkInterfaces(ISolutionGraph solutionGraph, Device device)
    {
        return null;
    }

    /// <summary>
    ///   Returns <see langword="true" /> if the device has a power supply.
    /// </summary>
    /// <param name="solutionGraph">The solution graph.</param>
    /// <param name="device">The device.</param>
    protected bool DeviceHasPowerSupply(ISolutionGraph solutionGraph, Device device)
    {
        return device.GetArticlesPluggedAnywhere<Module>(solutionGraph).Any(IsPowerSupply);
    }

    /// <summary>
    ///   Gets a value indicating whether this article is a power supply.
    /// </summary>
    /// <param name="article">The article.</param>
    protected bool IsPowerSupply(Cyravex.Business.Model.IArticle article)
    {
        return this.ProductService.IsMemberOfArticleGroup(article.Mlfb, "PowerSupply");
    }

    /// <summary>
    ///    Determines whether the article passed in is before the first point in the graph where we can start a Dc 24 Volt segment on the same supply. 
    /// </summary>
    /// <param name="solutionGraph">The graph to search.</param>
    /// <param name="article">The article to check.</param>
    protected bool IsBeforeFirstInfeed(ISolutionGraph solutionGraph, Article article)
    {
        // The modules are walked in plugged order, so the first infeed found before reaching the
        // article, including the article itself, decides the result.
        foreach (Module module in solutionGraph.GetDevice(article).GetArticlesPluggedAnywhere<Module>(solutionGraph))
        {
            // This check comes before the identity check, so an article that has its own infeed is
            // not before the first infeed.
            if (HasInfeed2L(module)) // Found another infeed point, so the point can't be before any other infeed.
                return false;
            if (module == article) // Everything modules until now did not have an own infeed, so we can stop now and say that this is before the first infeed point.
                return true;
        }

        // An article that is not plugged in this device counts as before the first infeed.
        return true; // We did not find the compared point at all, so the module is even before the first infeed point.
    }

    /// <summary>
    ///   Determines whether the base unit of the article passed in has an infeed.
    /// </summary>
    /// <param name="solutionGraph">The solution graph.</param>
    /// <param name="article">The reference article which is plugged in a rack.</param>
    protected bool HasBaseUnitWithInfeed(ISolutionGraph solutionGraph, Article article)
    {
        Accessory? baseUnit = this.GetBaseUnit(solutionGraph, article);
        // A module without a base unit has no infeed; only the infeed type "Mit" counts.
        return baseUnit != null && this.HasInfeedType(baseUnit, "Mit");
    }

    /// <summary>
    ///     Gets the base unit of the article passed in.
    /// </summary>
    /// <remarks>
    ///     If there is no base unit, <see langword="null" /> is returned.
    /// </remarks>
    /// <param name="solutionGraph">The solution graph.</param>
    /// <param name="article">The article which is in a rack.</param>
    protected Accessory? GetBaseUnit(ISolutionGraph solutionGraph, Article article)
    {
        if (article is not Module module) // Only modules have base units.
            return null;

        // The first accessory in the base unit group is used if several exist.
        return solutionGraph.GetAccessories(module).FirstOrDefault(this.IsBaseUnit);
    }

    /// <summary>
    /// Determines whether the specified <paramref name="accessory" /> is a base unit.
    /// </summary>
    /// <param name="accessory">The accessory.</param>
    /// <returns>
    ///   <see langword="true" /> if the specified accessory is a base unit; otherwise, <see langword="false" />.
    /// </returns>
    protected bool IsBaseUnit(Accessory accessory)
    {
        return this.ProductService.IsMemberOfArticleGroup(accessory.Mlfb, "BaseUnit");
    }
}
