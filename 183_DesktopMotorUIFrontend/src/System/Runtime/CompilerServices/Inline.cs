/*
 * Provides a four-slot inline buffer struct and file-local helpers that treat a buffer as its
 * first element to give a span or an element reference. Callers must keep the length and index
 * within the buffer.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace System.Runtime.CompilerServices;

file static class InlineArrayHelpers
{
    internal static ReadOnlySpan<TElement> InlineArrayAsReadOnlySpan<TBuffer, TElement>(in TBuffer buffer, int length)
    {
        return MemoryMarshal.CreateReadOnlySpan(
            in Unsafe.As<TBuffer, TElement>(ref Unsafe.AsRef(in buffer)),
            length);
    }

    internal static ref TElement InlineArrayElementRef<TBuffer, TElement>(ref TBuffer buffer, int index)
    {
        return ref Unsafe.Add(ref Unsafe.As<TBuffer, TElement>(ref buffer), index);
    }
}

[StructLayout(LayoutKind.Auto)]
[InlineArray(4)]
internal struct InlineArray4<T>
{
    private T _element0;
}
