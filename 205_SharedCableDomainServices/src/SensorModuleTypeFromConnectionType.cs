using Shared.Cable.DomainModel;

namespace Shared.Cable.DomainServices
{
    /// <summary>Provides a method to convert <see cref="SignalConnectionType"/> to <see cref="CableAddArticleType"/>.</summary>
    public static class SensorModuleTypeFromConnectionType
    {
        /// <summary>Maps a <see cref="SignalConnectionType"/> to <see cref="CableAddArticleType"/>.</summary>
        public static CableAddArticleType ToSensorModuleType(this SignalConnectionType signalConnectionType)
        {
            // Several connection types share one article type: SMC20Cabinet and SMC20Motor both
            // give SMC30, and SMAC20Motor gives SMAxHS rather than SMAx20. Any unlisted type,
            // including None, maps to CableAddArticleType.None.
            return signalConnectionType switch
            {
                SignalConnectionType.SMC10 => CableAddArticleType.SMC10,
                SignalConnectionType.SMC20 => CableAddArticleType.SMC20,
                SignalConnectionType.SMC30 => CableAddArticleType.SMC30,
                SignalConnectionType.SMC20Cabinet => CableAddArticleType.SMC30,
                SignalConnectionType.SMC20Motor => CableAddArticleType.SMC30,
                SignalConnectionType.SMAxS => CableAddArticleType.SMAxx,
                SignalConnectionType.SMAC20 => CableAddArticleType.SMAx20,
                SignalConnectionType.SMAHC => CableAddArticleType.SMAxHC,
                SignalConnectionType.SMAHS => CableAddArticleType.SMAxHS,
                SignalConnectionType.SMAxM => CableAddArticleType.SMAx30,
                SignalConnectionType.Sin_CosMotorUnit4G => CableAddArticleType.Sin_CosMotor,
                SignalConnectionType.SMAC20Motor => CableAddArticleType.SMAxHS,
                SignalConnectionType.SMAHCMotor => CableAddArticleType.SMAx30,
                _ => CableAddArticleType.None,
            };
        }
    }
}
