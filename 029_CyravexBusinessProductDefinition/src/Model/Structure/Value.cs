/*
 * Holds a product-definition value as a plain string, a list of option values or a single option
 * value, and binary-serializes it by writing the string, the single option reference, a count and
 * then one reference per list entry. Deserialization runs in two passes: the context constructor
 * reads the string and collects reference ids, and DeserializeReferences later resolves those ids
 * into objects. Equality operators match a string against either the string or the names of list
 * entries, so a list-backed value can equal several different strings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Cyravex.Business.ProductDefinition.Converter;
using Cyravex.Business.ProductDefinition.Model.Article;
using Cyravex.Graph;
using Cyravex.Runtime.Serialization;

namespace Cyravex.Business.ProductDefinition.Model.Structure;

[TypeConverter(typeof(CustomValueConverter))]
public class Value : IBinarySerializable
{
	//used to hold count during deserialization before actual deserialization of references
	private readonly int _deserializedCount;

	public Value(string stringValue)
	{
		StringValue = stringValue;
	}

	public Value(List<OptionValue> value)
	{
		ListValue = value;
	}

	public Value(OptionValue value)
	{
		OptionValue = value;
	}

	/// <summary>
	/// Reads fields in the same order Serialize writes them; when the count is zero ListValue stays
	/// null, so an empty list comes back as null.
	/// </summary>
	public Value(IDeserializationContext context)
	{
		StringValue = context.ReadString();
		context.ReadAndPushReferenceId<OptionValue>();
		_deserializedCount = context.ReadInt();
		if (_deserializedCount > 0)
		{
			ListValue = new List<OptionValue>(_deserializedCount);
		}
		for (var i = 0; i < _deserializedCount; i++)
		{
			context.ReadAndPushReferenceId<OptionValue>();
		}
	}

	public List<OptionValue> ListValue { get; set; }

	public OptionValue OptionValue { get; set; }

	public string StringValue { get; set; }

	/// <summary>
	/// Must run after the deserializing constructor, since it consumes the ids that constructor
	/// pushed: one for OptionValue, then one per list entry.
	/// </summary>
	public void DeserializeReferences(IDeserializationContext context)
	{
		OptionValue = context.ReadReference<OptionValue>(context.PopReferenceId());
		for (var i = 0; i < _deserializedCount; i++)
		{
			ListValue.Add(context.ReadReference<OptionValue>(context.PopReferenceId()));
		}
	}

	public override bool Equals(object obj)
	{
		if (obj is null)
		{
			return false;
		}
		if (ReferenceEquals(this, obj))
		{
			return true;
		}
		// Requires the exact same runtime type, so a subclass instance never equals a base
		// instance here.
		return obj.GetType() == GetType() && Equals((Value)obj);
	}

	/// <summary>
	/// Uses only StringValue and ListValue, the same members the protected Equals compares; list
	/// entries fold as h*31 xor item hash.
	/// </summary>
	public override int GetHashCode() => ((StringValue != null ? StringValue.GetHashCode() : 0) * 397) ^ (ListValue != null ? ListValue.Aggregate(0, (h, v) => (h * 31) ^ (v != null ? v.GetHashCode() : 0)) : 0);

	#region Equality checker

	/// <summary>
	/// Both null gives true. With no string, matching falls back to entry names, e.g. a list of
	/// options named "A" and "B" equals "B".
	/// </summary>
	public static bool operator ==(Value value1, string value2)
	{
		if (ReferenceEquals(value1, value2))
		{
			return true;
		}
		if (value1 is null || value2 is null)
		{
			return false;
		}
		if (value1.StringValue != null)
		{
			return value1.StringValue == value2;
		}
		return value1.ListValue != null && value1.ListValue.Any(val => val.Name == value2);
	}

	public static bool operator ==(string value1, Value value2)
	{
		if (ReferenceEquals(value1, value2))
		{
			return true;
		}
		if (value1 is null || value2 is null)
		{
			return false;
		}
		if (value2.StringValue != null)
		{
			return value2.StringValue == value1;
		}
		return value2.ListValue != null && value2.ListValue.Any(val => val.Name == value1);
	}

	/// <summary>
	/// A string on one side is matched against the other side's entry names. Without strings, a
	/// null list equals only another null list with equal OptionValue, two empty lists are equal,
	/// and otherwise entries are compared in order.
	/// </summary>
	public static bool operator ==(Value value1, Value value2)
	{
		if (ReferenceEquals(value1, value2))
		{
			return true;
		}
		if (value1 is null || value2 is null)
		{
			return false;
		}
		// both are strings
		if (value1.StringValue != null && value2.StringValue != null)
		{
			return value1.StringValue == value2.StringValue;
		}
		//compare string value to OptionValue list
		if (value1.StringValue != null && value2.StringValue == null)
		{
			return value2.ListValue != null && value2.ListValue.Any(val => val.Name == value1.StringValue);
		}
		//compare OptionValue list to string value
		if (value1.StringValue == null && value2.StringValue != null)
		{
			return value1.ListValue != null && value1.ListValue.Any(val => val.Name == value2.StringValue);

		}
		//compare OptionValue lists
		if (value1.StringValue == null && value2.StringValue == null)
		{
			if (value1.ListValue == null || value2.ListValue == null)
			{
				return value1.ListValue == value2.ListValue && object.Equals(value1.OptionValue, value2.OptionValue);
			}
			if (value1.ListValue.Count == 0 && value2.ListValue.Count == 0)
			{
				return true;
			}
			return value1.ListValue.SequenceEqual(value2.ListValue);
		}
		return false;
	}

	#endregion Equality checker

	#region implicit converter

	/// <summary>
	/// A null Value converts to an empty string, but a list-backed value converts to its
	/// StringValue, which may be null.
	/// </summary>
	public static implicit operator string(Value value)
	{
		if (value is null)
		{
			value = new Value(string.Empty);
		}
		return value.StringValue;
	}

	public static implicit operator Value(string value)
	{
		return new Value(value);
	}

	public static implicit operator Value(List<OptionValue> value)
	{
		return new Value(value);
	}

	public static implicit operator Value(OptionValue value)
	{
		return new Value(value);
	}
	#endregion implicit converter

	#region Unequality checker
	public static bool operator !=(Value value1, string value2)
	{
		return !(value1 == value2);
	}

	public static bool operator !=(string value1, Value value2)
	{
		return !(value1 == value2);
	}

	public static bool operator !=(Value value1, Value value2)
	{
		return !(value1 == value2);
	}
	#endregion Unequality checker

	#region serialize

	public void Serialize(ISerializationContext context)
	{
		context.Write(StringValue);
		context.WriteReference(OptionValue);
		context.Write((ListValue == null) ? (0) : (ListValue.Count));
		if (ListValue != null)
		{
			foreach (var item in ListValue)
			{
				context.WriteReference(item);
			}
		}
	}

	#endregion serialize

	#region helper
	/// <summary>
	/// Returns the following:
	/// StringValue != null = StringValue
	/// else list of strings separated by ';' or an empty string
	/// </summary>
	/// <returns>String represenation of Value</returns>
	public override string ToString()
	{
		if (StringValue != null)
		{
			return StringValue;
		}
		if (ListValue != null && ListValue.Count > 0)
		{
			return ListValue.Select(GetListValueText).Aggregate((a, b) => a + ";" + b);
		}
		return string.Empty;
	}

	/// <summary>
	/// String comparison is ordinal; lists are compared element by element with OptionValue's
	/// Equals, and OptionValue itself is not compared.
	/// </summary>
	protected bool Equals(Value other)
	{
		if (!string.Equals(StringValue, other.StringValue))
		{
			return false;
		}
		if (ListValue == null && other.ListValue == null)
		{
			return true;
		}
		if (ListValue == null || other.ListValue == null)
		{
			return false;
		}
		return ListValue.SequenceEqual(other.ListValue);
	}

	/// <summary>
	/// For article options, First throws if no Article is reachable through a composition edge.
	/// </summary>
	private static string GetListValueText(OptionValue optionValue)
	{
		//display Mlfb
		if (optionValue is OptionListValue)
		{
			return ((OptionListValue)optionValue).Value;
		}
		if (optionValue is ArticleOptionValue)
		{
			return ((ArticleOptionValue)optionValue)
				.GetOutgoingEdges(AggregationType.Composition)
				.Select(e => e.Target)
				.OfType<Model.Article.Article>()
				.First()
				.DefaultMlfb;
		}
		return optionValue.Name;
	}

	#endregion helper
}
