/*
 * Secondary types Standard 0 and Extended 1, with texts equal to their names.
 */
using Shared.Database.Infrastructure.Enums.Extensions;

namespace Shared.Database.Infrastructure.Enums;
public enum LinearMotorSecondaryTypeDb
{
    [DbString("Standard")] Standard = 0,
    [DbString("Extended")] Extended = 1
}
