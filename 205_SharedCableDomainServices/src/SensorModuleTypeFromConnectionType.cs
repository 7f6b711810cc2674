using Shared.Cable.DomainModel;

namespace Shared.Cable.DomainServices
{
    /// <summary>Provides a method to convert <see cref="SignalConnectionType"/> to <see cref="CableAddArticleType"/>.</summary>
    public static class SensorModuleTypeFromConnectionType
    {
        /// <summary>Maps a <see cref="SignalConnectionType"/> to <see cref="CableAddArticleType"/>.</summary>
        public static CableAddArticleType ToSensorModuleType(this SignalConnectionType signalConnectionType)
        {
            // Several connection types share one article type: the three SMC30 interfaces all give
            // Smc30, and an integrated SMC interface gives its module type. Any unlisted type,
            // including UNKNOWN, maps to CableAddArticleType.Unknwon.
            return signalConnectionType switch
            {
                SignalConnectionType.SIG_SMC10 => CableAddArticleType.Smc10,
                SignalConnectionType.SIG_SMC20 => CableAddArticleType.Smc20,
                SignalConnectionType.SIG_SMC30_TERMINALS => CableAddArticleType.Smc30,
                SignalConnectionType.SIG_SMC30_SUBD => CableAddArticleType.Smc30,
                SignalConnectionType.SIG_SMC30_TERMINALS_SUBD => CableAddArticleType.Smc30,
                SignalConnectionType.SIG_SME20 => CableAddArticleType.Sme20,
                SignalConnectionType.SIG_SME25 => CableAddArticleType.Sme25,
                SignalConnectionType.SIG_SME120 => CableAddArticleType.Sme120,
                SignalConnectionType.SIG_SME125 => CableAddArticleType.Sme125,
                SignalConnectionType.SIG_SMC40 => CableAddArticleType.Smc40,
                SignalConnectionType.SIG_INT_SMC10 => CableAddArticleType.Smc10,
                SignalConnectionType.SIG_INT_SMC20 => CableAddArticleType.Smc20,
                SignalConnectionType.SIG_INT_SMC30_TERMINALS => CableAddArticleType.Smc30,
                _ => CableAddArticleType.Unknwon,
            };
        }
    }
}
