using System.Globalization;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Shared.Common.DomainModel.Commons.UpdateArticle;

/// <summary>
/// Config input class used to update article related data
/// </summary>
public class ConfigInput : EqualityComparerBase<ConfigInput>, ICloneable<ConfigInput>
{
    /// <summary>
    /// Gets the order numbers.
    /// </summary>
    /// <value>
    /// The order numbers.
    /// </value>
    public IOrderNumbers? OrderNumbers { get; }

    /// <summary>
    /// Gets the configuration.
    /// </summary>
    /// <value>
    /// The configuration.
    /// </value>
    public IConfigContext? ConfigContext { get; }

    /// <summary>
    /// Gets the culture information.
    /// </summary>
    /// <value>
    /// The culture information.
    /// </value>
    public CultureInfo? CultureInfo { get; }

    /// <summary>
    /// Initializes a new instance of the <see cref="ConfigInput"/> class.
    /// </summary>
    /// <param name="orderNumbers">The order numbers.</param>
    /// <param name="config">The configuration.</param>
    /// <param name="culture">The culture.</param>
    public ConfigInput(IOrderNumbers? orderNumbers, IConfigContext? config, CultureInfo? culture)
    {
        OrderNumbers = orderNumbers;
        ConfigContext = config;
        CultureInfo = culture;
    }

    public ConfigInput Clone()
    {
        // Each member is cloned through its own Clone, so the copy holds none of the original's
        // objects, as far as those Clone methods copy. A null member stays null.
        return new ConfigInput(OrderNumbers?.Clone(), ConfigContext?.Clone(), CultureInfo?.Clone() as CultureInfo);
    }

    public override bool Equals(object? obj)
    {
        // The == here compares references, since this class defines no operator.
        if (this == obj)
        {
            return true;
        }

        if (obj is not ConfigInput other)
        {
            return false;
        }

        // Two null members count as equal, and a null on only one side does not.
        if (this.ConfigContext == null && other.ConfigContext != null)
        {
            return false;
        }

        if (this.ConfigContext != null && other.ConfigContext == null)
        {
            return false;
        }

        // Members are compared with their own Equals, so equality depends on how those types
        // define it.
        if (this.ConfigContext != null && !this.ConfigContext.Equals(other.ConfigContext))
        {
            return false;
        }

        if (this.OrderNumbers == null && other.OrderNumbers != null)
        {
            return false;
        }

        if (this.OrderNumbers != null && other.OrderNumbers == null)
        {
            return false;
        }

        if (this.OrderNumbers != null && !this.OrderNumbers.Equals(other.OrderNumbers))
        {
            return false;
        }

        if (this.CultureInfo == null && other.CultureInfo != null)
        {
            return false;
        }

        if (this.CultureInfo != null && other.CultureInfo == null)
        {
            return false;
        }

        if (this.CultureInfo != null && !this.CultureInfo.Equals(other.CultureInfo))
        {
            return false;
        }

        return true;
    }

    public override int GetHashCode()
    {
        // The member hashes are added, so member order does not matter. Null members add 0, which
        // matches the null handling in Equals.
        return 17 + (ConfigContext?.GetHashCode() ?? 0) + (OrderNumbers?.GetHashCode() ?? 0) + (CultureInfo?.GetHashCode() ?? 0);
    }
}
