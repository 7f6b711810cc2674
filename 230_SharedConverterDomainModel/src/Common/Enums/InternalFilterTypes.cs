/*
 * Internal line filter choices; NoInternalFilter is zero and thus the default.
 */
using System;

namespace Shared.Converter.DomainModel.Common.Enums;

public enum InternalFilterTypes
{
    NoInternalFilter,
    InternalLineFilterC1,
    InternalLineFilterC2,
    InternalLineFilterC3
}
