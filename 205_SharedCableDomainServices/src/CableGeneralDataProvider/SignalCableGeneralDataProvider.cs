/*
 * Fetches general data for signal cables by order number through the database adapter and returns
 * null when no cable is found. All three methods, including the adapter and extension variants,
 * run the same base signal cable query. For a given order number they therefore return the same
 * data. The adapter is the only state.
 */
using Shared.Cable.DomainModel;
using Shared.Cable.DomainServices.Interfaces.Database;

namespace Shared.Cable.DomainServices.CableGeneralDataProvider
{
    public class SignalCableGeneralDataProvider : ICableGeneralDataProvider
    {
        public SignalCableGeneralDataProvider(IDBAdapterForCables dbAdapterForCables)
        {
            this.DbAdapterForCables = dbAdapterForCables;
        }

        public IDBAdapterForCables DbAdapterForCables { get; }

        public CableGeneralData GetBaseCableGeneralData(string cableOrderNumber)
        {
            return this.DbAdapterForCables.GetBaseSignalCableFromOrderNumber(cableOrderNumber)?.GeneralData;
        }

        public CableGeneralData GetAdapterCableGeneralData(string cableOrderNumber)
        {
            return this.DbAdapterForCables.GetBaseSignalCableFromOrderNumber(cableOrderNumber)?.GeneralData;
        }

        public CableGeneralData GetExtensionCableGeneralData(string cableOrderNumber)
        {
            return this.DbAdapterForCables.GetBaseSignalCableFromOrderNumber(cableOrderNumber)?.GeneralData;
        }
    }
}
