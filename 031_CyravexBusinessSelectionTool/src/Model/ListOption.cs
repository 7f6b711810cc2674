/*
 * A selection option whose stored properties hold a value, an optional separator, a comparison
 * condition and values tied to its selection type. Every constructor sets Type to "ListOption".
 * ValueCondition defaults to Equal unless a condition is passed, and its setter accepts only the
 * names yielded by GetAllConstants. SeperatedValues splits Value on the first non-space character
 * of the separator. ValueList reads and writes properties whose keys contain the SelectionTypeId
 * followed by a dot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Business.SelectionTool.Model
{
    /// <summary>
	/// List <see cref="SelectionOption" />. 
	/// </summary> 
	[Serializable]
	public class ListOption : SelectionOption
	{
		public struct PropertyValues
		{ 
			public struct ValueConditions
			{ 
			public const string Bigger = "Bigger";
			public const string BiggerOrEqual = "BiggerOrEqual";
			public const string Smaller = "Smaller";
			public const string SmallerOrEqualOrNull = "SmallerOrEqualOrNull";
			public const string SmallerOrEqual = "SmallerOrEqual";
			public const string Equal = "Equal";
			public const string InRangeInclusive = "InRangeInclusive";
			public const string OutsideRangeExclusive = "OutsideRangeExclusive";
			public const string IsIn = "IsIn";
				/// <summary>
				/// This is the whitelist the ValueCondition setter checks, so a new condition
				/// constant must also be yielded here or setting it throws.
				/// </summary>
				public static IEnumerable<string> GetAllConstants()
				{
					yield return Bigger;
					yield return BiggerOrEqual;
					yield return Smaller;
					yield return SmallerOrEqual;
					yield return SmallerOrEqualOrNull;
					yield return Equal;
					yield return InRangeInclusive;
					yield return OutsideRangeExclusive;
					yield return IsIn;
				}
			}
		}

		public struct PropertyNames
		{ 
			public const string CompositeValueAdditionalTableColumn = "CompositeValueAdditionalTableColumn";
			public const string ValueSeperator = "ValueSeperator";
			public const string Value = "Value";
			public const string ValueList = "ValueList";
			public const string ValueCondition = "ValueCondition";
		}

		public ListOption(string textId) : base( textId )
		{
			this.Type = typeof ( ListOption ).Name;
			ValueCondition = PropertyValues.ValueConditions.Equal;
		}

		public ListOption(string textId, string tableColumn, string tableValue)
			: base(textId, tableColumn, tableValue )
		{
			this.Type = typeof ( ListOption ).Name;
			ValueCondition = PropertyValues.ValueConditions.Equal;
		}
        public ListOption(string textId, string tableColumn, string tableValue, string condition)
			: base(textId, tableColumn, tableValue)
		{
			this.Type = typeof(ListOption).Name;
            // The condition goes through the checking setter, so a null or unknown name throws
            // PropertySetterException during construction.
            ValueCondition = condition;
		}

		protected ListOption(SerializationInfo info, StreamingContext context) : base( info, context )
		{
			this.Type = typeof ( ListOption ).Name;
			// After deserialization this defaults ValueCondition to Equal only when none was
			// stored in the serialized properties.
			if( ValueCondition == null )
			{
				ValueCondition = PropertyValues.ValueConditions.Equal;
			}
		}

		public string Value
		{
			get { return this[PropertyNames.Value] as string; }
			set { this[PropertyNames.Value] = value; }
		}

		public string[] SeperatedValues
		{
			get
			{
				// With no separator the whole Value, even null, becomes a single element; for
				// example Value "a;b" with separator " ; " splits on ';' into "a" and "b".
				if( string.IsNullOrEmpty( ValueSeperator ) )
				{
					return new[] { Value };
				}
				return Value.Split( ValueSeperator.Trim()[0] );
			}
		}

		public string ValueCondition
		{
			get {
				return this[PropertyNames.ValueCondition] as string;
			}
			set
			{
				// The match is exact and case-sensitive, so "equal" and null are both rejected.
				if( !PropertyValues.ValueConditions.GetAllConstants().Any( c => c == value ) )
				{
					throw new PropertySetterException( () => ValueCondition, value );
				}
				this[PropertyNames.ValueCondition] = value;
			}
		}

		private string ValueSeperator
		{
			get
			{
				return this[PropertyNames.ValueSeperator] as string;
			}
		}

		public IEnumerable<KeyValuePair<string, object>> ValueList
		{
			get
			{
				// Contains rather than StartsWith is used, so a key matches wherever the prefix
				// occurs in it. For example, setting item "x" when SelectionTypeId is "T" stores
				// key "T.x", and the getter returns "T.x" with the prefix included.
				return ((IReadOnlyDictionary<string, object>)GetPropertyDictionary())
					.Where(n => n.Key.Contains(SelectionTypeId + "."));
			}
			set
			{
				foreach (var item in value)
				{
					this[SelectionTypeId + "." + item.Key] = item.Value;
				}
			}
		}
	}
}
