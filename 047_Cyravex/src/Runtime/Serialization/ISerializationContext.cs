namespace Cyravex.Runtime.Serialization;

/// <summary>
/// Defines a context for serializing data.
/// </summary>
public interface ISerializationContext
{
	/// <summary>
	/// Serializes an instance of type <paramref name="type"/>.
	/// </summary>
	/// <param name="type">The type of data to serialize.</param>
	void Write(Type type);

	/// <summary>
	/// Serializes the <paramref name="value"/>.
	/// </summary>
	/// <param name="value">The value of data to serialize.</param>
	void Write(bool value);

	/// <summary>
	/// Serializes the <paramref name="value"/>.
	/// </summary>
	/// <param name="value">The value of data to serialize.</param>
	void Write(int value);

	/// <summary>
	/// Serializes the <paramref name="value"/>.
	/// </summary>
	/// <param name="value">The value of data to serialize.</param>
	void Write(long value);

	/// <summary>
	/// Serializes the <paramref name="value"/>.
	/// </summary>
	/// <param name="value">The value of data to serialize.</param>
	void Write(Guid value);

	/// <summary>
	/// Serializes the <paramref name="value"/>.
	/// </summary>
	/// <param name="value">The value of data to serialize.</param>
	void Write(double value);

	/// <summary>
	/// Serializes the <paramref name="value"/>.
	/// </summary>
	/// <param name="value">The value of data to serialize.</param>
	void Write(DateTime value);

	/// <summary>
	/// Serializes the <paramref name="value"/>.
	/// </summary>
	/// <param name="value">The value of data to serialize.</param>
	void Write(byte[] value);

	/// <summary>
	/// Serializes the <paramref name="value"/>.
	/// </summary>
	/// <param name="value">The value of data to serialize.</param>
	void Write<TEnum>(TEnum value)
		where TEnum : Enum;

	/// <summary>
	/// Serializes the <paramref name="value"/>.
	/// </summary>
	/// <param name="value">The value of data to serialize.</param>
	void Write(string value);
	/// <summary>
	/// Serializes a property collection whose keys are strings and whose values are untyped
	/// objects, so each value's type must be one this context can write.
	/// </summary>
	void WriteProperties(IKeyValueContainer<string, object> container);
	/// <summary>
	/// Serializes a typed property collection, where the key and value types are fixed by the
	/// generic arguments rather than by the runtime type of each value.
	/// </summary>
	void WriteProperties<TKey, TValue>(KeyValueContainer<TKey, TValue> container);
	/// <summary>
	/// Serializes a reference to another object that can serialize itself in the same way, rather
	/// than treating it as a plain value.
	/// </summary>
	void WriteReference(IBinarySerializable value);
}
