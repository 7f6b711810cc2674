/*
 * Lubricants tagged STD for Standard 0 and FB for FoodQuality 1.
 */
using Shared.Database.Infrastructure.Enums.Extensions;

namespace Shared.Database.Infrastructure.Enums;
public enum LubricantTypeDb
{
    [DbString("STD")] Standard = 0,
    [DbString("FB")] FoodQuality = 1
}
