/*
 * Extends IReadOnlyPropertyPersistence with writes to named properties of a SizerObject. Each
 * value kind has Write, Copy and Delete members: string, bool, int, enum, enum list, double,
 * SZDouble, NumericInputValue, object and DateTime. NumericInputValue also has
 * WriteNumericInputValueWithPossibleNullValue. Each Copy member takes a source and a target object
 * together with a default value of the property's type. Writes of bool, int, enum, double,
 * SZDouble and DateTime take nullable arguments, so null can be passed as the value.
 */
using System;
using System.Collections.Generic;
using Shared.Common.Infrastructure.Commons.ProjectNavigation;
using Siemens.Sizer.Significance;
using Shared.Common.Infrastructure.Commons.NumericValue;

namespace Shared.Common.Infrastructure.Commons.Persistence;

public interface IPropertyPersistence : IReadOnlyPropertyPersistence
{
    void WriteString(SizerObject sizerObject, string propertyName, string value);
    /// <summary>
    /// The Copy members share this shape: source, target, property name, then a default of the same
    /// type as the value.
    /// </summary>
    void CopyString(SizerObject source, SizerObject target, string propertyName, string defaultValue);
    void DeleteString(SizerObject sizerObject, string propertyName);
    void WriteBool(SizerObject sizerObject, string propertyName, bool? value);
    void CopyBool(SizerObject source, SizerObject target, string propertyName, bool? defaultValue);
    void DeleteBool(SizerObject sizerObject, string propertyName);
    void WriteInt(SizerObject sizerObject, string propertyName, int? value);
    void CopyInt(SizerObject source, SizerObject target, string propertyName, int? defaultValue);
    void DeleteInt(SizerObject sizerObject, string propertyName);
    /// <summary>
    /// T must be a non-nullable enum type, and T? lets callers pass null.
    /// </summary>
    void WriteEnum<T>(SizerObject sizerObject, string propertyName, T? value) where T : struct, Enum, IConvertible;
    void CopyEnum<T>(SizerObject source, SizerObject target, string propertyName, T? defaultValue) where T : struct, Enum, IConvertible;
    /// <summary>
    /// Takes any IEnumerable&lt;T&gt;, while ReadEnumList hands back a List&lt;T&gt;.
    /// </summary>
    void WriteEnumList<T>(SizerObject sizerObject, string propertyName, IEnumerable<T> values) where T : struct, Enum, IConvertible;
    void CopyEnumList<T>(SizerObject source, SizerObject target, string propertyName, IEnumerable<T> defaultValues) where T : struct, Enum, IConvertible;
    /// <summary>
    /// Enum values and enum lists each have their own delete, so use the one that matches how the
    /// property was written.
    /// </summary>
    void DeleteEnum(SizerObject sizerObject, string propertyName);
    void DeleteEnumList(SizerObject sizerObject, string propertyName);
    void WriteDouble(SizerObject sizerObject, string propertyName, double? value);
    void CopyDouble(SizerObject source, SizerObject target, string propertyName, double? defaultValue);
    void DeleteDouble(SizerObject sizerObject, string propertyName);
    void WriteSZDouble(SizerObject sizerObject, string propertyName, SZDouble? value);
    void CopySZDouble(SizerObject source, SizerObject target, string propertyName, SZDouble? defaultValue);
    void DeleteSZDouble(SizerObject sizerObject, string propertyName);
    void WriteNumericInputValue(SizerObject sizerObject, string propertyName, NumericInputValue value);
    void CopyNumericInputValue(SizerObject source, SizerObject target, string propertyName, NumericInputValue defaultValue);
    /// <summary>
    /// Has the same parameters as WriteNumericInputValue; only the name sets the two apart.
    /// </summary>
    void WriteNumericInputValueWithPossibleNullValue(SizerObject sizerObject, string propertyName, NumericInputValue value);
    void DeleteNumericInputValue(SizerObject sizerObject, string propertyName);
    /// <summary>
    /// T is limited to reference types, matching ReadObject&lt;T&gt; on the read side.
    /// </summary>
    void WriteObject<T>(SizerObject sizerObject, string propertyName, T value) where T : class;
    void CopyObject<T>(SizerObject source, SizerObject target, string propertyName, T defaultValue) where T : class;
    void DeleteObject(SizerObject sizerObject, string propertyName);
    void WriteDateTime(SizerObject sizerObject, string propertyName, DateTime? value);
    void CopyDateTime(SizerObject source, SizerObject target, string propertyName, DateTime? defaultValue);
    void DeleteDateTime(SizerObject sizerObject, string propertyName);
}
