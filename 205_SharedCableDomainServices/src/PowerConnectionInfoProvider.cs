using Shared.Cable.DomainModel.Connections;
using Shared.Cable.DomainServices.Interfaces.Database;
using Shared.Common.DomainModel.Commons;
using Shared.Cable.DomainServices.Interfaces;
using System;

namespace Shared.Cable.DomainServices
{
    /// <summary>Produces a <see cref="CableConnectionInfo"/> object. It aggregates info about the current power cable (incl. flying lead), 
    /// which can be provided to <see cref="CableOrderNumberMatchingList.GetCurrentNrMatchingInfo"/>.</summary>
    public class PowerConnectionInfoProvider
    {
        private IDBAdapterForCables DbAdapterForCables { get; }

        // Note that these 2 properties are "internal" (not "private"), since these are tested in unit tests.

        /// <summary>Gets the motor order number for sizing a power cable, which is provided as parameter to this class.</summary>
        internal string OrderNumberMotor { get; }
        /// <summary>Gets the short options string (besides cable gland) for sizing a power cable, which is provided as parameter to this class.</summary>
        internal string ShortOptionsMotor { get; }

        /// <summary>Initializes an instance of <see cref="PowerConnectionInfoProvider"/>.
        /// The platform typically is your connection and the <see cref="ISelectedMotorInfo"/> object is the containing Sizing Object.
        /// Uses the currently selected motor (<paramref name="selectedMotorInfo"/>) as the source for power connection info.</summary>
        /// <param name="dbAdapterForCables">Provides the database access methods for this platform-independent class.</param>
        /// <param name="selectedMotorInfo">Provides access to the currently selected motor's order number and short options.</param>
        /// <exception cref="ArgumentNullException"><paramref name="selectedMotorInfo"/> is null, or <paramref name="dbAdapterForCables"/> is null.</exception>
        public PowerConnectionInfoProvider(IDBAdapterForCables dbAdapterForCables, ISelectedMotorInfo selectedMotorInfo)
        {
            DbAdapterForCables = dbAdapterForCables ?? throw new ArgumentNullException(nameof(dbAdapterForCables));
            if (selectedMotorInfo == null) { throw new ArgumentNullException(nameof(selectedMotorInfo)); }

            // The motor identifier is split into order number and short options here, so both
            // values are fixed for the lifetime of this instance.
            OrderNumberOperations orderNumberOps = new OrderNumberOperations(selectedMotorInfo.GetMotorIdentifier4PowerConn());
            // A null order number or null short options from the identifier is reported as an
            // ArgumentException naming selectedMotorInfo, not as ArgumentNullException.
            OrderNumberMotor = orderNumberOps.GetOrderNumber() ?? throw new ArgumentException(nameof(selectedMotorInfo));
            ShortOptionsMotor = orderNumberOps.GetShortOptionsAsString() ?? throw new ArgumentException(nameof(selectedMotorInfo));
        }

        /// <summary>Initializes an instance of <see cref="PowerConnectionInfoProvider"/>. This parametrized constructor provides a convenience 
        /// where the order number and the short options string have already been extracted.
        /// <para/>The parameters are the parts of a full order number after the "-" (eg.: "1FW61.2-5AA.." --> We need to provide "5AA.." as
        /// the <paramref name="orderNumberMotor"/> and "abcE" as the <paramref name="shortOptionsMotor"/> if Q11 E is set i.e. "-Q11-1=E" ).</summary>
        /// <exception cref="ArgumentNullException"><paramref name="shortOptionsMotor"/> is null, or <paramref name="orderNumberMotor"/> is null, or
        /// <paramref name="dbAdapterForCables"/> is null.</exception>
        public PowerConnectionInfoProvider(IDBAdapterForCables dbAdapterForCables, string orderNumberMotor, string shortOptionsMotor)
        {
            DbAdapterForCables = dbAdapterForCables ?? throw new ArgumentNullException(nameof(dbAdapterForCables));
            OrderNumberMotor = orderNumberMotor ?? throw new ArgumentNullException(nameof(orderNumberMotor));
            ShortOptionsMotor = shortOptionsMotor ?? throw new ArgumentNullException(nameof(shortOptionsMotor));
        }

        /// <summary>Initializes an instance of <see cref="PowerConnectionInfoProvider"/>.</summary>
        public PowerConnectionInfoProvider(IDBAdapterForCables dbAdapterForCables)
        {
            // This constructor leaves OrderNumberMotor and ShortOptionsMotor null, and those nulls
            // are passed unchanged to the database lookups below.
            DbAdapterForCables = dbAdapterForCables ?? throw new ArgumentNullException(nameof(dbAdapterForCables));
        }

        /// <summary>
        /// Gets the power cable connection information based on the current motor and cabinet selection.
        /// This method requires motor information to be provided (through the constructor either directly or by <see cref="ISelectedMotorInfo"/>), 
        /// otherwise motor-specific information cannot be retrieved.
        /// <para/>Provides info when there is a connection taken from the DB (first one for the motor) as well as when there is no connection in the DB.
        /// <para/>Cabinet is not taken into account (cabinet has no impact).
        /// </summary>
        public CableConnectionInfo GetPowerConnectionInfo()
        {
            // Only the first power connection the adapter returns for this motor and option
            // combination is used; any further connections are ignored.
            PowerConnectionMotor powerConn = DbAdapterForCables.GetFirstPowerConnection4Motor(OrderNumberMotor, ShortOptionsMotor);
            return CreatePowerConnectionInfo(powerConn);
        }

        /// <summary>Provides the power cable tail length (begin of flying lead) for a motor (motor order number and short options are taken from the 
        /// <see cref="PowerConnectionInfoProvider"/> constructor values). If there is no power connection (none in the DB or no motor data provided),
        /// then a length of 0.0 is returned.</summary>
        public double GetPowerCableTailLength4Motor()
        {
            // The value comes straight from the adapter with no local handling, so the 0.0 result
            // for "no connection" depends on the adapter.
            return DbAdapterForCables.GetPowerCableTailLength4Motor(OrderNumberMotor, ShortOptionsMotor);
        }

        /// <summary>Create <see cref="CableConnectionInfo"/> for a power connection.</summary>
        internal static CableConnectionInfo CreatePowerConnectionInfo(PowerConnectionMotor powerConnection4Motor)
        {
            // Default for a missing connection: no length specified, length 0.0, no tail cable
            // specified, and not tail-only.
            CableConnectionInfo result = CableConnectionInfo.CreateCableConnectionInfoValidConnection(false, 0.0, false, false);
            if (powerConnection4Motor == null) { return result; }
            return CableConnectionInfo.CreateCableConnectionInfoValidConnection(
                hasCableTail:            powerConnection4Motor.CableTailLength.HasValue, 
                cableTailLength:         powerConnection4Motor.CableTailLength ?? 0.0, 
                hasBasicCable:           !string.IsNullOrEmpty(powerConnection4Motor.BasicCable), 
                isCableTailOnly:         powerConnection4Motor.IsCableTailOnly);
        }
    }
}
