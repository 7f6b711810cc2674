/*
 * External filter choices; NoExternalFilter is zero and thus the default.
 */
using System;

namespace Shared.Converter.DomainModel.Common.Enums;

public enum ExternalFilterTypes
{
    NoExternalFilter,
    ExternalFilterC1,
    ExternalFilterC2,
    ExternalFilterC3
}
