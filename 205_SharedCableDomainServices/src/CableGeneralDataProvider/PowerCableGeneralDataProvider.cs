/*
 * Fetches the general data of a power cable by order number, using a separate adapter query for
 * base, adapter and extension cables. Each method passes the order number unchanged. When the
 * query finds no cable, the null-conditional access stops before GeneralData and the method
 * returns null. The adapter is the only state.
 */
using Shared.Cable.DomainModel;
using Shared.Cable.DomainServices.Interfaces.Database;

namespace Shared.Cable.DomainServices.CableGeneralDataProvider
{
    public class PowerCableGeneralDataProvider : ICableGeneralDataProvider
    {
        public PowerCableGeneralDataProvider(IDBAdapterForCables dbAdapterForCables)
        {
            this.DbAdapterForCables = dbAdapterForCables;
        }

        public IDBAdapterForCables DbAdapterForCables { get; }

        public CableGeneralData GetBaseCableGeneralData(string cableOrderNumber)
        {
            return this.DbAdapterForCables.GetBasePowerCableFromOrderNumber(cableOrderNumber)?.GeneralData;
        }

        public CableGeneralData GetAdapterCableGeneralData(string cableOrderNumber)
        {
            return this.DbAdapterForCables.GetAdapterCableFromOrderNumber(cableOrderNumber)?.GeneralData;
        }

        public CableGeneralData GetExtensionCableGeneralData(string cableOrderNumber)
        {
            return this.DbAdapterForCables.GetPowerCableExtensionFromOrderNumber(cableOrderNumber)?.GeneralData;
        }
    }
}
