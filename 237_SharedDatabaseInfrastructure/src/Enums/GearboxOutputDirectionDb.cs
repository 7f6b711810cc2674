/*
 * Output direction, Axial 0 or Angled 1, with texts equal to their names.
 */
using Shared.Database.Infrastructure.Enums.Extensions;

namespace Shared.Database.Infrastructure.Enums;
public enum GearboxOutputDirectionDb
{
    [DbString("Axial")] Axial = 0,
    [DbString("Angled")] Angled = 1
}
