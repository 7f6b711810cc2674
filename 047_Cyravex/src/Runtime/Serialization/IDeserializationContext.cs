namespace Cyravex.Runtime.Serialization;

/// <summary>
/// Defines a context for reading data that an <see cref="ISerializationContext" /> wrote, in the same order.
/// References between objects are read in two steps: a constructor reads a reference id and pushes it
/// (<see cref="ReadAndPushReferenceId{T}" />); once all objects are built, DeserializeReferences pops the ids
/// in the order they were pushed and resolves them (<see cref="ReadReference{T}" />).
/// </summary>
public interface IDeserializationContext
{
	Type ReadType();

	bool ReadBool();

	int ReadInt();

	long ReadLong();

	Guid ReadGuid();

	double ReadDouble();

	DateTime ReadDateTime();

	byte[] ReadBytes();

	TEnum ReadEnum<TEnum>()
		where TEnum : Enum;

	string ReadString();

	/// <summary>
	/// Reads a property collection written by <see cref="ISerializationContext.WriteProperties(IKeyValueContainer{string, object})" /> into <paramref name="container" />.
	/// </summary>
	void ReadProperties(IKeyValueContainer<string, object> container);

	/// <summary>
	/// Reads the id of a reference written by <see cref="ISerializationContext.WriteReference" />, keeps it for <see cref="PopReferenceId" /> and returns it.
	/// </summary>
	int ReadAndPushReferenceId<T>();

	/// <summary>
	/// Takes the oldest reference id kept by <see cref="ReadAndPushReferenceId{T}" />.
	/// </summary>
	int PopReferenceId();

	/// <summary>
	/// Returns the object that was deserialized under <paramref name="referenceId" />, or the default of
	/// <typeparamref name="T" /> for a null reference.
	/// </summary>
	T ReadReference<T>(int referenceId);
}
