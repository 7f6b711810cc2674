using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;

namespace Bravaza.CSharpV8.Core
{
  /// <summary>
  /// This is the call information when executing a JavaScript function.
  /// It contains the current context object as well as the parameters with which
  /// the function is called.
  /// </summary>
  public readonly unsafe struct CSharpV8CallInfo
  {
    /// <summary>
    /// Strings of up to 64 chars go through the small cache. Strings of up to 4096 chars are copied
    /// onto the stack and go through the large cache, which costs at most 8 KB of stack, since a
    /// char is two bytes. Anything longer is allocated directly.
    /// </summary>
    private const int _maxStackShortStringLength = 64;
    /// <summary>
    /// This bound is also passed to the shared cache, so raising it changes both the stack buffer
    /// size and what the cache accepts.
    /// </summary>
    private const int _maxStackLargeStringLength = 4096;
    /// <summary>
    /// Shared cache for strings and numbers.
    /// </summary>
    private static readonly CSharpV8StringCache _stringCache = new CSharpV8StringCache(1024 * 1024, _maxStackLargeStringLength);
    /// <summary>
    /// The low level data structure for all call information operations.
    /// </summary>
    private readonly CSharpV8CallInfoInternal* _info;

    /// <summary>
    /// Returns the amount of arguments in this call information.
    /// </summary>
    public int Count => _info->Length;

    /// <summary>
    /// Constructs a new instance of call information.
    /// </summary>
    /// <param name="info">The low level data structure for all call information operations.</param>
    public CSharpV8CallInfo(CSharpV8CallInfoInternal* info)
    {
      // The struct only stores the pointer, so every copy of it reads and writes the same call.
      _info = info;
    }

    /// <summary>
    /// Retrieves the given argument as bool.
    /// </summary>
    /// <param name="index">The derterministic index.</param>
    /// <returns>A boolean representing the value, false if they index is outside the bounds of the arguments.</returns>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public bool GetBooleanArgument(int index)
    {
      // The native side reports the flag as an integer, and any nonzero value is true.
      return CSharpV8Library.CSharpV8CallInfo_GetBooleanArgument(_info, index) != 0;
    }

    /// <summary>
    /// Retrieves the given argument as double.
    /// </summary>
    /// <param name="index">The derterministic index.</param>
    /// <returns>A double representing the value.</returns>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public double GetNumberArgument(int index)
    {
      return CSharpV8Library.CSharpV8CallInfo_GetNumberArgument(_info, index);
    }

    /// <summary>
    /// Retrieves the given argument as a host object.
    /// We do not handle host object lifetime issues.
    /// It depends on the caller to create this.
    /// We guarantee dereferencing of the <see cref="GCHandle"/>
    /// that has been allocated by the caller though.
    /// </summary>
    /// <param name="index">The deterministic index.</param>
    /// <returns>A host object if the underlying handle represents such object, null otherwise.</returns>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public object GetHostObjectArgument(int index)
    {
      return CSharpV8Library.CSharpV8CallInfo_GetHostObjectArgument(_info, index);
    }

    /// <summary>
    /// Retrieves the given argument as a cached string.
    /// </summary>
    /// <param name="index">The deterministic index.</param>
    /// <returns>A string representing the value, an empty string for an empty value and null if no value is available.</returns>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [SkipLocalsInit]
    public string GetStringArgument(int index)
    {
      // The length is fetched first so that negative and zero lengths return without copying
      // anything.
      var length = CSharpV8Library.CSharpV8CallInfo_GetStringArgumentLength(_info, index);

      if (length < 0)
      {
        return null;
      }

      if (length == 0)
      {
        // An empty value yields the literal "", so it never touches the cache or the native copy.
        return "";
      }

      if (length <= _maxStackShortStringLength)
      {
        // The stack buffer holds exactly length chars. Only the cached string, which is a separate
        // managed object, outlives this frame.
        var data = stackalloc char[length];
        CSharpV8Library.CSharpV8CallInfo_GetStringArgument(_info, index, data, length);
        var span = new ReadOnlySpan<char>(data, length);
        return _stringCache.GetOrAddSmall(span);
      }

      if (length <= _maxStackLargeStringLength)
      {
        var data = stackalloc char[length];
        CSharpV8Library.CSharpV8CallInfo_GetStringArgument(_info, index, data, length);
        var span = new ReadOnlySpan<char>(data, length);
        return _stringCache.GetOrAddLarge(span);
      }

      // string.Create needs its state up front, so the native handle, the index and the length are
      // packed into three stack slots and passed as one pointer. CreateString runs inside
      // string.Create before this method returns, so the stack memory is still live when it is
      // read. The callback is static, so no closure is allocated.
      nint* rawState = stackalloc nint[3];
      rawState[0] = (nint)_info;
      rawState[1] = index;
      rawState[2] = length;
      // Strings longer than 4096 chars skip the cache. They are copied straight into the buffer of
      // the new string, so no intermediate copy is made.
      return string.Create(length, (nint)rawState, CreateString);
    }

    /// <summary>
    /// Retrieves the given argument as a string.
    /// This does not retained memory, so the length that is returned
    /// tells the caller how big the array should be to fill the whole string.
    /// If no memory was allocated the returned length will be -1.
    /// </summary>
    /// <param name="index">The deterministic index.</param>
    /// <param name="target">The target memory.</param>
    /// <returns>The wanted length, -1 if no value is available.</returns>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public int GetCharSpanArgument(int index, Span<char> target)
    {
      var length = CSharpV8Library.CSharpV8CallInfo_GetStringArgumentLength(_info, index);

      // A negative length means there is no value. Zero means an empty string, and nothing is
      // copied. A length larger than the target also copies nothing and returns the needed size.
      // For example, a 10-char target and a 25-char argument give 25, with the target untouched.
      if (length <= 0 || length > target.Length)
      {
        return length;
      }

      fixed (char* pTarget = &target.GetPinnableReference())
      {
        // The target capacity is passed here, not the string length, and it is at least the string
        // length at this point.
        CSharpV8Library.CSharpV8CallInfo_GetStringArgument(_info, index, pTarget, target.Length);
      }

      return length;
    }

    /// <summary>
    /// Retrieves the given argument as a cached script object.
    /// </summary>
    /// <param name="index">The deterministic index.</param>
    /// <returns>A string representing the value, null if no value is available.</returns>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [SkipLocalsInit]
    public string GetScriptObjectArgument(int index)
    {
      var length = CSharpV8Library.CSharpV8CallInfo_GetScriptObjectArgumentLength(_info, index);

      if (length < 0)
      {
        return null;
      }

      // Unlike GetStringArgument, a zero-length script object gives null rather than "".
      if (length == 0)
      {
        return null;
      }

      if (length <= _maxStackShortStringLength)
      {
        var data = stackalloc char[length];
        CSharpV8Library.CSharpV8CallInfo_GetScriptObjectArgument(_info, index, data, length);
        var span = new ReadOnlySpan<char>(data, length);
        return _stringCache.GetOrAddSmall(span);
      }

      if (length <= _maxStackLargeStringLength)
      {
        var data = stackalloc char[length];
        CSharpV8Library.CSharpV8CallInfo_GetScriptObjectArgument(_info, index, data, length);
        var span = new ReadOnlySpan<char>(data, length);
        return _stringCache.GetOrAddLarge(span);
      }

      nint* rawState = stackalloc nint[3];
      rawState[0] = (nint)_info;
      rawState[1] = index;
      rawState[2] = length;
      // Large serialized objects are filled straight into the new string, the same way as in
      // GetStringArgument.
      return string.Create(length, (nint)rawState, CreateJsonString);
    }

    /// <summary>
    /// Retrieves the given argument as int8 typed array.
    /// </summary>
    /// <param name="index">The deterministic index.</param>
    /// <returns>A 8-bit signed integer span return value.
    /// An empty buffer is returned if the value is not a 8-bit signed integer provided typed array
    /// or they index is outside the bounds of the arguments.</returns>
    public Span<sbyte> GetInt8ArrayArgument(int index)
    {
      sbyte* result = null;
      int count = 0;

      // The span wraps the pointer and count set by the native call, without copying. If nothing
      // is set, the null pointer and zero count produce an empty span.
      CSharpV8Library.CSharpV8CallInfo_GetInt8ArrayArgument(_info, index, &result, &count);
      return new Span<sbyte>(result, count);
    }

    /// <summary>
    /// Retrieves the given argument as uint8 typed array.
    /// </summary>
    /// <param name="index">The deterministic index.</param>
    /// <returns>A 8-bit unsigned integer span return value.
    /// An empty buffer is returned if the value is not a 8-bit unsigned integer provided typed array
    /// or they index is outside the bounds of the arguments.</returns>
    public Span<byte> GetUint8ArrayArgument(int index)
    {
      byte* result = null;
      int count = 0;

      CSharpV8Library.CSharpV8CallInfo_GetUint8ArrayArgument(_info, index, &result, &count);
      return new Span<byte>(result, count);
    }

    /// <summary>
    /// Retrieves the given argument as uint8 clamped typed array.
    /// </summary>
    /// <param name="index">The deterministic index.</param>
    /// <returns>A 8-bit unsigned integer span return value.
    /// An empty buffer is returned if the value is not a 8-bit unsigned integer clamped provided typed array
    /// or they index is outside the bounds of the arguments.</returns>
    public Span<byte> GetUint8ClampedArrayArgument(int index)
    {
      byte* result = null;
      int count = 0;

      CSharpV8Library.CSharpV8CallInfo_GetUint8ClampedArrayArgument(_info, index, &result, &count);
      return new Span<byte>(result, count);
    }

    /// <summary>
    /// Retrieves the given argument as int16 typed array.
    /// </summary>
    /// <param name="index">The deterministic index.</param>
    /// <returns>A 16-bit signed integer span return value.
    /// An empty buffer is returned if the value is not a 16-bit signed integer provided typed array
    /// or they index is outside the bounds of the arguments.</returns>
    public Span<short> GetInt16ArrayArgument(int index)
    {
      short* result = null;
      int count = 0;

      CSharpV8Library.CSharpV8CallInfo_GetInt16ArrayArgument(_info, index, &result, &count);
      return new Span<short>(result, count);
    }

    /// <summary>
    /// Retrieves the given argument as uint16 typed array.
    /// </summary>
    /// <param name="index">The deterministic index.</param>
    /// <returns>A 16-bit unsigned integer span return value.
    /// An empty buffer is returned if the value is not a 16-bit unsigned integer provided typed array
    /// or they index is outside the bounds of the arguments.</returns>
    public Span<ushort> GetUint16ArrayArgument(int index)
    {
      ushort* result = null;
      int count = 0;

      CSharpV8Library.CSharpV8CallInfo_GetUint16ArrayArgument(_info, index, &result, &count);
      return new Span<ushort>(result, count);
    }

    /// <summary>
    /// Retrieves the given argument as int32 typed array.
    /// </summary>
    /// <param name="index">The deterministic index.</param>
    /// <returns>A 32-bit signed integer span return value.
    /// An empty buffer is returned if the value is not a 32-bit signed integer provided typed array
    /// or they index is outside the bounds of the arguments.</returns>
    public Span<int> GetInt32ArrayArgument(int index)
    {
      int* result = null;
      int count = 0;

      CSharpV8Library.CSharpV8CallInfo_GetInt32ArrayArgument(_info, index, &result, &count);
      return new Span<int>(result, count);
    }

    /// <summary>
    /// Retrieves the given argument as uint32 typed array.
    /// </summary>
    /// <param name="index">The deterministic index.</param>
    /// <returns>A 32-bit unsigned integer span return value.
    /// An empty buffer is returned if the value is not a 32-bit unsigned integer provided typed array
    /// or they index is outside the bounds of the arguments.</returns>
    public Span<uint> GetUint32ArrayArgument(int index)
    {
      uint* result = null;
      int count = 0;

      CSharpV8Library.CSharpV8CallInfo_GetUint32ArrayArgument(_info, index, &result, &count);
      return new Span<uint>(result, count);
    }

    /// <summary>
    /// Retrieves the given argument as big int64 typed array.
    /// </summary>
    /// <param name="index">The deterministic index.</param>
    /// <returns>A 64-bit signed integer span return value.
    /// An empty buffer is returned if the value is not a 64-bit signed integer provided typed array
    /// or they index is outside the bounds of the arguments.</returns>
    public Span<long> GetBigInt64ArrayArgument(int index)
    {
      long* result = null;
      int count = 0;

      CSharpV8Library.CSharpV8CallInfo_GetBigInt64ArrayArgument(_info, index, &result, &count);
      return new Span<long>(result, count);
    }

    /// <summary>
    /// Retrieves the given argument as big uint64 typed array.
    /// </summary>
    /// <param name="index">The deterministic index.</param>
    /// <returns>A 64-bit unsigned integer span return value.
    /// An empty buffer is returned if the value is not a 64-bit unsigned integer provided typed array
    /// or they index is outside the bounds of the arguments.</returns>
    public Span<ulong> GetBigUint64ArrayArgument(int index)
    {
      ulong* result = null;
      int count = 0;

      CSharpV8Library.CSharpV8CallInfo_GetBigUint64ArrayArgument(_info, index, &result, &count);
      return new Span<ulong>(result, count);
    }

    /// <summary>
    /// Retrieves the given argument as float16 typed array.
    /// </summary>
    /// <param name="index">The deterministic index.</param>
    /// <returns>A 16-bit floating number span return value.
    /// An empty buffer is returned if the value is not a 16-bit floating number provided typed array
    /// or they index is outside the bounds of the arguments.</returns>
    public Span<Half> GetFloat16ArrayArgument(int index)
    {
      Half* result = null;
      int count = 0;

      CSharpV8Library.CSharpV8CallInfo_GetFloat16ArrayArgument(_info, index, &result, &count);
      return new Span<Half>(result, count);
    }

    /// <summary>
    /// Retrieves the given argument as float32 typed array.
    /// </summary>
    /// <param name="index">The deterministic index.</param>
    /// <returns>A 32-bit floating number span return value.
    /// An empty buffer is returned if the value is not a 32-bit floating number provided typed array
    /// or they index is outside the bounds of the arguments.</returns>
    public Span<float> GetFloat32ArrayArgument(int index)
    {
      float* result = null;
      int count = 0;

      CSharpV8Library.CSharpV8CallInfo_GetFloat32ArrayArgument(_info, index, &result, &count);
      return new Span<float>(result, count);
    }

    /// <summary>
    /// Retrieves the given argument as float64 typed array.
    /// </summary>
    /// <param name="index">The deterministic index.</param>
    /// <returns>A 64-bit floating number span return value.
    /// An empty buffer is returned if the value is not a 64-bit floating number provided typed array
    /// or they index is outside the bounds of the arguments.</returns>
    public Span<double> GetFloat64ArrayArgument(int index)
    {
      double* result = null;
      int count = 0;

      CSharpV8Library.CSharpV8CallInfo_GetFloat64ArrayArgument(_info, index, &result, &count);
      return new Span<double>(result, count);
    }

    /// <summary>
    /// Retrieves the given argument as int8 span.
    /// </summary>
    /// <param name="index">The deterministic index.</param>
    /// <returns>A 8-bit signed integer span, empty if not available.</returns>
    public Span<sbyte> AsInt8ArrayArgument(int index)
    {
      return GetInt8ArrayArgument(index);
    }

    /// <summary>
    /// Retrieves the given argument as uint8 span.
    /// </summary>
    /// <param name="index">The deterministic index.</param>
    /// <returns>A 8-bit unsigned integer span, empty if not available.</returns>
    public Span<byte> AsUint8ArrayArgument(int index)
    {
      return GetUint8ArrayArgument(index);
    }

    /// <summary>
    /// Retrieves the given argument as uint8 clamped span.
    /// </summary>
    /// <param name="index">The deterministic index.</param>
    /// <returns>A 8-bit unsigned integer clamped span, empty if not available.</returns>
    public Span<byte> AsUint8ClampedArrayArgument(int index)
    {
      return GetUint8ClampedArrayArgument(index);
    }

    /// <summary>
    /// Retrieves the given argument as int16 span.
    /// </summary>
    /// <param name="index">The deterministic index.</param>
    /// <returns>A 16-bit signed integer span, empty if not available.</returns>
    public Span<short> AsInt16ArrayArgument(int index)
    {
      return GetInt16ArrayArgument(index);
    }

    /// <summary>
    /// Retrieves the given argument as uint16 span.
    /// </summary>
    /// <param name="index">The deterministic index.</param>
    /// <returns>A 16-bit unsigned integer span, empty if not available.</returns>
    public Span<ushort> AsUint16ArrayArgument(int index)
    {
      return GetUint16ArrayArgument(index);
    }

    /// <summary>
    /// Retrieves the given argument as int32 span.
    /// </summary>
    /// <param name="index">The deterministic index.</param>
    /// <returns>A 32-bit signed integer span, empty if not available.</returns>
    public Span<int> AsInt32ArrayArgument(int index)
    {
      return GetInt32ArrayArgument(index);
    }

    /// <summary>
    /// Retrieves the given argument as uint32 span.
    /// </summary>
    /// <param name="index">The deterministic index.</param>
    /// <returns>A 32-bit unsigned integer span, empty if not available.</returns>
    public Span<uint> AsUint32ArrayArgument(int index)
    {
      return GetUint32ArrayArgument(index);
    }

    /// <summary>
    /// Retrieves the given argument as big int64 span.
    /// </summary>
    /// <param name="index">The deterministic index.</param>
    /// <returns>A 64-bit signed integer span, empty if not available.</returns>
    public Span<long> AsBigInt64ArrayArgument(int index)
    {
      return GetBigInt64ArrayArgument(index);
    }

    /// <summary>
    /// Retrieves the given argument as big uint64 span.
    /// </summary>
    /// <param name="index">The deterministic index.</param>
    /// <returns>A 64-bit unsigned integer span, empty if not available.</returns>
    public Span<ulong> AsBigUint64ArrayArgument(int index)
    {
      return GetBigUint64ArrayArgument(index);
    }

    /// <summary>
    /// Retrieves the given argument as float16 span.
    /// </summary>
    /// <param name="index">The deterministic index.</param>
    /// <returns>A 16-bit floating number span, empty if not available.</returns>
    public Span<Half> AsFloat16ArrayArgument(int index)
    {
      return GetFloat16ArrayArgument(index);
    }

    /// <summary>
    /// Retrieves the given argument as float32 span.
    /// </summary>
    /// <param name="index">The deterministic index.</param>
    /// <returns>A 32-bit floating number span, empty if not available.</returns>
    public Span<float> AsFloat32ArrayArgument(int index)
    {
      return GetFloat32ArrayArgument(index);
    }

    /// <summary>
    /// Retrieves the given argument as float64 span.
    /// </summary>
    /// <param name="index">The deterministic index.</param>
    /// <returns>A 64-bit floating number span, empty if not available.</returns>
    public Span<double> AsFloat64ArrayArgument(int index)
    {
      return GetFloat64ArrayArgument(index);
    }

    /// <summary>
    /// Retrieves the given argument as a new int8 array or null if not available.
    /// </summary>
    /// <param name="index">The deterministic index.</param>
    /// <returns>A new 8-bit signed integer array or null if not available.</returns>
    public sbyte[] AsInt8ArrayOrNullArgument(int index)
    {
      // Only the main data type is checked. A typed array of another element kind passes this
      // check and then yields an empty array rather than null.
      if (CSharpV8Library.CSharpV8CallInfo_GetArgumentType(_info, index).DataType != CSharpV8DataType.TypedArray)
      {
        return null;
      }

      return GetInt8ArrayArgument(index).ToArray();
    }

    /// <summary>
    /// Retrieves the given argument as a new uint8 array or null if not available.
    /// </summary>
    /// <param name="index">The deterministic index.</param>
    /// <returns>A new 8-bit unsigned integer array or null if not available.</returns>
    public byte[] AsUint8ArrayOrNullArgument(int index)
    {
      if (CSharpV8Library.CSharpV8CallInfo_GetArgumentType(_info, index).DataType != CSharpV8DataType.TypedArray)
      {
        return null;
      }

      return GetUint8ArrayArgument(index).ToArray();
    }

    /// <summary>
    /// Retrieves the given argument as a new uint8 clamped array or null if not available.
    /// </summary>
    /// <param name="index">The deterministic index.</param>
    /// <returns>A new 8-bit unsigned integer clamped array or null if not available.</returns>
    public byte[] AsUint8ClampedArrayOrNullArgument(int index)
    {
      if (CSharpV8Library.CSharpV8CallInfo_GetArgumentType(_info, index).DataType != CSharpV8DataType.TypedArray)
      {
        return null;
      }

      return GetUint8ClampedArrayArgument(index).ToArray();
    }

    /// <summary>
    /// Retrieves the given argument as a new int16 array or null if not available.
    /// </summary>
    /// <param name="index">The deterministic index.</param>
    /// <returns>A new 16-bit signed integer array or null if not available.</returns>
    public short[] AsInt16ArrayOrNullArgument(int index)
    {
      if (CSharpV8Library.CSharpV8CallInfo_GetArgumentType(_info, index).DataType != CSharpV8DataType.TypedArray)
      {
        return null;
      }

      return GetInt16ArrayArgument(index).ToArray();
    }

    /// <summary>
    /// Retrieves the given argument as a new uint16 array or null if not available.
    /// </summary>
    /// <param name="index">The deterministic index.</param>
    /// <returns>A new 16-bit unsigned integer array or null if not available.</returns>
    public ushort[] AsUint16ArrayOrNullArgument(int index)
    {
      if (CSharpV8Library.CSharpV8CallInfo_GetArgumentType(_info, index).DataType != CSharpV8DataType.TypedArray)
      {
        return null;
      }

      return GetUint16ArrayArgument(index).ToArray();
    }

    /// <summary>
    /// Retrieves the given argument as a new int32 array or null if not available.
    /// </summary>
    /// <param name="index">The deterministic index.</param>
    /// <returns>A new 32-bit signed integer array or null if not available.</returns>
    public int[] AsInt32ArrayOrNullArgument(int index)
    {
      if (CSharpV8Library.CSharpV8CallInfo_GetArgumentType(_info, index).DataType != CSharpV8DataType.TypedArray)
      {
        return null;
      }

      return GetInt32ArrayArgument(index).ToArray();
    }

    /// <summary>
    /// Retrieves the given argument as a new uint32 array or null if not available.
    /// </summary>
    /// <param name="index">The deterministic index.</param>
    /// <returns>A new 32-bit unsigned integer array or null if not available.</returns>
    public uint[] AsUint32ArrayOrNullArgument(int index)
    {
      if (CSharpV8Library.CSharpV8CallInfo_GetArgumentType(_info, index).DataType != CSharpV8DataType.TypedArray)
      {
        return null;
      }

      return GetUint32ArrayArgument(index).ToArray();
    }

    /// <summary>
    /// Retrieves the given argument as a new big int64 array or null if not available.
    /// </summary>
    /// <param name="index">The deterministic index.</param>
    /// <returns>A new 64-bit signed integer array or null if not available.</returns>
    public long[] AsBigInt64ArrayOrNullArgument(int index)
    {
      if (CSharpV8Library.CSharpV8CallInfo_GetArgumentType(_info, index).DataType != CSharpV8DataType.TypedArray)
      {
        return null;
      }

      return GetBigInt64ArrayArgument(index).ToArray();
    }

    /// <summary>
    /// Retrieves the given argument as a new big uint64 array or null if not available.
    /// </summary>
    /// <param name="index">The deterministic index.</param>
    /// <returns>A new 64-bit unsigned integer array or null if not available.</returns>
    public ulong[] AsBigUint64ArrayOrNullArgument(int index)
    {
      if (CSharpV8Library.CSharpV8CallInfo_GetArgumentType(_info, index).DataType != CSharpV8DataType.TypedArray)
      {
        return null;
      }

      return GetBigUint64ArrayArgument(index).ToArray();
    }

    /// <summary>
    /// Retrieves the given argument as a new float16 array or null if not available.
    /// </summary>
    /// <param name="index">The deterministic index.</param>
    /// <returns>A new 16-bit floating number array or null if not available.</returns>
    public Half[] AsFloat16ArrayOrNullArgument(int index)
    {
      if (CSharpV8Library.CSharpV8CallInfo_GetArgumentType(_info, index).DataType != CSharpV8DataType.TypedArray)
      {
        return null;
      }

      return GetFloat16ArrayArgument(index).ToArray();
    }

    /// <summary>
    /// Retrieves the given argument as a new float32 array or null if not available.
    /// </summary>
    /// <param name="index">The deterministic index.</param>
    /// <returns>A new 32-bit floating number array or null if not available.</returns>
    public float[] AsFloat32ArrayOrNullArgument(int index)
    {
      if (CSharpV8Library.CSharpV8CallInfo_GetArgumentType(_info, index).DataType != CSharpV8DataType.TypedArray)
      {
        return null;
      }

      return GetFloat32ArrayArgument(index).ToArray();
    }

    /// <summary>
    /// Retrieves the given argument as a new float64 array or null if not available.
    /// </summary>
    /// <param name="index">The deterministic index.</param>
    /// <returns>A new 64-bit floating number array or null if not available.</returns>
    public double[] AsFloat64ArrayOrNullArgument(int index)
    {
      if (CSharpV8Library.CSharpV8CallInfo_GetArgumentType(_info, index).DataType != CSharpV8DataType.TypedArray)
      {
        return null;
      }

      return GetFloat64ArrayArgument(index).ToArray();
    }

    /// <summary>
    /// Retrieves the given argument as a new int8 list.
    /// </summary>
    /// <param name="index">The deterministic index.</param>
    /// <returns>A new 8-bit signed integer list, empty if not available.</returns>
    public List<sbyte> AsInt8ListArgument(int index)
    {
      var span = GetInt8ArrayArgument(index);
      var list = new List<sbyte>(span.Length);
      // SetCount sizes the list in one step so the span can be copied in bulk instead of adding
      // elements one by one.
      CollectionsMarshal.SetCount(list, span.Length);
      span.CopyTo(CollectionsMarshal.AsSpan(list));
      return list;
    }

    /// <summary>
    /// Retrieves the given argument as a new uint8 list.
    /// </summary>
    /// <param name="index">The deterministic index.</param>
    /// <returns>A new 8-bit unsigned integer list, empty if not available.</returns>
    public List<byte> AsUint8ListArgument(int index)
    {
      var span = GetUint8ArrayArgument(index);
      var list = new List<byte>(span.Length);
      CollectionsMarshal.SetCount(list, span.Length);
      span.CopyTo(CollectionsMarshal.AsSpan(list));
      return list;
    }

    /// <summary>
    /// Retrieves the given argument as a new uint8 clamped list.
    /// </summary>
    /// <param name="index">The deterministic index.</param>
    /// <returns>A new 8-bit unsigned integer clamped list, empty if not available.</returns>
    public List<byte> AsUint8ClampedListArgument(int index)
    {
      var span = GetUint8ClampedArrayArgument(index);
      var list = new List<byte>(span.Length);
      CollectionsMarshal.SetCount(list, span.Length);
      span.CopyTo(CollectionsMarshal.AsSpan(list));
      return list;
    }

    /// <summary>
    /// Retrieves the given argument as a new int16 list.
    /// </summary>
    /// <param name="index">The deterministic index.</param>
    /// <returns>A new 16-bit signed integer list, empty if not available.</returns>
    public List<short> AsInt16ListArgument(int index)
    {
      var span = GetInt16ArrayArgument(index);
      var list = new List<short>(span.Length);
      CollectionsMarshal.SetCount(list, span.Length);
      span.CopyTo(CollectionsMarshal.AsSpan(list));
      return list;
    }

    /// <summary>
    /// Retrieves the given argument as a new uint16 list.
    /// </summary>
    /// <param name="index">The deterministic index.</param>
    /// <returns>A new 16-bit unsigned integer list, empty if not available.</returns>
    public List<ushort> AsUint16ListArgument(int index)
    {
      var span = GetUint16ArrayArgument(index);
      var list = new List<ushort>(span.Length);
      CollectionsMarshal.SetCount(list, span.Length);
      span.CopyTo(CollectionsMarshal.AsSpan(list));
      return list;
    }

    /// <summary>
    /// Retrieves the given argument as a new int32 list.
    /// </summary>
    /// <param name="index">The deterministic index.</param>
    /// <returns>A new 32-bit signed integer list, empty if not available.</returns>
    public List<int> AsInt32ListArgument(int index)
    {
      var span = GetInt32ArrayArgument(index);
      var list = new List<int>(span.Length);
      CollectionsMarshal.SetCount(list, span.Length);
      span.CopyTo(CollectionsMarshal.AsSpan(list));
      return list;
    }

    /// <summary>
    /// Retrieves the given argument as a new uint32 list.
    /// </summary>
    /// <param name="index">The deterministic index.</param>
    /// <returns>A new 32-bit unsigned integer list, empty if not available.</returns>
    public List<uint> AsUint32ListArgument(int index)
    {
      var span = GetUint32ArrayArgument(index);
      var list = new List<uint>(span.Length);
      CollectionsMarshal.SetCount(list, span.Length);
      span.CopyTo(CollectionsMarshal.AsSpan(list));
      return list;
    }

    /// <summary>
    /// Retrieves the given argument as a new big int64 list.
    /// </summary>
    /// <param name="index">The deterministic index.</param>
    /// <returns>A new 64-bit signed integer list, empty if not available.</returns>
    public List<long> AsBigInt64ListArgument(int index)
    {
      var span = GetBigInt64ArrayArgument(index);
      var list = new List<long>(span.Length);
      CollectionsMarshal.SetCount(list, span.Length);
      span.CopyTo(CollectionsMarshal.AsSpan(list));
      return list;
    }

    /// <summary>
    /// Retrieves the given argument as a new big uint64 list.
    /// </summary>
    /// <param name="index">The deterministic index.</param>
    /// <returns>A new 64-bit unsigned integer list, empty if not available.</returns>
    public List<ulong> AsBigUint64ListArgument(int index)
    {
      var span = GetBigUint64ArrayArgument(index);
      var list = new List<ulong>(span.Length);
      CollectionsMarshal.SetCount(list, span.Length);
      span.CopyTo(CollectionsMarshal.AsSpan(list));
      return list;
    }

    /// <summary>
    /// Retrieves the given argument as a new float16 list.
    /// </summary>
    /// <param name="index">The deterministic index.</param>
    /// <returns>A new 16-bit floating number list, empty if not available.</returns>
    public List<Half> AsFloat16ListArgument(int index)
    {
      var span = GetFloat16ArrayArgument(index);
      var list = new List<Half>(span.Length);
      CollectionsMarshal.SetCount(list, span.Length);
      span.CopyTo(CollectionsMarshal.AsSpan(list));
      return list;
    }

    /// <summary>
    /// Retrieves the given argument as a new float32 list.
    /// </summary>
    /// <param name="index">The deterministic index.</param>
    /// <returns>A new 32-bit floating number list, empty if not available.</returns>
    public List<float> AsFloat32ListArgument(int index)
    {
      var span = GetFloat32ArrayArgument(index);
      var list = new List<float>(span.Length);
      CollectionsMarshal.SetCount(list, span.Length);
      span.CopyTo(CollectionsMarshal.AsSpan(list));
      return list;
    }

    /// <summary>
    /// Retrieves the given argument as a new float64 list.
    /// </summary>
    /// <param name="index">The deterministic index.</param>
    /// <returns>A new 64-bit floating number list, empty if not available.</returns>
    public List<double> AsFloat64ListArgument(int index)
    {
      var span = GetFloat64ArrayArgument(index);
      var list = new List<double>(span.Length);
      CollectionsMarshal.SetCount(list, span.Length);
      span.CopyTo(CollectionsMarshal.AsSpan(list));
      return list;
    }

    /// <summary>
    /// Retrieves the given argument as a new int8 list or null if not available.
    /// </summary>
    /// <param name="index">The deterministic index.</param>
    /// <returns>A new 8-bit signed integer list or null if not available.</returns>
    public List<sbyte> AsInt8ListOrNullArgument(int index)
    {
      // As with the array variants, only the main type is checked. A typed array of another
      // element kind yields an empty list, not null.
      if (CSharpV8Library.CSharpV8CallInfo_GetArgumentType(_info, index).DataType != CSharpV8DataType.TypedArray)
      {
        return null;
      }

      var span = GetInt8ArrayArgument(index);
      var list = new List<sbyte>(span.Length);
      CollectionsMarshal.SetCount(list, span.Length);
      span.CopyTo(CollectionsMarshal.AsSpan(list));
      return list;
    }

    /// <summary>
    /// Retrieves the given argument as a new uint8 list or null if not available.
    /// </summary>
    /// <param name="index">The deterministic index.</param>
    /// <returns>A new 8-bit unsigned integer list or null if not available.</returns>
    public List<byte> AsUint8ListOrNullArgument(int index)
    {
      if (CSharpV8Library.CSharpV8CallInfo_GetArgumentType(_info, index).DataType != CSharpV8DataType.TypedArray)
      {
        return null;
      }

      var span = GetUint8ArrayArgument(index);
      var list = new List<byte>(span.Length);
      CollectionsMarshal.SetCount(list, span.Length);
      span.CopyTo(CollectionsMarshal.AsSpan(list));
      return list;
    }

    /// <summary>
    /// Retrieves the given argument as a new uint8 clamped list or null if not available.
    /// </summary>
    /// <param name="index">The deterministic index.</param>
    /// <returns>A new 8-bit unsigned integer clamped list or null if not available.</returns>
    public List<byte> AsUint8ClampedListOrNullArgument(int index)
    {
      if (CSharpV8Library.CSharpV8CallInfo_GetArgumentType(_info, index).DataType != CSharpV8DataType.TypedArray)
      {
        return null;
      }

      var span = GetUint8ClampedArrayArgument(index);
      var list = new List<byte>(span.Length);
      CollectionsMarshal.SetCount(list, span.Length);
      span.CopyTo(CollectionsMarshal.AsSpan(list));
      return list;
    }

    /// <summary>
    /// Retrieves the given argument as a new int16 list or null if not available.
    /// </summary>
    /// <param name="index">The deterministic index.</param>
    /// <returns>A new 16-bit signed integer list or null if not available.</returns>
    public List<short> AsInt16ListOrNullArgument(int index)
    {
      if (CSharpV8Library.CSharpV8CallInfo_GetArgumentType(_info, index).DataType != CSharpV8DataType.TypedArray)
      {
        return null;
      }

      var span = GetInt16ArrayArgument(index);
      var list = new List<short>(span.Length);
      CollectionsMarshal.SetCount(list, span.Length);
      span.CopyTo(CollectionsMarshal.AsSpan(list));
      return list;
    }

    /// <summary>
    /// Retrieves the given argument as a new uint16 list or null if not available.
    /// </summary>
    /// <param name="index">The deterministic index.</param>
    /// <returns>A new 16-bit unsigned integer list or null if not available.</returns>
    public List<ushort> AsUint16ListOrNullArgument(int index)
    {
      if (CSharpV8Library.CSharpV8CallInfo_GetArgumentType(_info, index).DataType != CSharpV8DataType.TypedArray)
      {
        return null;
      }

      var span = GetUint16ArrayArgument(index);
      var list = new List<ushort>(span.Length);
      CollectionsMarshal.SetCount(list, span.Length);
      span.CopyTo(CollectionsMarshal.AsSpan(list));
      return list;
    }

    /// <summary>
    /// Retrieves the given argument as a new int32 list or null if not available.
    /// </summary>
    /// <param name="index">The deterministic index.</param>
    /// <returns>A new 32-bit signed integer list or null if not available.</returns>
    public List<int> AsInt32ListOrNullArgument(int index)
    {
      if (CSharpV8Library.CSharpV8CallInfo_GetArgumentType(_info, index).DataType != CSharpV8DataType.TypedArray)
      {
        return null;
      }

      var span = GetInt32ArrayArgument(index);
      var list = new List<int>(span.Length);
      CollectionsMarshal.SetCount(list, span.Length);
      span.CopyTo(CollectionsMarshal.AsSpan(list));
      return list;
    }

    /// <summary>
    /// Retrieves the given argument as a new uint32 list or null if not available.
    /// </summary>
    /// <param name="index">The deterministic index.</param>
    /// <returns>A new 32-bit unsigned integer list or null if not available.</returns>
    public List<uint> AsUint32ListOrNullArgument(int index)
    {
      if (CSharpV8Library.CSharpV8CallInfo_GetArgumentType(_info, index).DataType != CSharpV8DataType.TypedArray)
      {
        return null;
      }

      var span = GetUint32ArrayArgument(index);
      var list = new List<uint>(span.Length);
      CollectionsMarshal.SetCount(list, span.Length);
      span.CopyTo(CollectionsMarshal.AsSpan(list));
      return list;
    }

    /// <summary>
    /// Retrieves the given argument as a new big int64 list or null if not available.
    /// </summary>
    /// <param name="index">The deterministic index.</param>
    /// <returns>A new 64-bit signed integer list or null if not available.</returns>
    public List<long> AsBigInt64ListOrNullArgument(int index)
    {
      if (CSharpV8Library.CSharpV8CallInfo_GetArgumentType(_info, index).DataType != CSharpV8DataType.TypedArray)
      {
        return null;
      }

      var span = GetBigInt64ArrayArgument(index);
      var list = new List<long>(span.Length);
      CollectionsMarshal.SetCount(list, span.Length);
      span.CopyTo(CollectionsMarshal.AsSpan(list));
      return list;
    }

    /// <summary>
    /// Retrieves the given argument as a new big uint64 list or null if not available.
    /// </summary>
    /// <param name="index">The deterministic index.</param>
    /// <returns>A new 64-bit unsigned integer list or null if not available.</returns>
    public List<ulong> AsBigUint64ListOrNullArgument(int index)
    {
      if (CSharpV8Library.CSharpV8CallInfo_GetArgumentType(_info, index).DataType != CSharpV8DataType.TypedArray)
      {
        return null;
      }

      var span = GetBigUint64ArrayArgument(index);
      var list = new List<ulong>(span.Length);
      CollectionsMarshal.SetCount(list, span.Length);
      span.CopyTo(CollectionsMarshal.AsSpan(list));
      return list;
    }

    /// <summary>
    /// Retrieves the given argument as a new float16 list or null if not available.
    /// </summary>
    /// <param name="index">The deterministic index.</param>
    /// <returns>A new 16-bit floating number list or null if not available.</returns>
    public List<Half> AsFloat16ListOrNullArgument(int index)
    {
      if (CSharpV8Library.CSharpV8CallInfo_GetArgumentType(_info, index).DataType != CSharpV8DataType.TypedArray)
      {
        return null;
      }

      var span = GetFloat16ArrayArgument(index);
      var list = new List<Half>(span.Length);
      CollectionsMarshal.SetCount(list, span.Length);
      span.CopyTo(CollectionsMarshal.AsSpan(list));
      return list;
    }

    /// <summary>
    /// Retrieves the given argument as a new float32 list or null if not available.
    /// </summary>
    /// <param name="index">The deterministic index.</param>
    /// <returns>A new 32-bit floating number list or null if not available.</returns>
    public List<float> AsFloat32ListOrNullArgument(int index)
    {
      if (CSharpV8Library.CSharpV8CallInfo_GetArgumentType(_info, index).DataType != CSharpV8DataType.TypedArray)
      {
        return null;
      }

      var span = GetFloat32ArrayArgument(index);
      var list = new List<float>(span.Length);
      CollectionsMarshal.SetCount(list, span.Length);
      span.CopyTo(CollectionsMarshal.AsSpan(list));
      return list;
    }

    /// <summary>
    /// Retrieves the given argument as a new float64 list or null if not available.
    /// </summary>
    /// <param name="index">The deterministic index.</param>
    /// <returns>A new 64-bit floating number list or null if not available.</returns>
    public List<double> AsFloat64ListOrNullArgument(int index)
    {
      if (CSharpV8Library.CSharpV8CallInfo_GetArgumentType(_info, index).DataType != CSharpV8DataType.TypedArray)
      {
        return null;
      }

      var span = GetFloat64ArrayArgument(index);
      var list = new List<double>(span.Length);
      CollectionsMarshal.SetCount(list, span.Length);
      span.CopyTo(CollectionsMarshal.AsSpan(list));
      return list;
    }

    /// <summary>
    /// Retrieves the given argument as a value:
    /// The type's data will be evaluated dynamically afterwards.
    /// </summary>
    /// <param name="index">The deterministic index.</param>
    /// <returns>A value representing the given argument, null otherwise.</returns>
    public object AsValueArgument(int index)
    {
      var type = CSharpV8Library.CSharpV8CallInfo_GetArgumentType(_info, index);

      // Each case calls the typed getter matching the reported type, so the native call never
      // converts between kinds.
      switch (type.DataType)
      {
        case CSharpV8DataType.Null:
          return null;
        case CSharpV8DataType.Bool:
          return GetBooleanArgument(index);
        case CSharpV8DataType.Number:
          return GetNumberArgument(index);
        case CSharpV8DataType.String:
          return GetStringArgument(index);
        case CSharpV8DataType.TypedArray:
          // Typed arrays are copied into new managed arrays here, so the result does not depend on
          // engine memory.
          switch (type.SubDataType)
          {
            case CSharpV8SubDataType.Int8Array:
              return GetInt8ArrayArgument(index).ToArray();
            case CSharpV8SubDataType.Uint8Array:
              return GetUint8ArrayArgument(index).ToArray();
            case CSharpV8SubDataType.Uint8ClampedArray:
              return GetUint8ClampedArrayArgument(index).ToArray();
            case CSharpV8SubDataType.Int16Array:
              return GetInt16ArrayArgument(index).ToArray();
            case CSharpV8SubDataType.Uint16Array:
              return GetUint16ArrayArgument(index).ToArray();
            case CSharpV8SubDataType.Int32Array:
              return GetInt32ArrayArgument(index).ToArray();
            case CSharpV8SubDataType.Uint32Array:
              return GetUint32ArrayArgument(index).ToArray();
            case CSharpV8SubDataType.BigInt64Array:
              return GetBigInt64ArrayArgument(index).ToArray();
            case CSharpV8SubDataType.BigUint64Array:
              return GetBigUint64ArrayArgument(index).ToArray();
            case CSharpV8SubDataType.Float16Array:
              return GetFloat16ArrayArgument(index).ToArray();
            case CSharpV8SubDataType.Float32Array:
              return GetFloat32ArrayArgument(index).ToArray();
            case CSharpV8SubDataType.Float64Array:
              return GetFloat64ArrayArgument(index).ToArray();
          }
          // A typed array whose element kind is not listed yields null.
          return null;
        case CSharpV8DataType.ScriptObject:
          // Script objects are not serialized here. The placeholder text is returned, and
          // AsJsonArgument gives the actual content.
          return "[object]";
        case CSharpV8DataType.HostObject:
          return GetHostObjectArgument(index);
      }

      return null;
    }

    /// <summary>
    /// Retrieves the given argument as a new string.
    /// </summary>
    /// <returns>A new string.</returns>
    public string AsStringArgument(int index)
    {
      var type = CSharpV8Library.CSharpV8CallInfo_GetArgumentType(_info, index);

      switch (type.DataType)
      {
        case CSharpV8DataType.Null:
          // In this loose variant, null becomes the empty string.
          return "";
        case CSharpV8DataType.Bool:
          return GetBooleanArgument(index) ? "true" : "false";
        case CSharpV8DataType.Number:
          // Numbers are formatted through the shared cache, so repeated values can return the same
          // string instance.
          return _stringCache.GetOrAddSmall(GetNumberArgument(index));
        case CSharpV8DataType.String:
          // A string argument with no value still yields "" so this method never returns null.
          return GetStringArgument(index) ?? "";
        case CSharpV8DataType.TypedArray:
          return "[object]";
        case CSharpV8DataType.ScriptObject:
          return "[object]";
        case CSharpV8DataType.HostObject:
          // The invariant culture keeps host object text independent of the thread culture. A null
          // result is replaced by "".
          return Convert.ToString(GetHostObjectArgument(index), CultureInfo.InvariantCulture) ?? "";
      }

      // Unknown data types fall back to the same placeholder as objects.
      return "[object]";
    }

    /// <summary>
    /// Retrieves the given argument as a string.
    /// This does not retained memory, so the length that is returned
    /// tells the caller how big the array should be to fill the whole string.
    /// If no memory was allocated the returned length will be -1.
    /// </summary>
    /// <param name="index">The deterministic index.</param>
    /// <param name="target">The target memory.</param>
    /// <returns>The wanted length, -1 if no value is available.</returns>
    public int AsCharSpanArgument(int index, Span<char> target)
    {
      var type = CSharpV8Library.CSharpV8CallInfo_GetArgumentType(_info, index);

      switch (type.DataType)
      {
        case CSharpV8DataType.Null:
          // Null counts as an empty string. Nothing is written and 0 is returned.
          return 0;
        case CSharpV8DataType.Bool:
          return CopyBoolean(GetBooleanArgument(index), target);
        case CSharpV8DataType.Number:
          return CopyNumber(GetNumberArgument(index), target);
        case CSharpV8DataType.String:
          return GetCharSpanArgument(index, target);
        case CSharpV8DataType.TypedArray:
          // The placeholder follows the same rule as CopyString: it is written only if it fits,
          // and its length is returned either way.
          return CopyString("[object]", target);
        case CSharpV8DataType.ScriptObject:
          return CopyString("[object]", target);
        case CSharpV8DataType.HostObject:
          return CopyString(Convert.ToString(GetHostObjectArgument(index), CultureInfo.InvariantCulture) ?? "", target);
      }

      return CopyString("[object]", target);
    }

    /// <summary>
    /// Retrieves the given argument as a new string or null if not available.
    /// </summary>
    /// <returns>A new string or null if not available.</returns>
    public string AsStringOrNullArgument(int index)
    {
      var type = CSharpV8Library.CSharpV8CallInfo_GetArgumentType(_info, index);

      switch (type.DataType)
      {
        case CSharpV8DataType.Null:
          // Unlike AsStringArgument, null stays null here.
          return null;
        case CSharpV8DataType.Bool:
          return GetBooleanArgument(index) ? "true" : "false";
        case CSharpV8DataType.Number:
          return _stringCache.GetOrAddSmall(GetNumberArgument(index));
        case CSharpV8DataType.String:
          return GetStringArgument(index);
        case CSharpV8DataType.TypedArray:
          return "[object]";
        case CSharpV8DataType.ScriptObject:
          return "[object]";
        case CSharpV8DataType.HostObject:
          // The null result of Convert.ToString is passed through instead of being replaced.
          return Convert.ToString(GetHostObjectArgument(index), CultureInfo.InvariantCulture);
      }

      return "[object]";
    }

    /// <summary>
    /// Retrieves the given argument as a newly created JSON conform string or "null" if not available.
    /// </summary>
    /// <returns>A newly created JSON conform string.</returns>
    public string AsJsonArgument(int index)
    {
      var type = CSharpV8Library.CSharpV8CallInfo_GetArgumentType(_info, index);

      switch (type.DataType)
      {
        case CSharpV8DataType.Null:
          // Only script objects give real JSON. Every other type, including strings and numbers,
          // gives the text "null".
          return "null";
        case CSharpV8DataType.Bool:
          return "null";
        case CSharpV8DataType.Number:
          return "null";
        case CSharpV8DataType.String:
          return "null";
        case CSharpV8DataType.TypedArray:
          return "null";
        case CSharpV8DataType.ScriptObject:
          // An empty or missing serialization also becomes "null".
          return GetScriptObjectArgument(index) ?? "null";
        case CSharpV8DataType.HostObject:
          return "null";
      }

      return "null";
    }

    /// <summary>
    /// Retrieves the given argument as a newly created JSON conform string or null if not available.
    /// </summary>
    /// <returns>A newly created JSON conform string or null (in particular if not available).</returns>
    public string AsJsonOrNullArgument(int index)
    {
      var type = CSharpV8Library.CSharpV8CallInfo_GetArgumentType(_info, index);

      switch (type.DataType)
      {
        case CSharpV8DataType.Null:
          return null;
        case CSharpV8DataType.Bool:
          return null;
        case CSharpV8DataType.Number:
          return null;
        case CSharpV8DataType.String:
          return null;
        case CSharpV8DataType.TypedArray:
          return null;
        case CSharpV8DataType.ScriptObject:
          // Only script objects produce a value. Empty or missing serializations come back as
          // null.
          return GetScriptObjectArgument(index);
        case CSharpV8DataType.HostObject:
          return null;
      }

      return null;
    }

    /// <summary>
    /// Retrieves the given argument as a new number.
    /// </summary>
    /// <param name="index">The deterministic index.</param>
    /// <returns>A new number.</returns>
    public double AsNumberArgument(int index)
    {
      var type = CSharpV8Library.CSharpV8CallInfo_GetArgumentType(_info, index);

      switch (type.DataType)
      {
        case CSharpV8DataType.Null:
          // Null, objects, typed arrays and unknown types all convert to 0.
          return 0;
        case CSharpV8DataType.Bool:
          return GetBooleanArgument(index) ? 1 : 0;
        case CSharpV8DataType.Number:
          return GetNumberArgument(index);
        case CSharpV8DataType.String:
          // A failed parse leaves result at 0, which is then returned. NumberStyles.Any accepts
          // thousands separators, currency symbols and exponents with invariant rules, so "1,000"
          // gives 1000 and "abc" gives 0.
          double.TryParse(GetStringArgument(index), NumberStyles.Any, CultureInfo.InvariantCulture, out var result);
          return result;
        case CSharpV8DataType.TypedArray:
          return 0;
        case CSharpV8DataType.ScriptObject:
          return 0;
        case CSharpV8DataType.HostObject:
          return 0;
      }

      return 0;
    }

    /// <summary>
    /// Retrieves the given argument as a new number or null if not available.
    /// </summary>
    /// <returns>A new number or null if not available.</returns>
    public double? AsNumberOrNullArgument(int index)
    {
      var type = CSharpV8Library.CSharpV8CallInfo_GetArgumentType(_info, index);

      switch (type.DataType)
      {
        case CSharpV8DataType.Null:
          return null;
        case CSharpV8DataType.Bool:
          return GetBooleanArgument(index) ? 1 : 0;
        case CSharpV8DataType.Number:
          return GetNumberArgument(index);
        case CSharpV8DataType.String:
          // A failed parse breaks out of the switch and ends in the final null, not 0.
          if (double.TryParse(GetStringArgument(index), NumberStyles.Any, CultureInfo.InvariantCulture, out var result))
          {
            return result;
          }
          break;
        case CSharpV8DataType.TypedArray:
          return null;
        case CSharpV8DataType.ScriptObject:
          return null;
        case CSharpV8DataType.HostObject:
          return null;
      }

      return null;
    }

    /// <summary>
    /// Retrieves the given argument as a new boolean.
    /// </summary>
    /// <param name="index">The deterministic index.</param>
    /// <returns>A new boolean.</returns>
    public bool AsBooleanArgument(int index)
    {
      var type = CSharpV8Library.CSharpV8CallInfo_GetArgumentType(_info, index);

      switch (type.DataType)
      {
        case CSharpV8DataType.Null:
          return false;
        case CSharpV8DataType.Bool:
          return GetBooleanArgument(index);
        case CSharpV8DataType.Number:
          return GetNumberArgument(index) != 0;
        case CSharpV8DataType.String:
          // Truth is decided by length alone, without reading the content. "" is false, while "0"
          // and "false" are both true.
          return CSharpV8Library.CSharpV8CallInfo_GetStringArgumentLength(_info, index) > 0;
        case CSharpV8DataType.TypedArray:
          // Any object-like value counts as true, even an empty typed array.
          return true;
        case CSharpV8DataType.ScriptObject:
          return true;
        case CSharpV8DataType.HostObject:
          return true;
      }

      // Unknown data types count as true.
      return true;
    }

    /// <summary>
    /// Retrieves the given argument as a new boolean or null if not available.
    /// </summary>
    /// <returns>A new boolean or null if not available.</returns>
    public bool? AsBooleanOrNullArgument(int index)
    {
      var type = CSharpV8Library.CSharpV8CallInfo_GetArgumentType(_info, index);

      switch (type.DataType)
      {
        case CSharpV8DataType.Null:
          // Only null maps to null. Every other type converts as in AsBooleanArgument.
          return null;
        case CSharpV8DataType.Bool:
          return GetBooleanArgument(index);
        case CSharpV8DataType.Number:
          return GetNumberArgument(index) != 0;
        case CSharpV8DataType.String:
          // As in AsBooleanArgument, only the length matters, so an empty string is false.
          return CSharpV8Library.CSharpV8CallInfo_GetStringArgumentLength(_info, index) > 0;
        case CSharpV8DataType.TypedArray:
          return true;
        case CSharpV8DataType.ScriptObject:
          return true;
        case CSharpV8DataType.HostObject:
          return true;
      }

      return true;
    }

    /// <summary>
    /// Set the boolean return value.
    /// </summary>
    /// <param name="result">The boolean return value.</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void SetBooleanResult(bool result)
    {
      // The flag is passed to the native side as 1 or 0.
      CSharpV8Library.CSharpV8CallInfo_SetBooleanResult(_info, result ? 1 : 0);
    }

    /// <summary>
    /// Set the number return value.
    /// </summary>
    /// <param name="result">The number return value.</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void SetNumberResult(double result)
    {
      CSharpV8Library.CSharpV8CallInfo_SetNumberResult(_info, result);
    }

    /// <summary>
    /// Let the function throw an error.
    /// </summary>
    /// <param name="result">The error string throw.</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void ThrowErrorResult(string result)
    {
      // A null message is sent as a null pointer with length 0 rather than failing on the fixed
      // statement.
      if (result == null)
      {
        CSharpV8Library.CSharpV8CallInfo_ThrowErrorResult(_info, null, 0);
        return;
      }

      // The string is pinned only for the native call, so the engine side has to copy the chars
      // before returning.
      fixed (char* pData = result)
      {
        CSharpV8Library.CSharpV8CallInfo_ThrowErrorResult(_info, pData, result.Length);
      }
    }

    /// <summary>
    /// Set the host object return value.
    /// </summary>
    /// <param name="name">The name of the host object.</param>
    /// <param name="obj">The host object return value.</param>
    /// <remarks>
    /// This will bypass the safe (but expensive) variant to keep the object alive
    /// since on the Javascript side we expect that the garbage collect will clean it up.
    /// This is only safe if we know what we do, i.e. we should ensure that no pending object handles
    /// are released on the Javascript side.
    /// </remarks>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void SetHostObjectResult(string name, object obj)
    {
      // A missing name or object produces a JavaScript null instead of a host object, and no
      // handle is allocated.
      if (name == null || obj == null)
      {
        CSharpV8Library.CSharpV8CallInfo_SetNullResult(_info);
        return;
      }

      // The handle keeps the object reachable while only the engine refers to it. A handle that is
      // not freed here therefore keeps the object alive until the other side releases it.
      var gch = GCHandle.Alloc(obj);
      var rp = GCHandle.ToIntPtr(gch);

      // A nonzero return means the engine did not take the handle, so it is freed here to avoid
      // leaking it. On success, ownership passes to the engine side.
      if (CSharpV8Library.CSharpV8CallInfo_SetHostObjectResult(_info, name, rp) != 0)
      {
        gch.Free();
      }
    }

    /// <summary>
    /// Set the string return value.
    /// </summary>
    /// <param name="result">The string return value.</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void SetStringResult(string result)
    {
      if (result == null)
      {
        CSharpV8Library.CSharpV8CallInfo_SetNullResult(_info);
        return;
      }

      // The string is pinned only during the call, so the engine has to take its own copy of the
      // chars.
      fixed (char* pData = result)
      {
        CSharpV8Library.CSharpV8CallInfo_SetStringResult(_info, pData, result.Length);
      }
    }

    /// <summary>
    /// Set the script object return value.
    /// </summary>
    /// <param name="result">The string return value.</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void SetScriptObjectResult(string result)
    {
      if (result == null)
      {
        CSharpV8Library.CSharpV8CallInfo_SetNullResult(_info);
        return;
      }

      // The text is handed over pinned for the call only, in the same way as SetStringResult.
      fixed (char* pData = result)
      {
        CSharpV8Library.CSharpV8CallInfo_SetScriptObjectResult(_info, pData, result.Length);
      }
    }

    /// <summary>
    /// Set the int8 array return value.
    /// </summary>
    /// <param name="array">The 8-bit signed integer array return value.</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void SetInt8ArrayResult(ReadOnlySpan<sbyte> array)
    {
      // Fixing an empty span gives a null pointer, and it is passed together with length 0.
      fixed (sbyte* pData = array)
      {
        CSharpV8Library.CSharpV8CallInfo_SetInt8ArrayResult(_info, pData, array.Length);
      }
    }

    /// <summary>
    /// Set the uint8 array return value.
    /// </summary>
    /// <param name="array">The 8-bit unsigned integer array return value.</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void SetUint8ArrayResult(ReadOnlySpan<byte> array)
    {
      fixed (byte* pData = array)
      {
        CSharpV8Library.CSharpV8CallInfo_SetUint8ArrayResult(_info, pData, array.Length);
      }
    }

    /// <summary>
    /// Set the uint8 clamped array return value.
    /// </summary>
    /// <param name="array">The 8-bit unsigned integer clamped array return value.</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void SetUint8ClampedArrayResult(ReadOnlySpan<byte> array)
    {
      fixed (byte* pData = array)
      {
        CSharpV8Library.CSharpV8CallInfo_SetUint8ClampedArrayResult(_info, pData, array.Length);
      }
    }

    /// <summary>
    /// Set the int16 array return value.
    /// </summary>
    /// <param name="array">The 16-bit signed integer array return value.</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void SetInt16ArrayResult(ReadOnlySpan<short> array)
    {
      fixed (short* pData = array)
      {
        CSharpV8Library.CSharpV8CallInfo_SetInt16ArrayResult(_info, pData, array.Length);
      }
    }

    /// <summary>
    /// Set the uint16 array return value.
    /// </summary>
    /// <param name="array">The 16-bit unsigned integer array return value.</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void SetUint16ArrayResult(ReadOnlySpan<ushort> array)
    {
      fixed (ushort* pData = array)
      {
        CSharpV8Library.CSharpV8CallInfo_SetUint16ArrayResult(_info, pData, array.Length);
      }
    }

    /// <summary>
    /// Set the int32 array return value.
    /// </summary>
    /// <param name="array">The 32-bit signed integer array return value.</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void SetInt32ArrayResult(ReadOnlySpan<int> array)
    {
      fixed (int* pData = array)
      {
        CSharpV8Library.CSharpV8CallInfo_SetInt32ArrayResult(_info, pData, array.Length);
      }
    }

    /// <summary>
    /// Set the uint32 array return value.
    /// </summary>
    /// <param name="array">The 32-bit unsigned integer array return value.</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void SetUint32ArrayResult(ReadOnlySpan<uint> array)
    {
      fixed (uint* pData = array)
      {
        CSharpV8Library.CSharpV8CallInfo_SetUint32ArrayResult(_info, pData, array.Length);
      }
    }

    /// <summary>
    /// Set the big int64 array return value.
    /// </summary>
    /// <param name="array">The 64-bit signed integer array return value.</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void SetBigInt64ArrayResult(ReadOnlySpan<long> array)
    {
      fixed (long* pData = array)
      {
        CSharpV8Library.CSharpV8CallInfo_SetBigInt64ArrayResult(_info, pData, array.Length);
      }
    }

    /// <summary>
    /// Set the big uint64 array return value.
    /// </summary>
    /// <param name="array">The 64-bit unsigned integer array return value.</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void SetBigUint64ArrayResult(ReadOnlySpan<ulong> array)
    {
      fixed (ulong* pData = array)
      {
        CSharpV8Library.CSharpV8CallInfo_SetBigUint64ArrayResult(_info, pData, array.Length);
      }
    }

    /// <summary>
    /// Set the float16 array return value.
    /// </summary>
    /// <param name="array">The 16-bit floating number array return value.</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void SetFloat16ArrayResult(ReadOnlySpan<Half> array)
    {
      fixed (Half* pData = array)
      {
        CSharpV8Library.CSharpV8CallInfo_SetFloat16ArrayResult(_info, pData, array.Length);
      }
    }

    /// <summary>
    /// Set the float32 array return value.
    /// </summary>
    /// <param name="array">The 32-bit floating number array return value.</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void SetFloat32ArrayResult(ReadOnlySpan<float> array)
    {
      fixed (float* pData = array)
      {
        CSharpV8Library.CSharpV8CallInfo_SetFloat32ArrayResult(_info, pData, array.Length);
      }
    }

    /// <summary>
    /// Set the float64 array return value.
    /// </summary>
    /// <param name="array">The 64-bit floating number array return value.</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void SetFloat64ArrayResult(ReadOnlySpan<double> array)
    {
      fixed (double* pData = array)
      {
        CSharpV8Library.CSharpV8CallInfo_SetFloat64ArrayResult(_info, pData, array.Length);
      }
    }

    /// <summary>
    /// Set the null return value.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void SetNullResult()
    {
      CSharpV8Library.CSharpV8CallInfo_SetNullResult(_info);
    }

    /// <summary>
    /// Set the new promise resolver return value.
    /// The caller needs to make sure that the promise gets resolved later on.
    /// </summary>
    /// <returns>The new promise id or -1 if no promise could be created.</returns>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    nint SetPromiseResolverResult()
    {
      // This method is private, and its result is used only as the id of the promise to resolve
      // later.
      return CSharpV8Library.CSharpV8CallInfo_SetPromiseResolverResult(_info);
    }

    /// <summary>
    /// Set the task return value.
    /// </summary>
    /// <param name="task">The task to wait for and to set the result value from.</param>
    /// <remarks>
    /// Creates a new promise to wait asynchronously for the task to be completed.
    /// </remarks>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void SetTaskResult(Task task)
    {
      // The promise is created before the continuation is attached. This way the id exists even if
      // the task has already completed.
      var promiseId = SetPromiseResolverResult();
      // The engine pointer is copied into a local because a lambda inside a struct instance method
      // cannot capture this. The continuation therefore only holds the engine pointer and the
      // promise id.
      var engine = _info->Engine;
      // Only success or failure reaches the promise as 1 or 0. The task's result value and its
      // exception are not passed on. The continuation runs on the default scheduler, never inline
      // on the thread that completes the task.
      task.ContinueWith(
        x => CSharpV8Library.CSharpV8Engine_SetPromiseResolverResult(engine, promiseId, x.IsCompletedSuccessfully ? 1 : 0),
        CancellationToken.None,
        TaskContinuationOptions.RunContinuationsAsynchronously,
        TaskScheduler.Default);
    }

    /// <summary>
    /// Set the task return value.
    /// </summary>
    /// <param name="task">The task to wait for and to set the result value from.</param>
    /// <remarks>
    /// Creates a new promise to wait asynchronously for the task to be completed.
    /// </remarks>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void SetTaskResult<T>(Task<T> task)
    {
      var promiseId = SetPromiseResolverResult();
      var engine = _info->Engine;
      // Same as the non-generic overload: the T value is not forwarded, only whether the task
      // completed successfully.
      task.ContinueWith(
        x => { CSharpV8Library.CSharpV8Engine_SetPromiseResolverResult(engine, promiseId, x.IsCompletedSuccessfully ? 1 : 0); },
        CancellationToken.None,
        TaskContinuationOptions.RunContinuationsAsynchronously,
        TaskScheduler.Default);
    }

    /// <summary>
    /// Set the object return value.
    /// </summary>
    /// <param name="result">The value return value.</param>
    /// <remarks>Strings are always copied. This might be changed in future.</remarks>
    public void SetValueResult(object result)
    {
      // Cases are tested in order. A char is sent as its code unit, so 'A' becomes 65. long and
      // ulong values above 2^53 lose precision when widened to double. A Task<T> matches the Task
      // case. null and any unlisted type, including host objects, become a null result.
      switch (result)
      {
        case bool value:
          SetBooleanResult(value);
          break;
        case char value:
          SetNumberResult(value);
          break;
        case sbyte value:
          SetNumberResult(value);
          break;
        case short value:
          SetNumberResult(value);
          break;
        case int value:
          SetNumberResult(value);
          break;
        case long value:
          SetNumberResult(value);
          break;
        case byte value:
          SetNumberResult(value);
          break;
        case ushort value:
          SetNumberResult(value);
          break;
        case uint value:
          SetNumberResult(value);
          break;
        case ulong value:
          SetNumberResult(value);
          break;
        case decimal value:
          // decimal needs an explicit cast and may round. For example, 0.1m becomes the nearest
          // double.
          SetNumberResult((double)value);
          break;
        case float value:
          SetNumberResult(value);
          break;
        case double value:
          SetNumberResult(value);
          break;
        case string value:
          SetStringResult(value);
          break;
        case Task value:
          SetTaskResult(value);
          break;
        default:
          SetNullResult();
          break;
      }
    }

    [SkipLocalsInit]
    static void CreateString(Span<char> data, nint rawState)
    {
      var rawData = (nint*)rawState;
      var info = (CSharpV8CallInfoInternal*)rawData[0];
      var index = (int)rawData[1];
      var length = (int)rawData[2];

      // data is the buffer of the string being built, exactly length chars long. The native call
      // must fill all of it, because the string is not zeroed first.
      fixed (char* pData = &data.GetPinnableReference())
      {
        CSharpV8Library.CSharpV8CallInfo_GetStringArgument(info, index, pData, length);
      }
    }

    [SkipLocalsInit]
    static void CreateJsonString(Span<char> data, nint rawState)
    {
      var rawData = (nint*)rawState;
      var info = (CSharpV8CallInfoInternal*)rawData[0];
      var index = (int)rawData[1];
      var length = (int)rawData[2];

      // The serialized object is written straight into the new string's buffer, as in
      // CreateString.
      fixed (char* pData = &data.GetPinnableReference())
      {
        CSharpV8Library.CSharpV8CallInfo_GetScriptObjectArgument(info, index, pData, length);
      }
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    static int CopyBoolean(bool boolean, Span<char> target)
    {
      // Both literals go through CopyString, so a target that is too short receives nothing and
      // gets back 4 or 5.
      return boolean
        ? CopyString("true", target)
        : CopyString("false", target);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    static int CopyNumber(double number, Span<char> target)
    {
      // The default format and the invariant culture are used, so the decimal separator is always
      // '.' whatever the thread culture is.
      if (!number.TryFormat(target, out var written, [], CultureInfo.InvariantCulture))
      {
        return number.ToString(CultureInfo.InvariantCulture).Length;
      }

      return written;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    static int CopyString(string text, Span<char> target)
    {
      // Nothing is written unless the whole text fits. The full length is still returned, so the
      // caller can size a buffer and call again. For example, "false" with a 3-char target writes
      // nothing and returns 5.
      if (target.Length >= text.Length)
      {
        text.CopyTo(target);
      }

      return text.Length;
    }
  }
}
