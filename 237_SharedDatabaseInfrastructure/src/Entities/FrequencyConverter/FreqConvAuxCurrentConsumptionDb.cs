/*
 * Adds nothing to AuxCurrentConsumptionDb; it only gives frequency-converter data a separate
 * entity type.
 */
using Shared.Database.Infrastructure.Entities.Common;

namespace Shared.Database.Infrastructure.Entities.FrequencyConverter
{
    public class FreqConvAuxCurrentConsumptionDb : AuxCurrentConsumptionDb
    {
    }
}
