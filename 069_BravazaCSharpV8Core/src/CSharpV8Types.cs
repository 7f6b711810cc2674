/*
 * Declares structs and enums passed by value or pointer to the native library. Their layouts,
 * field order and enum values must match the native declarations exactly.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace Bravaza.CSharpV8.Core;

[StructLayout(LayoutKind.Sequential)]
public unsafe struct CSharpV8CallInfoInternal
{
    /// <summary>
    /// Fixes the size of both inline arrays. At most 16 arguments fit, and Length gives how many
    /// are in use.
    /// </summary>
    public const int MaxArgs = 16;

    public void* Info;
    public CSharpV8EngineInternal* Engine;
    /// <summary>
    /// Each argument is a raw 64-bit value, read according to the type code at the same index in
    /// ArgumentTypes.
    /// </summary>
    public fixed long ArgumentValues[MaxArgs];
    public fixed int ArgumentTypes[MaxArgs];
    public int Length;
}

/// <summary>
/// Stored as short to match the native field width.
/// </summary>
public enum CSharpV8DataType : short
{
    Null        = 0,
    Bool        = 1,
    Number      = 2,
    String      = 3,
    TypedArray  = 4,
    ScriptObject = 5,
    HostObject  = 6,
    Promise     = 7
}

[StructLayout(LayoutKind.Sequential)]
internal struct CSharpV8ResolvedModule
{
    public unsafe byte* Name;
    public unsafe byte* Content;
}

public enum CSharpV8SubDataType : short
{
    None,
    Int8Array,
    Uint8Array,
    Uint8ClampedArray,
    Int16Array,
    Uint16Array,
    Int32Array,
    Uint32Array,
    BigInt64Array,
    BigUint64Array,
    Float16Array,
    Float32Array,
    Float64Array
}

public struct CSharpV8TypeInfo
{
    public CSharpV8DataType DataType;
    public CSharpV8SubDataType SubDataType;
}

/// <summary>
/// All members share offset 0, so one 8-byte slot holds a single value, read according to separate
/// type info.
/// </summary>
[StructLayout(LayoutKind.Explicit)]
internal unsafe struct CSharpV8Variant
{
    [FieldOffset(0)]
    public char* StringValue;

    [FieldOffset(0)]
    public long LongValue;

    [FieldOffset(0)]
    public double DoubleValue;

    [FieldOffset(0)]
    public nint ObjectValue;

    [FieldOffset(0)]
    public void* ArrayValue;
}

/// <summary>
/// The first 8 bytes hold the value. Offset 8 is shared by ObjectValue and Length, so only one of
/// them is meaningful at a time.
/// </summary>
[StructLayout(LayoutKind.Explicit)]
internal unsafe struct CSharpV8VariantLength
{
    [FieldOffset(0)]
    public void* ArrayValue;

    [FieldOffset(0)]
    public char* StringValue;

    [FieldOffset(0)]
    public long LongValue;

    [FieldOffset(0)]
    public double DoubleValue;

    [FieldOffset(8)]
    public nint ObjectValue;

    [FieldOffset(8)]
    public long Length;
}
