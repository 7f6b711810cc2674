/*
 * Holds one control unit's catalogue data as an immutable value object, with IDs, order data, 24 V
 * consumption, power loss, dimensions, I/O socket counts, utilization figures and axis and
 * terminal-module limits. The constructor sets each of the 31 get-only properties once, and
 * nothing changes them afterwards. Equality compares all 31 properties, using the Siemens Sizer
 * Double.IsEqual helper for the nullable SZDouble values and plain == for everything else.
 * GetHashCode and Clone walk the same 31 properties in declaration order, so a new property must
 * be added to the constructor, Equals, GetHashCode and Clone together.
 */
using System;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;
using Siemens.Sizer.Significance;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Converter.DomainModel.FrequencyConverter;

/// <summary>
/// Implements IEquatable so collections and comparisons use the typed Equals below, and the generic
/// ICloneable so Clone returns a ControlUnitData without a cast.
/// </summary>
public sealed class ControlUnitData : IEquatable<ControlUnitData>, ICloneable<ControlUnitData> {
	public int ControlUnitId { get; }
	public string OrderNumber { get; }
	public string ShortOptions { get; }
	public int SeriesId { get; }
	public string SeriesName { get; }
	/// <summary>
	/// The SZDouble values here and in RatedPowerLoss, Width, Height and Depth are nullable, and
	/// Equals compares them through Double.IsEqual instead of ==.
	/// </summary>
	public SZDouble? ElectronicsCurrentConsumption24V { get; }
	public SZDouble? RatedPowerLoss { get; }
	public int TemperatureSensorInputs { get; }
	/// <summary>
	/// Nullable like the three MaxAxesWithoutPerformanceExtension limits, and null compares equal
	/// only to null in Equals.
	/// </summary>
	public int? MotionControlMaxAxes { get; }
	public SZDouble? Width { get; }
	public SZDouble? Height { get; }
	public SZDouble? Depth { get; }
	public int DISockets { get; }
	public int DOSockets { get; }
	public int DIOSockets { get; }
	public int AISockets { get; }
	public int AOSockets { get; }
	public int FDISockets { get; }
	public int FDOSockets { get; }
	public string Name { get; }
	public double StartUtilization { get; }
	public double AdditionalUtilization { get; }
	public double UtilizationFactor { get; }
	public bool HasConfig { get; }
	public int? MaxAxesWithoutPerformanceExtensionUf { get; }
	public int? MaxAxesWithoutPerformanceExtensionServo { get; }
	public int? MaxAxesWithoutPerformanceExtensionVector { get; }
	public int MaxTerminalModuleWithCombi { get; }
	public int MaxTerminalModuleWithoutCombi { get; }
	public ControlUnitType ControlUnitType { get; }
	public ControlUnitGeneration Generation { get; }


	/// <summary>
	/// Stores every argument unchanged, without validation or null checks, so null strings and null
	/// SZDouble or int values are kept as given. The parameter order is the one Clone relies on.
	/// </summary>
	public ControlUnitData(int controlUnitId, string orderNumber, string shortOptions, int seriesId, string seriesName, SZDouble? electronicsCurrentConsumption24V, SZDouble? ratedPowerLoss, int temperatureSensorInputs, int? motionControlMaxAxes, SZDouble? width, SZDouble? height, SZDouble? depth, int diSockets, int doSockets, int dioSockets, int aiSockets, int aoSockets, int fdiSockets, int fdoSockets, string name, double startUtilization, double additionalUtilization, double utilizationFactor, bool hasConfig, int? maxAxesWithoutPerformanceExtensionUf, int? maxAxesWithoutPerformanceExtensionServo, int? maxAxesWithoutPerformanceExtensionVector, int maxTerminalModuleWithCombi, int maxTerminalModuleWithoutCombi, ControlUnitType controlUnitType, ControlUnitGeneration generation) {
		ControlUnitId = controlUnitId;
		OrderNumber = orderNumber;
		ShortOptions = shortOptions;
		SeriesId = seriesId;
		SeriesName = seriesName;
		ElectronicsCurrentConsumption24V = electronicsCurrentConsumption24V;
		RatedPowerLoss = ratedPowerLoss;
		TemperatureSensorInputs = temperatureSensorInputs;
		MotionControlMaxAxes = motionControlMaxAxes;
		Width = width;
		Height = height;
		Depth = depth;
		DISockets = diSockets;
		DOSockets = doSockets;
		DIOSockets = dioSockets;
		AISockets = aiSockets;
		AOSockets = aoSockets;
		FDISockets = fdiSockets;
		FDOSockets = fdoSockets;
		Name = name;
		StartUtilization = startUtilization;
		AdditionalUtilization = additionalUtilization;
		UtilizationFactor = utilizationFactor;
		HasConfig = hasConfig;
		MaxAxesWithoutPerformanceExtensionUf = maxAxesWithoutPerformanceExtensionUf;
		MaxAxesWithoutPerformanceExtensionServo = maxAxesWithoutPerformanceExtensionServo;
		MaxAxesWithoutPerformanceExtensionVector = maxAxesWithoutPerformanceExtensionVector;
		MaxTerminalModuleWithCombi = maxTerminalModuleWithCombi;
		MaxTerminalModuleWithoutCombi = maxTerminalModuleWithoutCombi;
		ControlUnitType = controlUnitType;
		Generation = generation;
	}


	/// <summary>
	/// Returns true at once for the same reference. Otherwise it requires a non-null argument and
	/// then checks the properties in declaration order, stopping at the first mismatch.
	/// </summary>
	public bool Equals(ControlUnitData other) {
		if (ReferenceEquals(this, other)) {
			return true;
		}

		// Strings use ordinal, case-sensitive == (two nulls are equal), and int? == treats two
		// nulls as equal and a null and a value as unequal. The three utilization doubles use
		// exact ==, so for example 0.1 + 0.2 does not match 0.3.
		return other is not null
			   && ControlUnitId == other.ControlUnitId
			   && OrderNumber == other.OrderNumber
			   && ShortOptions == other.ShortOptions
			   && SeriesId == other.SeriesId
			   && SeriesName == other.SeriesName
			   && Double.IsEqual(ElectronicsCurrentConsumption24V, other.ElectronicsCurrentConsumption24V)
			   && Double.IsEqual(RatedPowerLoss, other.RatedPowerLoss)
			   && TemperatureSensorInputs == other.TemperatureSensorInputs
			   && MotionControlMaxAxes == other.MotionControlMaxAxes
			   && Double.IsEqual(Width, other.Width)
			   && Double.IsEqual(Height, other.Height)
			   && Double.IsEqual(Depth, other.Depth)
			   && DISockets == other.DISockets
			   && DOSockets == other.DOSockets
			   && DIOSockets == other.DIOSockets
			   && AISockets == other.AISockets
			   && AOSockets == other.AOSockets
			   && FDISockets == other.FDISockets
			   && FDOSockets == other.FDOSockets
			   && Name == other.Name
			   && StartUtilization == other.StartUtilization
			   && AdditionalUtilization == other.AdditionalUtilization
			   && UtilizationFactor == other.UtilizationFactor
			   && HasConfig == other.HasConfig
			   && MaxAxesWithoutPerformanceExtensionUf == other.MaxAxesWithoutPerformanceExtensionUf
			   && MaxAxesWithoutPerformanceExtensionServo == other.MaxAxesWithoutPerformanceExtensionServo
			   && MaxAxesWithoutPerformanceExtensionVector == other.MaxAxesWithoutPerformanceExtensionVector
			   && MaxTerminalModuleWithCombi == other.MaxTerminalModuleWithCombi
			   && MaxTerminalModuleWithoutCombi == other.MaxTerminalModuleWithoutCombi
			   && ControlUnitType == other.ControlUnitType
			   && Generation == other.Generation;
	}

	/// <summary>
	/// Builds a new instance by passing each current property value to the constructor in its
	/// parameter order, so the copy compares equal to the source under Equals.
	/// </summary>
	public ControlUnitData Clone() {
		return new ControlUnitData(ControlUnitId, OrderNumber, ShortOptions, SeriesId, SeriesName, ElectronicsCurrentConsumption24V, RatedPowerLoss, TemperatureSensorInputs, MotionControlMaxAxes, Width, Height, Depth, DISockets, DOSockets, DIOSockets, AISockets, AOSockets, FDISockets, FDOSockets, Name, StartUtilization, AdditionalUtilization, UtilizationFactor, HasConfig, MaxAxesWithoutPerformanceExtensionUf, MaxAxesWithoutPerformanceExtensionServo, MaxAxesWithoutPerformanceExtensionVector, MaxTerminalModuleWithCombi, MaxTerminalModuleWithoutCombi, ControlUnitType, Generation);
	}

	/// <summary>
	/// The as cast yields null for other types or for null, and the typed Equals then returns
	/// false.
	/// </summary>
	public override bool Equals(object? obj) {
		return Equals(obj as ControlUnitData);
	}

	/// <summary>
	/// Feeds all 31 properties into System.HashCode in declaration order, so reordering the Add
	/// calls changes the resulting value.
	/// </summary>
	public override int GetHashCode() {
		var hash = new HashCode();
		hash.Add(ControlUnitId);
		hash.Add(OrderNumber);
		hash.Add(ShortOptions);
		hash.Add(SeriesId);
		hash.Add(SeriesName);
		// The nullable SZDouble values are hashed through their own hash code, while Equals
		// compares them through Double.IsEqual.
		hash.Add(ElectronicsCurrentConsumption24V);
		hash.Add(RatedPowerLoss);
		hash.Add(TemperatureSensorInputs);
		hash.Add(MotionControlMaxAxes);
		hash.Add(Width);
		hash.Add(Height);
		hash.Add(Depth);
		hash.Add(DISockets);
		hash.Add(DOSockets);
		hash.Add(DIOSockets);
		hash.Add(AISockets);
		hash.Add(AOSockets);
		hash.Add(FDISockets);
		hash.Add(FDOSockets);
		hash.Add(Name);
		hash.Add(StartUtilization);
		hash.Add(AdditionalUtilization);
		hash.Add(UtilizationFactor);
		hash.Add(HasConfig);
		hash.Add(MaxAxesWithoutPerformanceExtensionUf);
		hash.Add(MaxAxesWithoutPerformanceExtensionServo);
		hash.Add(MaxAxesWithoutPerformanceExtensionVector);
		hash.Add(MaxTerminalModuleWithCombi);
		hash.Add(MaxTerminalModuleWithoutCombi);
		hash.Add(ControlUnitType);
		hash.Add(Generation);
		// System.HashCode uses a per-process random seed, so the result is consistent only within
		// one run and must not be stored or sent elsewhere.
		return hash.ToHashCode();
	}

}
