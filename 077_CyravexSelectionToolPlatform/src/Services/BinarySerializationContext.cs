// Missing from the first commit: the binary writer behind 047's ISerializationContext (nothing implemented it); objects that write themselves (IBinarySerializable) go into one stream with their references.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Cyravex.Runtime.Serialization;

namespace Cyravex.SelectionTool.Platform.Services;

/// <summary>
/// Writes objects that serialize themselves. Each object is written as a marker, its type, its reference id
/// and what its <see cref="IBinarySerializable.Serialize" /> writes; an object that is referenced
/// (<see cref="WriteReference" />) and not written yet is written after the others, so that every reference
/// in the stream can be resolved when it is read back (<see cref="BinaryDeserializationContext" />).
/// </summary>
public class BinarySerializationContext : ISerializationContext, IDisposable
{
    private readonly BinaryWriter _writer;
    private readonly Dictionary<IBinarySerializable, int> _ids = new(ReferenceEqualityComparer.Instance);
    private readonly Queue<IBinarySerializable> _pending = new();

    public BinarySerializationContext(Stream stream)
    {
        _writer = new BinaryWriter(stream, Encoding.UTF8, leaveOpen: true);
    }

    /// <summary>
    /// Writes the objects and every object that they reference, and returns the bytes.
    /// </summary>
    public static byte[] Serialize(params IBinarySerializable[] objects)
    {
        using var stream = new MemoryStream();
        using (var context = new BinarySerializationContext(stream))
        {
            context.WriteObjects(objects);
        }

        return stream.ToArray();
    }

    /// <summary>
    /// Writes the objects, then the objects that they reference, and closes the stream of objects.
    /// </summary>
    public void WriteObjects(IEnumerable<IBinarySerializable> objects)
    {
        foreach (var value in objects)
        {
            GetOrAddId(value);
        }

        while (_pending.Count > 0)
        {
            var value = _pending.Dequeue();
            _writer.Write(true);
            Write(value.GetType());
            _writer.Write(_ids[value]);
            value.Serialize(this);
        }

        _writer.Write(false);
        _writer.Flush();
    }

    public void Write(Type type)
    {
        Write(type?.AssemblyQualifiedName);
    }

    public void Write(bool value) => _writer.Write(value);

    public void Write(int value) => _writer.Write(value);

    public void Write(long value) => _writer.Write(value);

    public void Write(Guid value) => _writer.Write(value.ToByteArray());

    public void Write(double value) => _writer.Write(value);

    public void Write(DateTime value) => _writer.Write(value.ToBinary());

    public void Write(byte[] value)
    {
        if (value == null)
        {
            _writer.Write(-1);
            return;
        }

        _writer.Write(value.Length);
        _writer.Write(value);
    }

    public void Write<TEnum>(TEnum value)
        where TEnum : Enum
    {
        _writer.Write(Convert.ToInt64(value));
    }

    public void Write(string value)
    {
        _writer.Write(value != null);
        if (value != null)
        {
            _writer.Write(value);
        }
    }

    public void WriteProperties(IKeyValueContainer<string, object> container)
    {
        var properties = container.GetPropertyDictionary();
        _writer.Write(properties.Count);
        foreach (var property in properties)
        {
            Write(property.Key);
            WriteValue(property.Value);
        }
    }

    public void WriteProperties<TKey, TValue>(KeyValueContainer<TKey, TValue> container)
    {
        var properties = container.GetPropertyDictionary();
        _writer.Write(properties.Count);
        foreach (var property in properties)
        {
            WriteValue(property.Key);
            WriteValue(property.Value);
        }
    }

    public void WriteReference(IBinarySerializable value)
    {
        _writer.Write(value == null ? 0 : GetOrAddId(value));
    }

    public void Dispose()
    {
        _writer.Dispose();
    }

    private int GetOrAddId(IBinarySerializable value)
    {
        if (!_ids.TryGetValue(value, out var id))
        {
            id = _ids.Count + 1;
            _ids.Add(value, id);
            _pending.Enqueue(value);
        }

        return id;
    }

    /// <summary>
    /// An untyped value: a code for its kind, then the value. Only the kinds below can be written.
    /// </summary>
    private void WriteValue(object value)
    {
        switch (value)
        {
            case null:
                _writer.Write((byte)BinaryValueKind.Null);
                break;
            case string text:
                _writer.Write((byte)BinaryValueKind.String);
                _writer.Write(text);
                break;
            case bool flag:
                _writer.Write((byte)BinaryValueKind.Bool);
                _writer.Write(flag);
                break;
            case int number:
                _writer.Write((byte)BinaryValueKind.Int);
                _writer.Write(number);
                break;
            case long number:
                _writer.Write((byte)BinaryValueKind.Long);
                _writer.Write(number);
                break;
            case double number:
                _writer.Write((byte)BinaryValueKind.Double);
                _writer.Write(number);
                break;
            case decimal number:
                _writer.Write((byte)BinaryValueKind.Decimal);
                _writer.Write(number);
                break;
            case Guid guid:
                _writer.Write((byte)BinaryValueKind.Guid);
                Write(guid);
                break;
            case DateTime dateTime:
                _writer.Write((byte)BinaryValueKind.DateTime);
                Write(dateTime);
                break;
            case byte[] bytes:
                _writer.Write((byte)BinaryValueKind.Bytes);
                Write(bytes);
                break;
            case Enum enumValue:
                _writer.Write((byte)BinaryValueKind.Enum);
                Write(enumValue.GetType());
                _writer.Write(Convert.ToInt64(enumValue));
                break;
            case IBinarySerializable reference:
                _writer.Write((byte)BinaryValueKind.Reference);
                WriteReference(reference);
                break;
            default:
                throw new NotSupportedException($"A property value of type {value.GetType()} can't be written.");
        }
    }
}

/// <summary>
/// The kinds of untyped property values in the binary stream.
/// </summary>
internal enum BinaryValueKind : byte
{
    Null,
    String,
    Bool,
    Int,
    Long,
    Double,
    Decimal,
    Guid,
    DateTime,
    Bytes,
    Enum,
    Reference
}
