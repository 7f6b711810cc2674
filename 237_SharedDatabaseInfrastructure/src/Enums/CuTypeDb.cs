/*
 * CU types with DbString texts; Integrated pairs with INT, and the others match their member
 * names.
 */
using Shared.Database.Infrastructure.Enums.Extensions;

namespace Shared.Database.Infrastructure.Enums;

public enum CuTypeDb
{
    [DbString("CU32X")] CU32X,
    [DbString("INT")] Integrated,
    [DbString("NX10")] NX10,
    [DbString("NX15")] NX15
}
