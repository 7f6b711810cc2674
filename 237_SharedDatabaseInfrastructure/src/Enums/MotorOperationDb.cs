/*
 * Operation kinds, tagged N for DirectNetwork 0 and U for ConverterOperation 1.
 */
using Shared.Database.Infrastructure.Enums.Extensions;

namespace Shared.Database.Infrastructure.Enums;
public enum MotorOperationDb
{
    [DbString("N")] DirectNetwork = 0,
    [DbString("U")] ConverterOperation = 1
}
