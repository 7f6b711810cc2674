/*
 * Pairs one cable connection type with the ConnectionValidationResult for that connection. It
 * provides cloning, value equality and ISerializable support under the keys "Type" and
 * "ConnValidationResult". An absent key leaves its property at its default. A key whose stored
 * value is null raises a SerializationException.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Shared.Common.DomainModel.Commons;

namespace Shared.Cable.DomainModel;

/// <summary>
/// Represents the validation result for exactly one connection.
/// </summary>
[Serializable]
public class ConnValidationResult4OneConn : EqualityComparerBase<ConnValidationResult4OneConn>,  Common.DomainModel.ICloneable<ConnValidationResult4OneConn>, ISerializable
{
	/// <summary>
	/// Gets the type.
	/// </summary>
	public CableConnectionType Type { get; }

	/// <summary>
	/// Gets the conn validation result.
	/// </summary>
	public ConnectionValidationResult ConnValidationResult { get; }
		
	/// <summary>
	/// Initializes a new instance of the <see cref="ConnValidationResult4OneConn"/> class.
	/// </summary>
	/// <param name="type">The type.</param>
	/// <param name="connValidationResult">The conn validation result.</param>
	public ConnValidationResult4OneConn(CableConnectionType type, ConnectionValidationResult connValidationResult)
	{
		Type = type;
		ConnValidationResult = connValidationResult;
	}

	/// <inheritdoc />
	protected ConnValidationResult4OneConn(SerializationInfo info, StreamingContext context)
	{
		if (info == null)
		{
			throw new ArgumentNullException("info", "SerializationInfo is null!");
		}
		var enumerator = info.GetEnumerator();
		while (enumerator.MoveNext())
		{
			var entry = enumerator.Current;
			switch (entry.Name)
			{
				case "Type":
					// Casting to the nullable type lets a null entry reach the ?? check and raise
					// a SerializationException, instead of failing while unboxing.
					var storedType = (CableConnectionType?) info.GetValue("Type", typeof(CableConnectionType));
					Type = storedType ?? throw new SerializationException("Type");
					break;
					
				case "ConnValidationResult":
					var storedResult = (ConnectionValidationResult)info.GetValue("ConnValidationResult", typeof(ConnectionValidationResult));
					// A null stored result is rejected here, but an entirely absent key skips this
					// case and leaves ConnValidationResult null.
					ConnValidationResult = storedResult ?? throw new SerializationException("ConnValidationResult");
					break;
			}
		}
	}

	/// <inheritdoc />
	public ConnValidationResult4OneConn Clone()
	{
		// The type is copied as a value, while the result is cloned so the copy shares no mutable
		// state.
		return new ConnValidationResult4OneConn(Type, ConnValidationResult.Clone());
	}

	/// <inheritdoc />
	public override bool Equals(object obj)
	{
		if (ReferenceEquals(this, obj))
			return true;

		if (obj == null)
			return false;

		if (!(obj is ConnValidationResult4OneConn other))
			return false;

		if (Type != other.Type)
			return false;

		if (!EqualityComparer<ConnectionValidationResult>.Default.Equals(ConnValidationResult, other.ConnValidationResult))
			return false;

		return true;
	}

	/// <inheritdoc />
	public override int GetHashCode()
	{
		// Combines the same two parts that Equals compares, so equal instances hash alike.
		return HashCode.Combine(
			Type, 
			ConnValidationResult);
	}

	/// <inheritdoc />
	public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		if (info == null)
		{
			throw new ArgumentNullException("info", "serialization info is null");
		}
		info.AddValue("Type", Type, typeof(CableConnectionType));
		// The runtime type of the result is recorded, so a derived result type is written as that
		// type; this call needs a non-null ConnValidationResult.
		info.AddValue("ConnValidationResult", ConnValidationResult, ConnValidationResult.GetType());
	}
}
