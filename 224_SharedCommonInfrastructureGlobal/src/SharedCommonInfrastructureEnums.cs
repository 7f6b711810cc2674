/*
 * Two enums classify units by input or output list and by direction of relevance, the latter
 * carrying readable Description texts.
 */
using System.ComponentModel;

namespace Shared.Common.Infrastructure.Globalization;

public enum UnitListType { List4Input, List4Output }

public enum UnitRelevance
{
    [Description("Unit is important for input and output")]
    InAndOutput,

    [Description("Unit is important for input")]
    Input,

    [Description("Unit is important for output")]
    Output
}
