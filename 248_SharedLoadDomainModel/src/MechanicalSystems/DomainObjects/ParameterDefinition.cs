/*
 * Describes one parameter as immutable metadata: display and grouping text, unit symbols and ids,
 * numeric bounds and a default, significant digits, read-only, hidden and min/max dependency
 * rules, and optional lists of possible and selector values. Instances come from the internal
 * constructor, are copied by Clone, compared by value through Equals and GetHashCode, and written
 * and read by key through GetObjectData and the SerializationInfo constructor. The keys written in
 * GetObjectData must match the case labels in the reading constructor, or that property comes back
 * as its default.
 */
using Compare = Siemens.Sizer.Significance.Compare;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.Serialization;

using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;

// ReSharper disable once CheckNamespace
namespace Shared.Load.DomainModel.MechanicalSystems.DomainObjects
{
	/// <summary>
	/// With [Serializable] and ISerializable together, the formatter calls GetObjectData to write
	/// the object and the (SerializationInfo, StreamingContext) constructor to read it, instead of
	/// copying fields itself.
	/// </summary>
	[Serializable]
	public class ParameterDefinition : EqualityComparerBase<ParameterDefinition>, ICloneable<ParameterDefinition>, ISerializable
	{
		#region Properties

		public string Name { get; }
		public string Group { get; }
		public string DisplayName { get; }
		public string InfoTooltip { get; }
		public string UnitSymbol { get; }
		public string UnitSymbolScripted { get; }
		public string DisplayFormat { get; }
		public UnitGroupId UnitGroupId { get; }
		public bool IsInteger { get; }
		/// <summary>
		/// MinValue, MaxValue and DefaultValue are stored as given; this class does not compare
		/// them with each other, and null survives clone, equality and serialization as null.
		/// </summary>
		public double? MinValue { get; }
		public double? MaxValue { get; }
		public double? DefaultValue { get; }
		public bool IsOptional { get; }
		/// <summary>
		/// A byte, so the stored count is limited to 0 to 255.
		/// </summary>
		public byte SignificantDigits { get; }
		public UnitId DefaultUnitId { get; }
		public ReadOnlyValue ReadOnlyValue { get; }
		public HiddenValue HiddenValue { get; }
		public MinMaxDependencyValue MinMaxDependencyValue { get; }
		/// <summary>
		/// The list properties are get-only, but the lists are held by reference, so their items
		/// can still change through any other reference to the same list; Clone gives independent
		/// lists.
		/// </summary>
		public IList<PossibleParameterValue> PossibleValues { get; }
		public IList<SelectorValue> SelectorValues { get; }

		/// <summary>
		/// Returns false both for a null list and for an empty one, so callers need no separate
		/// null check.
		/// </summary>
		public bool HasPossibleValues => this.PossibleValues != null && this.PossibleValues.Count > 0;

		public bool HasSelectorValues => this.SelectorValues != null && this.SelectorValues.Count > 0;

		public bool IsGeneralInertiaCalculationEnabled { get; }

		#endregion

		#region Constructor

		/// <summary>
		/// Stores every argument as given, without validation or copying; null strings, null nested
		/// values and null lists are kept. It is internal, so code in other assemblies cannot call
		/// it directly.
		/// </summary>
		internal ParameterDefinition(string name, string group, string displayName, string infoTooltip, string unitSymbol, string unitSymbolScripted, string displayFormat, UnitGroupId unitGroupId, bool isInteger, double? minValue, double? maxValue, double? defaultValue,
			bool isOptional, byte significantDigits, UnitId defaultUnitId, ReadOnlyValue readOnlyValue, HiddenValue hiddenValue, MinMaxDependencyValue minMaxDependencyValue,
			IList<PossibleParameterValue> possibleValues, IList<SelectorValue> selectorValues, bool isGeneralInertiaCalculationEnabled)
		{
			Name = name;
			Group = group;
			DisplayName = displayName;
			InfoTooltip = infoTooltip;
			UnitSymbol = unitSymbol;
			UnitSymbolScripted = unitSymbolScripted;
			DisplayFormat = displayFormat;
			UnitGroupId = unitGroupId;
			IsInteger = isInteger;
			MinValue = minValue;
			MaxValue = maxValue;
			DefaultValue = defaultValue;
			IsOptional = isOptional;
			SignificantDigits = significantDigits;
			DefaultUnitId = defaultUnitId;
			ReadOnlyValue = readOnlyValue;
			HiddenValue = hiddenValue;
			MinMaxDependencyValue = minMaxDependencyValue;
			PossibleValues = possibleValues;
			SelectorValues = selectorValues;
			IsGeneralInertiaCalculationEnabled = isGeneralInertiaCalculationEnabled;
		}

		/// <summary>
		/// Walks each entry present in info and assigns the property whose name matches. Entries
		/// with other names are skipped, and a property with no entry keeps its default (null,
		/// false or 0). Because matching is by name, the order of entries does not matter.
		/// </summary>
		public ParameterDefinition(SerializationInfo info, StreamingContext context)
		{
			var enumerator = info.GetEnumerator();
			while (enumerator.MoveNext())
			{
				SerializationEntry current = enumerator.Current;
				switch (current.Name)
				{
					// Keys come from nameof, so renaming a property also renames its key, and data
					// written under the old name would then be skipped here.
					case nameof(Name):
						Name = (string)info.GetValue(nameof(Name), typeof(string));
						break;
					case nameof(Group):
						Group = (string)info.GetValue(nameof(Group), typeof(string));
						break;
					case nameof(DisplayName):
						DisplayName = (string)info.GetValue(nameof(DisplayName), typeof(string));
						break;
					case nameof(InfoTooltip):
						InfoTooltip = (string)info.GetValue(nameof(InfoTooltip), typeof(string));
						break;
					case nameof(UnitSymbol):
						UnitSymbol = (string)info.GetValue(nameof(UnitSymbol), typeof(string));
						break;
					case nameof(UnitSymbolScripted):
						UnitSymbolScripted = (string)info.GetValue(nameof(UnitSymbolScripted), typeof(string));
						break;
					case nameof(DisplayFormat):
						DisplayFormat = (string)info.GetValue(nameof(DisplayFormat), typeof(string));
						break;
					case nameof(UnitGroupId):
						UnitGroupId = (UnitGroupId)info.GetValue(nameof(UnitGroupId), typeof(UnitGroupId));
						break;
					case nameof(IsInteger):
						IsInteger = (bool)info.GetValue(nameof(IsInteger), typeof(bool));
						break;
					case nameof(MinValue):
						// double? is read back as typeof(double?), so a null written by
						// GetObjectData comes back as null.
						MinValue = (double?)info.GetValue(nameof(MinValue), typeof(double?));
						break;
					case nameof(MaxValue):
						MaxValue = (double?)info.GetValue(nameof(MaxValue), typeof(double?));
						break;
					case nameof(DefaultValue):
						DefaultValue = (double?)info.GetValue(nameof(DefaultValue), typeof(double?));
						break;
					case nameof(IsOptional):
						IsOptional = (bool)info.GetValue(nameof(IsOptional), typeof(bool));
						break;
					case nameof(SignificantDigits):
						SignificantDigits = (byte)info.GetValue(nameof(SignificantDigits), typeof(byte));
						break;
					case nameof(DefaultUnitId):
						DefaultUnitId = (UnitId)info.GetValue(nameof(DefaultUnitId), typeof(UnitId));
						break;
					case nameof(ReadOnlyValue):
						ReadOnlyValue = (ReadOnlyValue)info.GetValue(nameof(ReadOnlyValue), typeof(ReadOnlyValue));
						break;
					case nameof(HiddenValue):
						HiddenValue = (HiddenValue)info.GetValue(nameof(HiddenValue), typeof(HiddenValue));
						break;
					case nameof(MinMaxDependencyValue):
						MinMaxDependencyValue = (MinMaxDependencyValue)info.GetValue(nameof(MinMaxDependencyValue), typeof(MinMaxDependencyValue));
						break;
					case nameof(PossibleValues):
						PossibleValues = (IList<PossibleParameterValue>)info.GetValue(nameof(PossibleValues), typeof(IList<PossibleParameterValue>));
						break;
					case nameof(SelectorValues):
						SelectorValues = (IList<SelectorValue>)info.GetValue(nameof(SelectorValues), typeof(IList<SelectorValue>));
						break;
					case nameof(IsGeneralInertiaCalculationEnabled):
						IsGeneralInertiaCalculationEnabled = (bool)info.GetValue(nameof(IsGeneralInertiaCalculationEnabled), typeof(bool));
						break;
				}
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Strings and value-type properties are copied directly, because they cannot be changed
		/// through the clone. The nested ReadOnlyValue, HiddenValue and MinMaxDependencyValue are
		/// cloned when present and stay null otherwise.
		/// </summary>
		public ParameterDefinition Clone()
		{
			string name = Name;
			string group = Group;
			string displayName = DisplayName;
			string infoTooltip = InfoTooltip;
			string unitSymbol = UnitSymbol;
			string unitSymbolScripted = UnitSymbolScripted;
			string displayFormat = DisplayFormat;
			UnitGroupId unitGroupId = UnitGroupId;
			bool isInteger = IsInteger;
			double? minValue = MinValue;
			double? maxValue = MaxValue;
			double? defaultValue = DefaultValue;
			bool isOptional = IsOptional;
			byte significantDigits = SignificantDigits;
			UnitId defaultUnitId = DefaultUnitId;
			ReadOnlyValue readOnlyValue = this.ReadOnlyValue?.Clone();
			HiddenValue hiddenValue = this.HiddenValue?.Clone();
			MinMaxDependencyValue minMaxDependencyValue = this.MinMaxDependencyValue?.Clone();
			// Each list goes through CloneEnumerable and then ToList, so the clone gets a new List
			// rather than sharing the original; the null-conditional operators keep a null list
			// null.
			var possibleValues = PossibleValues?.CloneEnumerable()?.ToList();
			var selectorValues = SelectorValues?.CloneEnumerable()?.ToList();

			// IsGeneralInertiaCalculationEnabled is passed straight from the property, since a
			// bool needs no copy.
			return new ParameterDefinition(name, group, displayName, infoTooltip, unitSymbol, unitSymbolScripted, displayFormat, unitGroupId, isInteger, minValue, maxValue, defaultValue, isOptional, significantDigits,
				defaultUnitId, readOnlyValue, hiddenValue, minMaxDependencyValue, possibleValues, selectorValues, IsGeneralInertiaCalculationEnabled);
		}

		#endregion

		#region IEquatable

		/// <summary>
		/// Null, or an object that is not a ParameterDefinition, becomes null through the as cast
		/// and so compares unequal.
		/// </summary>
		public override bool Equals(object obj)
		{
			return Equals(obj as ParameterDefinition);
		}

		/// <summary>
		/// Every property takes part. Strings, ids, flags and digits use ==, while the three
		/// nullable doubles go through Compare.Double.IsNullableEqual instead of exact equality.
		/// Nested values use the two-argument Equals, and the two lists go through
		/// SequenceEqualSafe.
		/// </summary>
		public bool Equals(ParameterDefinition other)
		{
			return other is not null && Name == other.Name && Group == other.Group && DisplayName == other.DisplayName && InfoTooltip == other.InfoTooltip && UnitSymbol == other.UnitSymbol &&
			       UnitSymbolScripted == other.UnitSymbolScripted && DisplayFormat == other.DisplayFormat && UnitGroupId == other.UnitGroupId && IsInteger == other.IsInteger && Compare.Double.IsNullableEqual(MinValue, other.MinValue) &&
			       Compare.Double.IsNullableEqual(MaxValue, other.MaxValue) && Compare.Double.IsNullableEqual(DefaultValue, other.DefaultValue) && IsOptional == other.IsOptional && SignificantDigits == other.SignificantDigits &&
			       DefaultUnitId == other.DefaultUnitId && Equals(ReadOnlyValue, other.ReadOnlyValue) && Equals(HiddenValue, other.HiddenValue) &&
			       Equals(MinMaxDependencyValue, other.MinMaxDependencyValue) && PossibleValues.SequenceEqualSafe(other.PossibleValues) && SelectorValues.SequenceEqualSafe(other.SelectorValues) && IsGeneralInertiaCalculationEnabled == other.IsGeneralInertiaCalculationEnabled;
		}

		/// <summary>
		/// Hashes the same properties that Equals compares. The two ids are cast to int first, and
		/// each list adds one value from GetEnumerableHashCode, or null when the list is null.
		/// </summary>
		public override int GetHashCode()
		{
			var hashCode = new HashCode();
			hashCode.Add(Name);
			hashCode.Add(Group);
			hashCode.Add(DisplayName);
			hashCode.Add(InfoTooltip);
			hashCode.Add(UnitSymbol);
			hashCode.Add(UnitSymbolScripted);
			hashCode.Add(DisplayFormat);
			hashCode.Add((int)UnitGroupId);
			hashCode.Add(IsInteger);
			hashCode.Add(MinValue);
			hashCode.Add(MaxValue);
			hashCode.Add(DefaultValue);
			hashCode.Add(IsOptional);
			hashCode.Add(SignificantDigits);
			hashCode.Add((int)DefaultUnitId);
			hashCode.Add(ReadOnlyValue);
			hashCode.Add(HiddenValue);
			hashCode.Add(MinMaxDependencyValue);
			hashCode.Add(PossibleValues?.GetEnumerableHashCode());
			hashCode.Add(SelectorValues?.GetEnumerableHashCode());
			hashCode.Add(IsGeneralInertiaCalculationEnabled);

			return hashCode.ToHashCode();
		}

		#endregion
		#region ISerializable

		/// <summary>
		/// Writes every property under its nameof key with an explicit type. Null values are
		/// written as null entries rather than left out. A null info throws ArgumentNullException
		/// before anything is written.
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (info == null)
			{
				throw new ArgumentNullException(nameof(info));
			}

			info.AddValue(nameof(Name), Name, typeof(string));
			info.AddValue(nameof(Group), Group, typeof(string));
			info.AddValue(nameof(DisplayName), DisplayName, typeof(string));
			info.AddValue(nameof(InfoTooltip), InfoTooltip, typeof(string));
			info.AddValue(nameof(UnitSymbol), UnitSymbol, typeof(string));
			info.AddValue(nameof(UnitSymbolScripted), UnitSymbolScripted, typeof(string));
			info.AddValue(nameof(DisplayFormat), DisplayFormat, typeof(string));
			info.AddValue(nameof(UnitGroupId), UnitGroupId, typeof(UnitGroupId));
			info.AddValue(nameof(IsInteger), IsInteger, typeof(bool));
			info.AddValue(nameof(MinValue), MinValue, typeof(double?));
			info.AddValue(nameof(MaxValue), MaxValue, typeof(double?));
			info.AddValue(nameof(DefaultValue), DefaultValue, typeof(double?));
			info.AddValue(nameof(IsOptional), IsOptional, typeof(bool));
			info.AddValue(nameof(SignificantDigits), SignificantDigits, typeof(byte));
			info.AddValue(nameof(DefaultUnitId), DefaultUnitId, typeof(UnitId));
			// The lists are written before the nested values, unlike the property order; this is
			// harmless because the reading constructor matches by name.
			info.AddValue(nameof(PossibleValues), PossibleValues, typeof(IList<PossibleParameterValue>));
			info.AddValue(nameof(SelectorValues), SelectorValues, typeof(IList<SelectorValue>));
			info.AddValue(nameof(ReadOnlyValue), ReadOnlyValue, typeof(ReadOnlyValue));
			info.AddValue(nameof(HiddenValue), HiddenValue, typeof(HiddenValue));
			info.AddValue(nameof(MinMaxDependencyValue), MinMaxDependencyValue, typeof(MinMaxDependencyValue));
			info.AddValue(nameof(IsGeneralInertiaCalculationEnabled), IsGeneralInertiaCalculationEnabled, typeof(bool));
		}
		#endregion
	}
}
