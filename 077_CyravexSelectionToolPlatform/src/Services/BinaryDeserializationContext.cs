// Missing from the first commit: the binary reader behind 047's IDeserializationContext (nothing implemented it); it reads back what BinarySerializationContext wrote.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using Cyravex.Runtime.Serialization;

namespace Cyravex.SelectionTool.Platform.Services;

/// <summary>
/// Reads the objects of a stream written by <see cref="BinarySerializationContext" />: each object is built by
/// its constructor that takes an <see cref="IDeserializationContext" />; once all exist, each object's
/// DeserializeReferences(IDeserializationContext), where it has one, resolves the reference ids that its
/// constructor pushed, in the order they were pushed.
/// </summary>
public class BinaryDeserializationContext : IDeserializationContext, IDisposable
{
    /// <summary>
    /// Every Read method advances this one reader, so each object's constructor must read its
    /// fields in exactly the order its Serialize wrote them.
    /// </summary>
    private readonly BinaryReader _reader;
    /// <summary>
    /// Maps each reference id to its built object; the writer numbers objects from 1, and a
    /// repeated id makes Add throw.
    /// </summary>
    private readonly Dictionary<int, object> _objects = new();
    /// <summary>
    /// Ids pushed by the constructors, first in first out, and popped again in
    /// DeserializeReferences.
    /// </summary>
    private readonly Queue<int> _referenceIds = new();
    private readonly List<(IKeyValueContainer<string, object> Container, string Key, int Id)> _propertyReferences = new();

    public BinaryDeserializationContext(Stream stream)
    {
        // leaveOpen keeps the caller's stream open after Dispose.
        _reader = new BinaryReader(stream, Encoding.UTF8, leaveOpen: true);
    }

    /// <summary>
    /// Reads all objects of the bytes; the objects that were handed to the writer come first.
    /// </summary>
    public static IList<object> Deserialize(byte[] data)
    {
        using var stream = new MemoryStream(data);
        using var context = new BinaryDeserializationContext(stream);
        return context.ReadObjects();
    }

    public IList<object> ReadObjects()
    {
        var objects = new List<object>();
        // Each object starts with a true marker; the writer ends the list with false.
        while (_reader.ReadBoolean())
        {
            var type = ReadType() ?? throw new SerializationException("An object without a type can't be read.");
            var id = _reader.ReadInt32();
            // The constructor may be non-public and gets this context, from which it reads its own
            // data.
            var value = Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, [this], null);
            _objects.Add(id, value);
            objects.Add(value);
        }

        // These run only after the loop, because a property may reference an object written later,
        // such as id 3 referenced by object 1.
        foreach (var (container, key, id) in _propertyReferences)
        {
            container[key] = ReadReference<object>(id);
        }

        // Constructors pushed ids in stream order and this loop pops them in the same order, so
        // each object gets back the ids it pushed.
        foreach (var value in objects)
        {
            var method = value.GetType().GetMethod("DeserializeReferences", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, [typeof(IDeserializationContext)]);
            method?.Invoke(value, [this]);
        }

        return objects;
    }

    public Type ReadType()
    {
        var name = ReadString();
        // A null name, written for a null type, gives null; a name that doesn't resolve throws.
        return name == null ? null : Type.GetType(name, throwOnError: true);
    }

    public bool ReadBool() => _reader.ReadBoolean();

    public int ReadInt() => _reader.ReadInt32();

    public long ReadLong() => _reader.ReadInt64();

    /// <summary>
    /// 16 bytes, the layout of Guid.ToByteArray on the writing side.
    /// </summary>
    public Guid ReadGuid() => new(_reader.ReadBytes(16));

    public double ReadDouble() => _reader.ReadDouble();

    public DateTime ReadDateTime() => DateTime.FromBinary(_reader.ReadInt64());

    public byte[] ReadBytes()
    {
        var length = _reader.ReadInt32();
        // A length of -1 stands for a null array.
        return length < 0 ? null : _reader.ReadBytes(length);
    }

    public TEnum ReadEnum<TEnum>()
        where TEnum : Enum
    {
        // Enums are always stored as Int64, whatever their underlying type.
        return (TEnum)Enum.ToObject(typeof(TEnum), _reader.ReadInt64());
    }

    public string ReadString()
    {
        // A false flag means a null string; otherwise a length-prefixed UTF-8 string follows.
        return _reader.ReadBoolean() ? _reader.ReadString() : null;
    }

    public void ReadProperties(IKeyValueContainer<string, object> container)
    {
        var count = _reader.ReadInt32();
        for (var i = 0; i < count; i++)
        {
            var key = ReadString();
            // One byte gives the kind of the value that follows.
            var kind = (BinaryValueKind)_reader.ReadByte();
            if (kind == BinaryValueKind.Reference)
            {
                // The referenced object may come later in the stream: it is set once all objects exist.
                _propertyReferences.Add((container, key, _reader.ReadInt32()));
                continue;
            }

            // For example, a Bool kind is followed by one byte, which is read back as true or
            // false.
            container[key] = ReadValue(kind);
        }
    }

    public int ReadAndPushReferenceId<T>()
    {
        var id = _reader.ReadInt32();
        _referenceIds.Enqueue(id);
        return id;
    }

    public int PopReferenceId()
    {
        // Dequeue throws when more ids are popped than were pushed.
        return _referenceIds.Dequeue();
    }

    public T ReadReference<T>(int referenceId)
    {
        // 0 is what the writer writes for a null reference.
        if (referenceId == 0)
        {
            return default;
        }

        if (!_objects.TryGetValue(referenceId, out var value))
        {
            throw new SerializationException($"The stream holds no object with the reference id {referenceId}.");
        }

        // An object of another type makes this cast throw.
        return (T)value;
    }

    public void Dispose()
    {
        _reader.Dispose();
    }

    private object ReadValue(BinaryValueKind kind)
    {
        // The kind codes mirror the writer's WriteValue; Reference never reaches here because
        // ReadProperties defers it.
        return kind switch
        {
            BinaryValueKind.Null => null,
            BinaryValueKind.String => _reader.ReadString(),
            BinaryValueKind.Bool => _reader.ReadBoolean(),
            BinaryValueKind.Int => _reader.ReadInt32(),
            BinaryValueKind.Long => _reader.ReadInt64(),
            BinaryValueKind.Double => _reader.ReadDouble(),
            BinaryValueKind.Decimal => _reader.ReadDecimal(),
            BinaryValueKind.Guid => ReadGuid(),
            BinaryValueKind.DateTime => ReadDateTime(),
            BinaryValueKind.Bytes => ReadBytes(),
            BinaryValueKind.Enum => Enum.ToObject(ReadType(), _reader.ReadInt64()),
            _ => throw new SerializationException($"Unknown value kind {kind} in the stream.")
        };
    }
}
