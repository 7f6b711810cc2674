/*
 * Line module kinds 0 to 2 whose texts spell out full words; for example, Smart is tagged Smart
 * Line Module.
 */
using Shared.Database.Infrastructure.Enums.Extensions;

namespace Shared.Database.Infrastructure.Enums;
public enum LineModuleTypeDb
{
    [DbString("Active Line Module")] Active = 0,
    [DbString("Smart Line Module")] Smart = 1,
    [DbString("Basic Line Module")] Basic = 2
}
