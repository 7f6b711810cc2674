/*
 * Describes a terminal module from the catalogue: order number, options, series, type, name and
 * description, optional dimensions, temperature sensor inputs, 24 V current consumption, power
 * loss and the socket count for each I/O kind. All values are set once by the constructor. The
 * object Equals filters out the null and same-reference cases and hands over to the typed Equals,
 * which compares strings case-sensitively, optional numbers with Nullable.Equals and counts with
 * ==. GetHashCode adds the same values, and Clone passes them back to the constructor by position.
 */
using Shared.Common.DomainModel;
using Siemens.Sizer.Significance;
using System.Diagnostics.CodeAnalysis;

namespace Shared.Converter.DomainModel.FrequencyConverter
{
    [SuppressMessage("Globalization", "CA1303:Do not pass literals as localized parameters", Justification = "Usage of DEV_ERROR as literal for internal error is correct.")]
    public class TerminalModuleData : ICloneable<TerminalModuleData>, System.IEquatable<TerminalModuleData?>
    {
        public string OrderNumber { get; }

        public string ShortOptions { get; }

        public string SeriesName { get; }

        public string Type { get; }

        public string Name { get; }

        public string ProductDescription { get; }

        public SZDouble? Width { get; }

        public SZDouble? Height { get; }

        public SZDouble? Depth { get; }

        public int TemperatureSensorInputs { get; }

        public SZDouble? ElectronicsCurrentConsumption24V { get; }

        public SZDouble? PowerLoss { get; }

        public int DISockets { get; }

        public int DOSockets { get; }

        public int DIOSockets { get; }

        public int AISockets { get; }

        public int AOSockets { get; }

        public int FDISockets { get; }

        public int FDOSockets { get; }

        /// <summary>
        /// The parameter order differs from the property order: productDescription comes before
        /// seriesName, and name comes before type, which is assigned last.
        /// </summary>
        public TerminalModuleData(string orderNumber, string shortOptions, string productDescription, string seriesName, string name, string type, SZDouble? width, SZDouble? height, SZDouble? depth, int temperatureSensorInputs, SZDouble? electronicsCurrentConsumption24V, SZDouble? powerLoss, int diSockets, int doSockets, int dioSockets, int aiSockets, int aoSockets, int fdiSockets, int fdoSockets)
        {
            OrderNumber = orderNumber;
            ShortOptions = shortOptions;
            ProductDescription = productDescription;
            SeriesName = seriesName;
            Name = name;
            Width = width;
            Height = height;
            Depth = depth;
            TemperatureSensorInputs = temperatureSensorInputs;
            ElectronicsCurrentConsumption24V = electronicsCurrentConsumption24V;
            PowerLoss = powerLoss;
            DISockets = diSockets;
            DOSockets = doSockets;
            DIOSockets = dioSockets;
            AISockets = aiSockets;
            AOSockets = aoSockets;
            FDISockets = fdiSockets;
            FDOSockets = fdoSockets;
            Type = type;
        }

        public TerminalModuleData Clone()
        {
            // Arguments are positional, so they must follow the constructor order; swapping two
            // string arguments such as SeriesName and Name would still compile.
            return new TerminalModuleData(OrderNumber, ShortOptions, ProductDescription, SeriesName, Name, Type, Width, Height, Depth, TemperatureSensorInputs, ElectronicsCurrentConsumption24V, PowerLoss, DISockets, DOSockets, DIOSockets, AISockets, AOSockets, FDISockets, FDOSockets);
        }

        /// <summary>
        /// Any obj that is not a TerminalModuleData becomes null through as and is then rejected by
        /// the typed Equals.
        /// </summary>
        public override bool Equals(object? obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            return Equals(obj as TerminalModuleData);
        }

        /// <summary>
        /// Strings use ordinal, case-sensitive ==, so "ab" and "AB" differ, unlike in GeneralData.
        /// Nullable.Equals treats two nulls as equal and a single null as different; otherwise it
        /// defers to SZDouble's own Equals instead of Compare.Double. This applies to the
        /// dimensions, the current consumption and the power loss.
        /// </summary>
        public bool Equals(TerminalModuleData? other)
        {
            return other is not null &&
                   OrderNumber == other.OrderNumber &&
                   ShortOptions == other.ShortOptions &&
                   ProductDescription == other.ProductDescription &&
                   SeriesName == other.SeriesName &&
                   Name == other.Name &&
                   Type == other.Type &&
                   Nullable.Equals(Width, other.Width) &&
                   Nullable.Equals(Height, other.Height) &&
                   Nullable.Equals(Depth, other.Depth) &&
                   TemperatureSensorInputs == other.TemperatureSensorInputs &&
                   Nullable.Equals(ElectronicsCurrentConsumption24V, other.ElectronicsCurrentConsumption24V) &&
                   Nullable.Equals(PowerLoss, other.PowerLoss) &&
                   DISockets == other.DISockets &&
                   DOSockets == other.DOSockets &&
                   DIOSockets == other.DIOSockets &&
                   AISockets == other.AISockets &&
                   AOSockets == other.AOSockets &&
                   FDISockets == other.FDISockets &&
                   FDOSockets == other.FDOSockets;
        }

        /// <summary>
        /// Adds each value in the order in which Equals checks it; that sequence feeds the combined
        /// result.
        /// </summary>
        public override int GetHashCode()
        {
            HashCode hash = new();

            hash.Add(OrderNumber);
            hash.Add(ShortOptions);
            hash.Add(ProductDescription);
            hash.Add(SeriesName);
            hash.Add(Name);
            hash.Add(Type);
            hash.Add(Width);
            hash.Add(Height);
            hash.Add(Depth);
            hash.Add(TemperatureSensorInputs);
            hash.Add(ElectronicsCurrentConsumption24V);
            hash.Add(PowerLoss);
            hash.Add(DISockets);
            hash.Add(DOSockets);
            hash.Add(DIOSockets);
            hash.Add(AISockets);
            hash.Add(AOSockets);
            hash.Add(FDISockets);
            hash.Add(FDOSockets);

            return hash.ToHashCode();
        }
    }
}
