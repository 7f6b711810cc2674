/*
 * Holds one record of eight values: four identifying strings fixed at construction and four
 * optional SZDouble quantities (24 V electronics consumption and three dimensions) that stay
 * settable afterwards. Clone, Equals and GetHashCode each cover the same eight values, so equal
 * instances hash alike and a clone compares equal to its source until one of the settable
 * quantities is reassigned on either side.
 */
using Siemens.Sizer.Significance;

namespace Shared.Converter.DomainModel.FrequencyConverter
{
    public class DriveCliqHubData : Shared.Common.DomainModel.ICloneable<DriveCliqHubData>, IEquatable<DriveCliqHubData>
    {
        public string OrderNumber { get; }
        public string ShortOptions { get; }
        public string Description { get; }
        public string ShortName { get; }
        public SZDouble? ElectronicsCurrentConsumption24V { get; set; }
        public SZDouble? Width { get; set; }
        public SZDouble? Height { get; set; }
        public SZDouble? Depth { get; set; }

        public DriveCliqHubData(string orderNumber, string shortOptions, string description, string shortName, SZDouble? electronicsCurrentConsumption24V, SZDouble? width, SZDouble? height, SZDouble? depth)
        {
            OrderNumber = orderNumber;
            ShortOptions = shortOptions;
            Description = description;
            ShortName = shortName;
            ElectronicsCurrentConsumption24V = electronicsCurrentConsumption24V;
            Width = width;
            Height = height;
            Depth = depth;
        }

        /// <summary>
        /// Passes the same string references and SZDouble? values to the constructor, so
        /// reassigning Width or another settable quantity on the clone leaves the source unchanged.
        /// </summary>
        public DriveCliqHubData Clone() => new DriveCliqHubData(OrderNumber, ShortOptions, Description, ShortName, ElectronicsCurrentConsumption24V, Width, Height, Depth);

        /// <summary>
        /// A null argument returns false and the same reference returns true; any other type
        /// becomes null through the as cast, and the typed Equals then returns false for it.
        /// </summary>
        public override bool Equals(object? obj)
        {
            if (obj is null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;

            return Equals(obj as DriveCliqHubData);
        }

        /// <summary>
        /// Strings are compared by value with ==, and Nullable.Equals treats two nulls as equal,
        /// null against a value as unequal, and otherwise defers to SZDouble's own equality.
        /// </summary>
        public bool Equals(DriveCliqHubData? other) => (other != null) &&
                                                       OrderNumber == other.OrderNumber &&
                                                       ShortOptions == other.ShortOptions &&
                                                       Description == other.Description &&
                                                       ShortName == other.ShortName &&
                                                       Nullable.Equals(ElectronicsCurrentConsumption24V, other.ElectronicsCurrentConsumption24V) &&
                                                       Nullable.Equals(Width, other.Width) &&
                                                       Nullable.Equals(Height, other.Height) &&
                                                       Nullable.Equals(Depth, other.Depth);

        /// <summary>
        /// Adds the eight values in the order Equals checks them, so a value added to Equals must
        /// be added here too. The four quantities are settable, so changing one while the instance
        /// is a set member or dictionary key changes its hash.
        /// </summary>
        public override int GetHashCode()
        {
            var hash = new HashCode();

            hash.Add(this.OrderNumber);
            hash.Add(this.ShortOptions);
            hash.Add(this.Description);
            hash.Add(this.ShortName);
            hash.Add(this.ElectronicsCurrentConsumption24V);
            hash.Add(this.Width);
            hash.Add(this.Height);
            hash.Add(this.Depth);

            return hash.ToHashCode();
        }
    }
}
