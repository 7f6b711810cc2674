/*
 * Reads named properties of a SizerObject, one method per value kind, matching the writes in
 * IPropertyPersistence. Bool, int, enum, double, SZDouble and DateTime reads return nullable
 * results, so callers must handle null. Two members read from a SizerArticle only: its Mlfb and a
 * dictionary of extension texts.
 */
using System;
using System.Collections.Generic;
using Shared.Common.Infrastructure.Commons.ProjectNavigation;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;
using Shared.Common.Infrastructure.Commons.NumericValue;

namespace Shared.Common.Infrastructure.Commons.Persistence;

public interface IReadOnlyPropertyPersistence
{
    string ReadString(SizerObject sizerObject, string propertyName);
    bool? ReadBool(SizerObject sizerObject, string propertyName);
    int? ReadInt(SizerObject sizerObject, string propertyName);
    T? ReadEnum<T>(SizerObject sizerObject, string propertyName) where T : struct, Enum, IConvertible;
    List<T> ReadEnumList<T>(SizerObject sizerObject, string propertyName) where T : struct, Enum, IConvertible;
    double? ReadDouble(SizerObject sizerObject, string propertyName);
    SZDouble? ReadSZDouble(SizerObject sizerObject, string propertyName);
    /// <summary>
    /// Unlike the other reads, this one takes a unit group id and optional minimum and maximum
    /// values alongside the property name.
    /// </summary>
    NumericInputValue ReadNumericInputValue(SizerObject sizerObject, string propertyName, UnitGroupId unitGroupId, double? minVal, double? maxVal);
    T ReadObject<T>(SizerObject sizerObject, string propertyName) where T : class;
    DateTime? ReadDateTime(SizerObject sizerObject, string propertyName);
    string GetMlfb(SizerArticle sizerArticle);
    IReadOnlyDictionary<string, string> GetExtensionTexts(SizerArticle sizerArticle);
}
