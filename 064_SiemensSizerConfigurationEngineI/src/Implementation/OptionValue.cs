/*
 * Holds one possible value of an option: id, text, two flags, optional secondary order-number
 * data, help links and tooltip text, all set at construction. Clone passes the order-number data
 * through its own Clone and reuses the strings and Uris. Equals and GetHashCode cover the same
 * eight fields, so equal values hash alike.
 */
namespace Siemens.Sizer.ConfigurationEngineInterface.Implementation;

public sealed class OptionValue : IOptionValue
{
    /// <summary>
    /// All parameters are optional; omitted ones give null, and false for both flags.
    /// </summary>
    public OptionValue(string? id = null, string? value = null, bool visible = false, bool changeable = false,
        IOrderNumberWithQuantity? secondaryOrderNumberData = null, Uri? imageHelpUri = null, Uri? textHelpUri = null,
        string? tooltipHelpText = null)
    {
        this.Id = id;
        this.Value = value;
        this.Visible = visible;
        this.Changeable = changeable;
        this.SecondaryOrderNumberData = secondaryOrderNumberData;
        this.ImageHelpUri = imageHelpUri;
        this.TextHelpUri = textHelpUri;
        this.TooltipHelpText = tooltipHelpText;
    }

    public string? Id { get; }
    public string? Value { get; }
    public bool Visible { get; }
    public bool Changeable { get; }
    public IOrderNumberWithQuantity? SecondaryOrderNumberData { get; }
    public Uri? ImageHelpUri { get; }
    public Uri? TextHelpUri { get; }
    public string? TooltipHelpText { get; }

    public IOptionValue Clone()
    {
        // Strings and Uris are immutable, so sharing them between original and clone is enough;
        // only the order-number data goes through its own Clone.
        return new OptionValue(this.Id, this.Value, this.Visible, this.Changeable, this.SecondaryOrderNumberData?.Clone(),
            this.ImageHelpUri, this.TextHelpUri, this.TooltipHelpText);
    }

    public override bool Equals(object? obj)
    {
        // Only another OptionValue matches through object equality; other IOptionValue types
        // return false here.
        return obj is OptionValue optionValue && this.Equals(optionValue);
    }

    public bool Equals(IOptionValue? other)
    {
        if (other is null)
            return false;

        // These one-sided null checks come first so that the ?? true fall-backs below only apply
        // when both sides are null.
        if ((this.SecondaryOrderNumberData is null && other.SecondaryOrderNumberData is not null) || 
            (this.SecondaryOrderNumberData is not null && other.SecondaryOrderNumberData is null))
            return false;
        
        if ((this.Id is null && other.Id is not null) || 
            (this.Id is not null && other.Id is null))
            return false;
        
        if ((this.Value is null && other.Value is not null) || 
            (this.Value is not null && other.Value is null))
            return false;
        
        if ((this.ImageHelpUri is null && other.ImageHelpUri is not null) || 
            (this.ImageHelpUri is not null && other.ImageHelpUri is null))
            return false;
        
        if ((this.TextHelpUri is null && other.TextHelpUri is not null) || 
            (this.TextHelpUri is not null && other.TextHelpUri is null))
            return false;
        
        if ((this.TooltipHelpText is null && other.TooltipHelpText is not null) ||
            (this.TooltipHelpText is not null && other.TooltipHelpText is null))
            return false;
        
        // For example, Id x on both sides, Value null on both, and matching flags and links give
        // true, while Visible true against false gives false.
        return (this.Id?.Equals(other.Id) ?? true) &&
               (this.Value?.Equals(other.Value) ?? true) &&
               this.Visible.Equals(other.Visible) &&
               this.Changeable.Equals(other.Changeable) &&
               (this.SecondaryOrderNumberData?.Equals(other.SecondaryOrderNumberData) ?? true) &&
               (this.ImageHelpUri?.Equals(other.ImageHelpUri) ?? true) &&
               (this.TextHelpUri?.Equals(other.TextHelpUri) ?? true) &&
               (this.TooltipHelpText?.Equals(other.TooltipHelpText) ?? true);
    }

    public override int GetHashCode()
    {
        // unchecked lets each multiply-and-add wrap on overflow instead of throwing, even in a
        // checked build.
        unchecked
        {
            var hash = 1272663303;
            hash = hash * -1521134295 + (this.Id?.GetHashCode() ?? 0);
            hash = hash * -1521134295 + (this.Value?.GetHashCode() ?? 0);
            // A bool hashes to 1 for true and 0 for false, so the two flags change the result just
            // as the nullable fields do, with null fields adding 0.
            hash = hash * -1521134295 + this.Visible.GetHashCode();
            hash = hash * -1521134295 + this.Changeable.GetHashCode();
            hash = hash * -1521134295 + (this.SecondaryOrderNumberData?.GetHashCode() ?? 0);
            hash = hash * -1521134295 + (this.ImageHelpUri?.GetHashCode() ?? 0);
            hash = hash * -1521134295 + (this.TextHelpUri?.GetHashCode() ?? 0);
            hash = hash * -1521134295 + (this.TooltipHelpText?.GetHashCode() ?? 0);
            return hash;
        }
    }
}
