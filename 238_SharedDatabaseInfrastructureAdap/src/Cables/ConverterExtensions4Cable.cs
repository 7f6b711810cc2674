using Shared.Cable.DomainModel;
using Shared.Cable.DomainModel.Connections;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Database.Infrastructure.Entities.CablesNew;
using Shared.Database.Infrastructure.Enums;
using Shared.Motor.DomainModel.AlienMotor.Data;
using Shared.Motor.DomainModel.Enums.AlienMotor;
using Siemens.Sizer.Significance;
using CableConnectorMotor = Shared.Cable.DomainModel.CableConnectorMotorSideStarDelta;
using CableConnectorMotorDb = Shared.Database.Infrastructure.Enums.CableConnectorMotorSideDb;
using ConverterExtensionMethods = Shared.Database.Infrastructure.Adapters.Common.ConverterExtensionMethods;
using EncoderType = Shared.Common.DomainModel.Commons.Enums.EncoderType;
using EncoderTypeDb = Shared.Database.Infrastructure.Enums.EncoderTypeDb;
using EncoderTypeDbEnumeration = Shared.Database.Infrastructure.Enums.EncoderTypeDb;
using EncoderTypeEnumeration = Shared.Common.DomainModel.Commons.Enums.EncoderType;
using JBusCableAddArticle = Shared.Cable.DomainModel.CableAddArticle;
using JBusCableAddArticleType = Shared.Cable.DomainModel.CableAddArticleType;
using JBusCableBaseModule = Shared.Cable.DomainModel.CableGeneralData;
using JBusPreAssemblingTypeEnumeration = Shared.Cable.DomainModel.PreAssemblingType;
using OtherMotorCableVariant = Shared.Motor.DomainModel.Enums.AlienMotor.PowerCableVariant;
using OtherMotorCableVariantDb = Shared.Database.Infrastructure.Enums.OtherMotorsCableVariantDb;
using OtherMotorConnectorPower = Shared.Motor.DomainModel.AlienMotor.Data.OrderNumbers4PowerConn;
using OtherMotorConnectorPowerDb = Shared.Database.Infrastructure.Entities.CablesNew.PowerConnOrderNumbersOtherMotorsDb;
using OtherMotorConnectorPowerDbEnumeration = Shared.Database.Infrastructure.Enums.OtherMotorsConnectorsPowerDb;
using OtherMotorConnectorPowerEnumeration = Shared.Motor.DomainModel.Enums.AlienMotor.PowerCableConnector;
using OtherMotorConnectorSignal = Shared.Motor.DomainModel.AlienMotor.Data.OrderNumbers4SignalConn;
using OtherMotorConnectorSignalDb = Shared.Database.Infrastructure.Entities.CablesNew.SignalConnOrderNumbersOtherMotorsDb;
using OtherMotorConnectorSignalDbEnumeration = Shared.Database.Infrastructure.Enums.OtherMotorsConnectorsSignalDb;
using OtherMotorConnectorSignalEnumeration = Shared.Motor.DomainModel.Enums.AlienMotor.SignalConnector;
using OtherMotorTechnologyDb = Shared.Database.Infrastructure.Enums.OtherMotorsTypesDb;
using OtherMotorTechnologyDbEnumeration = Shared.Database.Infrastructure.Enums.OtherMotorsTypesDb;
using OtherMotorTechnologyEnumeration = Shared.Motor.DomainModel.Enums.AlienMotor.Technology;
using OtherMotorTypeDb = Shared.Database.Infrastructure.Enums.OtherMotorsEncoderTypesDb;
using OtherMotorTypeDbEnumeration = Shared.Database.Infrastructure.Enums.OtherMotorsEncoderTypesDb;
using OtherMotorTypeEnumeration = Shared.Motor.DomainModel.Enums.AlienMotor.SignalType;
using PowerCableDb = Shared.Database.Infrastructure.Entities.CablesNew.PowerCableBasicDb;
using PowerCableExtensionDb = Shared.Database.Infrastructure.Entities.CablesNew.PowerCableExtensionDb;
using PreAssemblingTypeEnumeration = Shared.Cable.DomainModel.PreAssemblingType;
using SafetyIntegratedLevel = Shared.Common.DomainModel.Commons.Enums.SILLevel;
using SafetyIntegratedLevelDbEnumeration = Shared.Database.Infrastructure.Enums.SafetyIntegratedLevelDb;
using SensorModuleDb = Shared.Database.Infrastructure.Entities.CablesNew.SensorModuleDb;
using SignalCableDb = Shared.Database.Infrastructure.Entities.CablesNew.SignalCableDb;
using SignalCableTypeDbEnumeration = Shared.Database.Infrastructure.Enums.SignalCableTypeDb;
using SignalCableTypeEnumeration = Shared.Cable.DomainModel.SignalCableType;
using SignalConnectionDb = Shared.Database.Infrastructure.Entities.CablesNew.SignalConnectionsDb;
using SignalConnectionDmsDb = Shared.Database.Infrastructure.Entities.CablesNew.SignalConnectionsDmsDb;
using SignalConnectionTypeDbEnumeration = Shared.Database.Infrastructure.Enums.SignalConnectionTypeDb;
using SignalConnectionTypeEnumeration = Shared.Cable.DomainModel.SignalConnectionType;
using AdapterCableDb = Shared.Database.Infrastructure.Entities.CablesNew.AdapterCableDb;
using Precondition = Shared.Common.DomainModel.Commons.GuardClauses.Precondition;

namespace Shared.Database.Infrastructure.Adapters.Cables
{
    /// <summary>
    /// Converter to Map Sql EfDb Objects to Sizer Objects
    /// </summary>
    public static class ConverterExtensions4Cable
    {
        #region Convert existing Database Object to SIZER Object

        public static PowerConnectionMotor ToSizerObject(this PowerConnectionsMotorDb data)
        {
            // Nullable text columns such as the adapter order number and the hint message become
            // empty strings, so the domain object never receives null for them. CableTailLength
            // and the flags pass through unchanged.
            return new PowerConnectionMotor(data.CableTailLength, data.BasicCableOrderNumber, SplitIntoHashSet(data.BasicCableAddArticles), data.AdapterCableOrderNumber ?? string.Empty, data.ExtensionAllowed, data.CableTailOnly, data.BasicCableHintMessage ?? string.Empty);
        }

        public static PowerConnectionConverter ToSizerObject(this PowerConnectionsFreqConvDb data)
        {
            // A missing ConnectionPointCompensation becomes 2.0, so the converter connection
            // always carries a number. Add-article lists go through SplitIntoHashSet, so a null
            // column gives an empty set.
            return new PowerConnectionConverter(data.BasicCableOrderNumber, SplitIntoHashSet(data.BasicCableAddArticles), data.BasicCableHintMessage ?? string.Empty, data.ConnectionPointCompensation ?? 2.0);
        }

        /// <summary>
        /// Splits a stored '|'-separated list into a set. Null or empty input gives an empty set
        /// rather than null. Empty segments are dropped, duplicates collapse and entries are not
        /// trimmed. For example, "A||B|A" becomes {A, B}, while "A| B" keeps " B" with its leading
        /// space. The set does not keep the stored order.
        /// </summary>
        private static HashSet<string> SplitIntoHashSet(string? source)
        {
            var hashSet = new HashSet<string>();
            if (string.IsNullOrEmpty(source))
            {
                return hashSet;
            }

            foreach (var item in source.Split('|', StringSplitOptions.RemoveEmptyEntries))
            {
                hashSet.Add(item);
            }

            return hashSet;
        }

        public static SignalConnection ToSizerObject(this SignalConnectionDb data)
        {
            // Nullable lengths stay null after the cast to SZDouble?, so "no tail length" and "no
            // max length" remain distinct from zero. A null AdapterCableOnly reads as false, and
            // the text columns default to empty strings.
            return new SignalConnection((SZDouble?)data.MotorCableTailLength, ToSizerEnum(data.ConnectionType), data.ShowCustomCableDisclaimer, data.HandleAs2Encoders, (SZDouble?)data.MaxLength, data.BasicCable ?? string.Empty, SplitIntoHashSet(data.BasicCableAddArticles), data.ExtensionCable ?? string.Empty, SplitIntoHashSet(data.AddArticlePerExtension), data.BasicCableHintMessage ?? string.Empty, data.CableTailOnly, data.AdapterCableOnly ?? false, data.AdapterCable ?? string.Empty);
        }

        public static SignalConnection ToSizerObject(this SignalConnectionDmsDb data)
        {
            // DMS rows have no tail length, disclaimer, tail-only or adapter data. Those values
            // are fixed here as null, false, false, false and empty. MaxLength is cast to a
            // non-nullable SZDouble, so this row type always yields a max length.
            return new SignalConnection(null, ToSizerEnum(data.ConnectionType), false, data.HandleAs2Encoders, (SZDouble)data.MaxLength, data.BasicCable ?? string.Empty, SplitIntoHashSet(data.BasicCableAddArticles), data.ExtensionCable ?? string.Empty, SplitIntoHashSet(data.AddArticlePerExtension), data.BasicCableHintMessage ?? string.Empty, false, false, string.Empty);
        }

        /// <summary>
        /// Maps the stored connection type one to one by name. Any stored value not listed becomes
        /// None, while a stored Unknown stays Unknown, so the two outcomes can be told apart.
        /// </summary>
        public static SignalConnectionTypeEnumeration ToSizerEnum(this SignalConnectionTypeDbEnumeration connectionDb)
        {
            return connectionDb switch
            {
                SignalConnectionTypeDbEnumeration.Single_2k => SignalConnectionTypeEnumeration.Single_2k,
                SignalConnectionTypeDbEnumeration.Single_3k => SignalConnectionTypeEnumeration.Single_3k,
                SignalConnectionTypeDbEnumeration.Single_4k => SignalConnectionTypeEnumeration.Single_4k,
                SignalConnectionTypeDbEnumeration.Single_5k => SignalConnectionTypeEnumeration.Single_5k,
                SignalConnectionTypeDbEnumeration.Single_6k => SignalConnectionTypeEnumeration.Single_6k,
                SignalConnectionTypeDbEnumeration.Single_7k => SignalConnectionTypeEnumeration.Single_7k,
                SignalConnectionTypeDbEnumeration.Single_8k => SignalConnectionTypeEnumeration.Single_8k,
                SignalConnectionTypeDbEnumeration.Single_9k => SignalConnectionTypeEnumeration.Single_9k,
                SignalConnectionTypeDbEnumeration.Single_10k => SignalConnectionTypeEnumeration.Single_10k,
                SignalConnectionTypeDbEnumeration.Single_11k => SignalConnectionTypeEnumeration.Single_11k,
                SignalConnectionTypeDbEnumeration.Single_12k => SignalConnectionTypeEnumeration.Single_12k,
                SignalConnectionTypeDbEnumeration.Dual_2k => SignalConnectionTypeEnumeration.Dual_2k,
                SignalConnectionTypeDbEnumeration.Dual_3k => SignalConnectionTypeEnumeration.Dual_3k,
                SignalConnectionTypeDbEnumeration.Dual_4k => SignalConnectionTypeEnumeration.Dual_4k,
                SignalConnectionTypeDbEnumeration.Dual_5k => SignalConnectionTypeEnumeration.Dual_5k,
                SignalConnectionTypeDbEnumeration.Dual_6k => SignalConnectionTypeEnumeration.Dual_6k,
                SignalConnectionTypeDbEnumeration.Floating_Dual_2k => SignalConnectionTypeEnumeration.Floating_Dual_2k,
                SignalConnectionTypeDbEnumeration.Floating_Dual_3k => SignalConnectionTypeEnumeration.Floating_Dual_3k,
                SignalConnectionTypeDbEnumeration.Floating_Dual_4k => SignalConnectionTypeEnumeration.Floating_Dual_4k,
                SignalConnectionTypeDbEnumeration.Floating_Dual_5k => SignalConnectionTypeEnumeration.Floating_Dual_5k,
                SignalConnectionTypeDbEnumeration.Floating_Dual_6k => SignalConnectionTypeEnumeration.Floating_Dual_6k,
                SignalConnectionTypeDbEnumeration.Quad_2k => SignalConnectionTypeEnumeration.Quad_2k,
                SignalConnectionTypeDbEnumeration.Unknown => SignalConnectionTypeEnumeration.Unknown,
                SignalConnectionTypeDbEnumeration.Quad_3k => SignalConnectionTypeEnumeration.Quad_3k,
                SignalConnectionTypeDbEnumeration.Floating_Quad_2k => SignalConnectionTypeEnumeration.Floating_Quad_2k,
                SignalConnectionTypeDbEnumeration.OCT_ASIC_FloatQuad => SignalConnectionTypeEnumeration.OCT_ASIC_FloatQuad,
                _ => SignalConnectionTypeEnumeration.None
            };
        }

        /// <summary>
        /// Reverse of the mapping above. Any tool value not listed, including None, is stored as
        /// Unknown. A None therefore comes back as Unknown after a round trip.
        /// </summary>
        public static SignalConnectionTypeDbEnumeration ToDbEnum(this SignalConnectionTypeEnumeration connectionDb)
        {
            return connectionDb switch
            {
                SignalConnectionTypeEnumeration.Single_2k => SignalConnectionTypeDbEnumeration.Single_2k,
                SignalConnectionTypeEnumeration.Single_3k => SignalConnectionTypeDbEnumeration.Single_3k,
                SignalConnectionTypeEnumeration.Single_4k => SignalConnectionTypeDbEnumeration.Single_4k,
                SignalConnectionTypeEnumeration.Single_5k => SignalConnectionTypeDbEnumeration.Single_5k,
                SignalConnectionTypeEnumeration.Single_6k => SignalConnectionTypeDbEnumeration.Single_6k,
                SignalConnectionTypeEnumeration.Single_7k => SignalConnectionTypeDbEnumeration.Single_7k,
                SignalConnectionTypeEnumeration.Single_8k => SignalConnectionTypeDbEnumeration.Single_8k,
                SignalConnectionTypeEnumeration.Single_9k => SignalConnectionTypeDbEnumeration.Single_9k,
                SignalConnectionTypeEnumeration.Single_10k => SignalConnectionTypeDbEnumeration.Single_10k,
                SignalConnectionTypeEnumeration.Single_11k => SignalConnectionTypeDbEnumeration.Single_11k,
                SignalConnectionTypeEnumeration.Single_12k => SignalConnectionTypeDbEnumeration.Single_12k,
                SignalConnectionTypeEnumeration.Dual_2k => SignalConnectionTypeDbEnumeration.Dual_2k,
                SignalConnectionTypeEnumeration.Dual_3k => SignalConnectionTypeDbEnumeration.Dual_3k,
                SignalConnectionTypeEnumeration.Dual_4k => SignalConnectionTypeDbEnumeration.Dual_4k,
                SignalConnectionTypeEnumeration.Dual_5k => SignalConnectionTypeDbEnumeration.Dual_5k,
                SignalConnectionTypeEnumeration.Dual_6k => SignalConnectionTypeDbEnumeration.Dual_6k,
                SignalConnectionTypeEnumeration.Floating_Dual_2k => SignalConnectionTypeDbEnumeration.Floating_Dual_2k,
                SignalConnectionTypeEnumeration.Floating_Dual_3k => SignalConnectionTypeDbEnumeration.Floating_Dual_3k,
                SignalConnectionTypeEnumeration.Floating_Dual_4k => SignalConnectionTypeDbEnumeration.Floating_Dual_4k,
                SignalConnectionTypeEnumeration.Floating_Dual_5k => SignalConnectionTypeDbEnumeration.Floating_Dual_5k,
                SignalConnectionTypeEnumeration.Floating_Dual_6k => SignalConnectionTypeDbEnumeration.Floating_Dual_6k,
                SignalConnectionTypeEnumeration.Quad_2k => SignalConnectionTypeDbEnumeration.Quad_2k,
                SignalConnectionTypeEnumeration.Unknown => SignalConnectionTypeDbEnumeration.Unknown,
                SignalConnectionTypeEnumeration.Quad_3k => SignalConnectionTypeDbEnumeration.Quad_3k,
                SignalConnectionTypeEnumeration.Floating_Quad_2k => SignalConnectionTypeDbEnumeration.Floating_Quad_2k,
                SignalConnectionTypeEnumeration.OCT_ASIC_FloatQuad => SignalConnectionTypeDbEnumeration.OCT_ASIC_FloatQuad,
                _ => SignalConnectionTypeDbEnumeration.Unknown
            };
        }

        /// <summary>
        /// Only the entity itself is checked. CableGeneral is dereferenced without a check, so the
        /// query must load that navigation, or this call fails.
        /// </summary>
        public static BasePowerCable ToSizerObject(this PowerCableDb powerCableDb)
        {
            Precondition.IsNotNull(powerCableDb, nameof(powerCableDb));
            
            // The current and resistance columns are cast to non-nullable SZDouble, so they are
            // required here. The two derating curves are converted by the shared curve converter.
            return new BasePowerCable(powerCableDb.CableGeneral.ToSizerObject(), powerCableDb.OrderNumber, powerCableDb.ConnectorMotorSideStarDelta.ToSizerEnum(), powerCableDb.ExtensionCable, SplitIntoHashSet(powerCableDb.AddArticlePerExtension), powerCableDb.CabinetBushingMountingFlangeId, powerCableDb.IsShielded, (SZDouble)powerCableDb.MaxContinuousCurrent, (SZDouble)powerCableDb.ResistancePerMeter, ConverterExtensionMethods.ToSizerCurve(powerCableDb.DeratingCurveTemperature), ConverterExtensionMethods.ToSizerCurve(powerCableDb.DeratingCurveParallel));
        }

        public static AdapterOrExtensionCable ToSizerObject(this PowerCableExtensionDb powerExtCableDb)
        {
            Precondition.IsNotNull(powerExtCableDb, nameof(powerExtCableDb));
            
            // Power extension cables and adapter cables both become AdapterOrExtensionCable,
            // holding only the general data and the order number.
            return new AdapterOrExtensionCable(powerExtCableDb.CableGeneral.ToSizerObject(), powerExtCableDb.OrderNumber);
        }
        
        public static AdapterOrExtensionCable ToSizerObject(this AdapterCableDb adapterCableDb)
        {
            Precondition.IsNotNull(adapterCableDb, nameof(adapterCableDb));

            return new AdapterOrExtensionCable(adapterCableDb.CableGeneral.ToSizerObject(), adapterCableDb.OrderNumber);
        }

        public static BaseSignalCable ToSizerObject(this SignalCableDb signalCableDb)
        {
            Precondition.IsNotNull(signalCableDb, nameof(signalCableDb));
            
            // Like the power cable, this needs CableGeneral to be loaded. The cable type falls
            // back to Unknown for values other than R, MR and MM.
            return new BaseSignalCable(signalCableDb.CableGeneral.ToSizerObject(), signalCableDb.Type.ToSizerEnum(), signalCableDb.OrderNumber, signalCableDb.CabinetBushingMountingFlangeId);
        }

        public static JBusCableBaseModule ToSizerObject(this CableGeneralDb cableGeneralDb)
        {
            Precondition.IsNotNull(cableGeneralDb, nameof(cableGeneralDb));
            
            // The length fields stay nullable after the cast, so a fixed length and a variable
            // range can each be absent. A null IsCableDrum reads as false.
            return new JBusCableBaseModule(cableGeneralDb.Description, cableGeneralDb.IsSiemens, cableGeneralDb.Manufacturer, cableGeneralDb.IsTrailable, cableGeneralDb.CoresDescription, (SZDouble?)cableGeneralDb.FixLength, (SZDouble?)cableGeneralDb.VarLengthMin, (SZDouble?)cableGeneralDb.VarLengthMax, (SZDouble?)cableGeneralDb.VarLengthStepWidth, cableGeneralDb.IsCableDrum ?? false, cableGeneralDb.IsSpeedConnect, cableGeneralDb.PreAssemblingType.ToSizerEnum(), cableGeneralDb.ConnectorMotorSide, cableGeneralDb.ConnectorInverterSide);
        }

        /// <summary>
        /// A null column and any value other than None or STAR both give Unknown. STAR maps to
        /// Star.
        /// </summary>
        public static CableConnectorMotor ToSizerEnum(this CableConnectorMotorDb? connectorDb)
        {
            if (connectorDb is null)
            {
                return CableConnectorMotor.Unknown;
            }
            
            return connectorDb switch
            {
                CableConnectorMotorDb.None => CableConnectorMotor.None,
                CableConnectorMotorDb.STAR => CableConnectorMotor.Star,
                _ => CableConnectorMotor.Unknown
            };
        }

        public static JBusCableAddArticle ToSizerObject(this AddArticleDb cableAddArticle)
        {
            // This method throws ArgumentNullException directly, while the others in this class
            // use Precondition.
            ArgumentNullException.ThrowIfNull(cableAddArticle, nameof(cableAddArticle));
            
            return new JBusCableAddArticle(cableAddArticle.Type.ToSizerEnum(), cableAddArticle.OrderNumber, cableAddArticle.IsSiemens, cableAddArticle.Manufacturer, cableAddArticle.ArticleText);
        }

        public static SensorModule ToSizerObject(this SensorModuleDb sensorModule)
        {
            Precondition.IsNotNull(sensorModule, nameof(sensorModule));
            
            // Sizes and current consumptions are passed through without conversion.
            return new SensorModule(sensorModule.Name.ToSizerEnum(), sensorModule.OrderNumber, sensorModule.SeriesName, sensorModule.ProductDescription, sensorModule.Has24VAdapter, sensorModule.ElectronicsCurrentConsumption24V, sensorModule.CurrentConsumptionWithEncoder, sensorModule.Width, sensorModule.Height, sensorModule.Depth);
        }

        public static OtherMotorConnectorPower ToSizerObject(this OtherMotorConnectorPowerDb orderNumbersDb)
        {
            Precondition.IsNotNull(orderNumbersDb, nameof(orderNumbersDb));
            
            // Each enum column is mapped with the matching ToSizerEnum. Unlisted stored values
            // therefore take those methods' fallbacks rather than failing.
            return new OtherMotorConnectorPower(orderNumbersDb.OrderNumber, orderNumbersDb.ConnectionVariant.ToSizerEnum(), orderNumbersDb.ConnectorType.ToSizerEnum(), orderNumbersDb.CoresDescription, orderNumbersDb.MotorType.ToSizerEnum());
        }

        public static OtherMotorConnectorSignal ToSizerObject(this OtherMotorConnectorSignalDb orderNumbersDb)
        {
            Precondition.IsNotNull(orderNumbersDb, nameof(orderNumbersDb));
            
            // The encoder type uses the signal-type mapping, so an unlisted value reads as
            // sin_cos_ABS_Enhanced.
            return new OtherMotorConnectorSignal(orderNumbersDb.OrderNumber, orderNumbersDb.EncoderType.ToSizerEnum(), orderNumbersDb.ConnectorType.ToSizerEnum(), orderNumbersDb.MotorType.ToSizerEnum());
        }

        public static JBusCableAddArticleType ToSizerEnum(this AddArticleTypeDb typeDb)
        {
            // Any stored article type not listed gives Unknown. The reverse ToDbEnum has no
            // Unknown branch and writes CableProtection instead.
            return typeDb switch
            {
                AddArticleTypeDb.DripLoop => JBusCableAddArticleType.DripLoop,
                AddArticleTypeDb.Shield => JBusCableAddArticleType.Shield,
                AddArticleTypeDb.StrainRelief => JBusCableAddArticleType.StrainRelief,
                AddArticleTypeDb.Pigtail => JBusCableAddArticleType.Pigtail,
                AddArticleTypeDb.Sleeves => JBusCableAddArticleType.Sleeves,
                AddArticleTypeDb.Ferrrule => JBusCableAddArticleType.Ferrrule,
                AddArticleTypeDb.FlangeCoupling => JBusCableAddArticleType.FlangeCoupling,
                AddArticleTypeDb.AmplifierBox => JBusCableAddArticleType.AmplifierBox,
                AddArticleTypeDb.ShieldingEarthing => JBusCableAddArticleType.ShieldingEarthing,
                AddArticleTypeDb.PatchCable => JBusCableAddArticleType.PatchCable,
                AddArticleTypeDb.CableProtection => JBusCableAddArticleType.CableProtection,
                AddArticleTypeDb.Mounting2Encoders => JBusCableAddArticleType.Mounting2Encoders,
                _ => JBusCableAddArticleType.Unknown
            };
        }

        public static SignalCableTypeEnumeration ToSizerEnum(this SignalCableTypeDbEnumeration typeDb)
        {
            // Any stored type other than R, MR or MM gives Unknown.
            return typeDb switch
            {
                SignalCableTypeDbEnumeration.R => SignalCableTypeEnumeration.R,
                SignalCableTypeDbEnumeration.MR => SignalCableTypeEnumeration.MR,
                SignalCableTypeDbEnumeration.MM => SignalCableTypeEnumeration.MM,
                _ => SignalCableTypeEnumeration.Unknown
            };
        }

        public static PreAssemblingTypeEnumeration ToSizerEnum(this PreAssemblingTypeDb typeDb)
        {
            // Only None and ConnectorsBothSides are known. Every other stored value gives Unknown.
            return typeDb switch
            {
                PreAssemblingTypeDb.None => PreAssemblingTypeEnumeration.None,
                PreAssemblingTypeDb.ConnectorsBothSides => PreAssemblingTypeEnumeration.ConnectorsBothSides,
                _ => PreAssemblingTypeEnumeration.Unknown
            };
        }
        
        
        #endregion
        
        #region Convert SIZER Object to existing Database Object
        
        /// <summary>
        /// There is no branch for an Unknown database value. Every article type not listed,
        /// including CableProtection and Unknown, is stored as CableProtection. An Unknown type
        /// therefore reads back as CableProtection.
        /// </summary>
        public static AddArticleTypeDb ToDbEnum(this CableAddArticleType articleType)
        {
            return articleType switch
            {
                CableAddArticleType.DripLoop => AddArticleTypeDb.DripLoop,
                CableAddArticleType.Shield => AddArticleTypeDb.Shield,
                CableAddArticleType.StrainRelief => AddArticleTypeDb.StrainRelief,
                CableAddArticleType.Pigtail => AddArticleTypeDb.Pigtail,
                CableAddArticleType.Sleeves => AddArticleTypeDb.Sleeves,
                CableAddArticleType.Ferrrule => AddArticleTypeDb.Ferrrule,
                CableAddArticleType.FlangeCoupling => AddArticleTypeDb.FlangeCoupling,
                CableAddArticleType.AmplifierBox => AddArticleTypeDb.AmplifierBox,
                CableAddArticleType.ShieldingEarthing => AddArticleTypeDb.ShieldingEarthing,
                CableAddArticleType.PatchCable => AddArticleTypeDb.PatchCable,
                CableAddArticleType.Mounting2Encoders => AddArticleTypeDb.Mounting2Encoders,
                _ => AddArticleTypeDb.CableProtection
            };
        }

        /// <summary>
        /// NoEncoder returns null, so nothing is stored for it. Tool types without a branch, such
        /// as Oct_Mixed, the Oct_Asic_* variants, Dat_LiveServing and Unknown, are stored as None.
        /// ToSizerEnum below turns None into NoEncoder, so these values do not survive a round
        /// trip.
        /// </summary>
        public static EncoderTypeDbEnumeration? ToDbEnum(this EncoderTypeEnumeration encoderType)
        {
            return encoderType switch
            {
                EncoderTypeEnumeration.NoEncoder => null,
                EncoderTypeEnumeration.sinCos_Absolute => EncoderTypeDbEnumeration.SinCos,
                EncoderTypeEnumeration.absolut_with_singleturn => EncoderTypeDbEnumeration.Absolute_with_singleturn,
                EncoderTypeEnumeration.multiturn => EncoderTypeDbEnumeration.Multiturn,
                EncoderTypeEnumeration.Resolver => EncoderTypeDbEnumeration.Resolver,
                EncoderTypeEnumeration.absolut_without_singleturn => EncoderTypeDbEnumeration.Absolute_without_singleturn,
                EncoderTypeEnumeration.incremental => EncoderTypeDbEnumeration.Incremental,
                EncoderTypeEnumeration.sinCos_Incremental => EncoderTypeDbEnumeration.SinCos_Incremental,
                EncoderTypeEnumeration.TTL_Incremental => EncoderTypeDbEnumeration.TTL_Incremental,
                EncoderTypeEnumeration.Asic_With_3k => EncoderTypeDbEnumeration.Asic_with_3k,
                EncoderTypeEnumeration.Asic_With_4k => EncoderTypeDbEnumeration.Asic_with_4k,
                EncoderTypeEnumeration.Asic_Without_Measuring => EncoderTypeDbEnumeration.Asic_without_Measuring,
                EncoderTypeEnumeration.Asic => EncoderTypeDbEnumeration.Asic,
                EncoderTypeEnumeration.Oct_Asic => EncoderTypeDbEnumeration.OCT_ASIC,
                _ => EncoderTypeDbEnumeration.None
            };
        }

        #endregion

        /// <summary>
        /// The stored SinCos value maps to sinCos_Absolute, not to sinCos_Incremental. Any value
        /// not listed, including None, gives NoEncoder.
        /// </summary>
        public static EncoderType ToSizerEnum(this EncoderTypeDbEnumeration encoderType)
        {
            return encoderType switch
            {
                EncoderTypeDbEnumeration.SinCos => EncoderTypeEnumeration.sinCos_Absolute,
                EncoderTypeDbEnumeration.Absolute_with_singleturn => EncoderTypeEnumeration.absolut_with_singleturn,
                EncoderTypeDbEnumeration.Multiturn => EncoderTypeEnumeration.multiturn,
                EncoderTypeDbEnumeration.Resolver => EncoderTypeEnumeration.Resolver,
                EncoderTypeDbEnumeration.Absolute_without_singleturn => EncoderTypeEnumeration.absolut_without_singleturn,
                EncoderTypeDbEnumeration.Incremental => EncoderTypeEnumeration.incremental,
                EncoderTypeDbEnumeration.SinCos_Incremental => EncoderTypeEnumeration.sinCos_Incremental,
                EncoderTypeDbEnumeration.TTL_Incremental => EncoderTypeEnumeration.TTL_Incremental,
                EncoderTypeDbEnumeration.Asic_with_3k => EncoderTypeEnumeration.Asic_With_3k,
                EncoderTypeDbEnumeration.Asic_with_4k => EncoderTypeEnumeration.Asic_With_4k,
                EncoderTypeDbEnumeration.Asic_without_Measuring => EncoderTypeEnumeration.Asic_Without_Measuring,
                EncoderTypeDbEnumeration.Asic => EncoderTypeEnumeration.Asic,
                EncoderTypeDbEnumeration.OCT_ASIC => EncoderTypeEnumeration.Oct_Asic,
                EncoderTypeDbEnumeration.OCT_Mixed => EncoderTypeEnumeration.Oct_Mixed,
                EncoderTypeDbEnumeration.OCT_ASIC_FloatQuad => EncoderTypeEnumeration.Oct_Asic_FloatQuad,
                EncoderTypeDbEnumeration.OCT_ASIC_Single => EncoderTypeEnumeration.Oct_Asic_Single,
                EncoderTypeDbEnumeration.OCT_ASIC_Dual => EncoderTypeEnumeration.Oct_Asic_Dual,
                EncoderTypeDbEnumeration.Dat_LiveServer => EncoderTypeEnumeration.Dat_LiveServing,
                EncoderTypeDbEnumeration.Unknown => EncoderTypeEnumeration.Unknown,
                _ => EncoderTypeEnumeration.NoEncoder
            };
        }

        /// <summary>
        /// Only SIL_2 and SIL_3 are carried over. Every other stored level gives None.
        /// </summary>
        public static SafetyIntegratedLevel ToSizerEnum(this SafetyIntegratedLevelDbEnumeration silLevelDb)
        {
            return silLevelDb switch
            {
                SafetyIntegratedLevelDbEnumeration.SIL_2 => SafetyIntegratedLevel.SIL_2,
                SafetyIntegratedLevelDbEnumeration.SIL_3 => SafetyIntegratedLevel.SIL_3,
                _ => SafetyIntegratedLevel.None
            };
        }

        /// <summary>
        /// Any variant not listed is treated as Power.
        /// </summary>
        public static OtherMotorCableVariant ToSizerEnum(this OtherMotorCableVariantDb powerCableVariantDb)
        {
            return powerCableVariantDb switch
            {
                OtherMotorCableVariantDb.Power => OtherMotorCableVariant.Power,
                OtherMotorCableVariantDb.Brake => OtherMotorCableVariant.Brake,
                OtherMotorCableVariantDb.Interlock => OtherMotorCableVariant.Interlock,
                OtherMotorCableVariantDb.Heating => OtherMotorCableVariant.Heating,
                OtherMotorCableVariantDb.Separate_Blower => OtherMotorCableVariant.Separate_Blower,
                _ => OtherMotorCableVariant.Power
            };
        }

        /// <summary>
        /// Any variant not listed is stored as Power, which matches the reading direction above.
        /// </summary>
        public static OtherMotorCableVariantDb ToDbEnum(this OtherMotorCableVariant powerCableVariant)
        {
            return powerCableVariant switch
            {
                OtherMotorCableVariant.Power => OtherMotorCableVariantDb.Power,
                OtherMotorCableVariant.Brake => OtherMotorCableVariantDb.Brake,
                OtherMotorCableVariant.Interlock => OtherMotorCableVariantDb.Interlock,
                OtherMotorCableVariant.Heating => OtherMotorCableVariantDb.Heating,
                OtherMotorCableVariant.Separate_Blower => OtherMotorCableVariantDb.Separate_Blower,
                _ => OtherMotorCableVariantDb.Power
            };
        }

        /// <summary>
        /// Any connector not listed reads as M_40S_Via_Terminal_Box rather than an unknown value.
        /// </summary>
        public static OtherMotorConnectorPowerEnumeration ToSizerEnum(this OtherMotorConnectorPowerDbEnumeration powerConnectorDb)
        {
            return powerConnectorDb switch
            {
                OtherMotorConnectorPowerDbEnumeration.No_Connector => OtherMotorConnectorPowerEnumeration.No_Connector,
                OtherMotorConnectorPowerDbEnumeration.L_1P7 => OtherMotorConnectorPowerEnumeration.L_1P7,
                OtherMotorConnectorPowerDbEnumeration.M_25S => OtherMotorConnectorPowerEnumeration.M_25S,
                OtherMotorConnectorPowerDbEnumeration.M_L_25S => OtherMotorConnectorPowerEnumeration.M_L_25S,
                OtherMotorConnectorPowerDbEnumeration.M_23S => OtherMotorConnectorPowerEnumeration.M_23S,
                OtherMotorConnectorPowerDbEnumeration.M_L_23S => OtherMotorConnectorPowerEnumeration.M_L_23S,
                OtherMotorConnectorPowerDbEnumeration.M_40S => OtherMotorConnectorPowerEnumeration.M_40S,
                OtherMotorConnectorPowerDbEnumeration.M_L_40S => OtherMotorConnectorPowerEnumeration.M_L_40S,
                OtherMotorConnectorPowerDbEnumeration.M_23S_Via_Terminal_Box => OtherMotorConnectorPowerEnumeration.M_23S_Via_Terminal_Box,
                OtherMotorConnectorPowerDbEnumeration.M_40S_Via_Terminal_Box => OtherMotorConnectorPowerEnumeration.M_40S_Via_Terminal_Box,
                _ => OtherMotorConnectorPowerEnumeration.M_40S_Via_Terminal_Box
            };
        }

        /// <summary>
        /// Any connector not listed is stored as M_40S_Via_Terminal_Box, which matches the reading
        /// direction.
        /// </summary>
        public static OtherMotorConnectorPowerDbEnumeration ToDbEnum(this OtherMotorConnectorPowerEnumeration powerConnector)
        {
            return powerConnector switch
            {
                OtherMotorConnectorPowerEnumeration.No_Connector => OtherMotorConnectorPowerDbEnumeration.No_Connector,
                OtherMotorConnectorPowerEnumeration.L_1P7 => OtherMotorConnectorPowerDbEnumeration.L_1P7,
                OtherMotorConnectorPowerEnumeration.M_25S => OtherMotorConnectorPowerDbEnumeration.M_25S,
                OtherMotorConnectorPowerEnumeration.M_L_25S => OtherMotorConnectorPowerDbEnumeration.M_L_25S,
                OtherMotorConnectorPowerEnumeration.M_23S => OtherMotorConnectorPowerDbEnumeration.M_23S,
                OtherMotorConnectorPowerEnumeration.M_L_23S => OtherMotorConnectorPowerDbEnumeration.M_L_23S,
                OtherMotorConnectorPowerEnumeration.M_40S => OtherMotorConnectorPowerDbEnumeration.M_40S,
                OtherMotorConnectorPowerEnumeration.M_L_40S => OtherMotorConnectorPowerDbEnumeration.M_L_40S,
                OtherMotorConnectorPowerEnumeration.M_23S_Via_Terminal_Box => OtherMotorConnectorPowerDbEnumeration.M_23S_Via_Terminal_Box,
                OtherMotorConnectorPowerEnumeration.M_40S_Via_Terminal_Box => OtherMotorConnectorPowerDbEnumeration.M_40S_Via_Terminal_Box,
                _ => OtherMotorConnectorPowerDbEnumeration.M_40S_Via_Terminal_Box
            };
        }

        /// <summary>
        /// Any technology not listed reads as Asynchronous. This file only converts in the reading
        /// direction for this type.
        /// </summary>
        public static OtherMotorTechnologyEnumeration ToSizerEnum(this OtherMotorTechnologyDbEnumeration motorTypeDb)
        {
            return motorTypeDb switch
            {
                OtherMotorTechnologyDbEnumeration.Asynchronous => OtherMotorTechnologyEnumeration.Asynchronous,
                OtherMotorTechnologyDbEnumeration.PMSM => OtherMotorTechnologyEnumeration.PMSM,
                OtherMotorTechnologyDbEnumeration.LM => OtherMotorTechnologyEnumeration.LM,
                _ => OtherMotorTechnologyEnumeration.Asynchronous
            };
        }

        /// <summary>
        /// Any signal type not listed reads as sin_cos_ABS_Enhanced.
        /// </summary>
        public static OtherMotorTypeEnumeration ToSizerEnum(this OtherMotorTypeDbEnumeration encoderTypesDb)
        {
            return encoderTypesDb switch
            {
                OtherMotorTypeDbEnumeration.ABS_single => OtherMotorTypeEnumeration.ABS_single,
                OtherMotorTypeDbEnumeration.ABS_single_Enhanced => OtherMotorTypeEnumeration.ABS_single_Enhanced,
                OtherMotorTypeDbEnumeration.ABS_multi => OtherMotorTypeEnumeration.ABS_multi,
                OtherMotorTypeDbEnumeration.ABS_multi_Enhanced => OtherMotorTypeEnumeration.ABS_multi_Enhanced,
                OtherMotorTypeDbEnumeration.sin_cos_ABS => OtherMotorTypeEnumeration.sin_cos_ABS,
                OtherMotorTypeDbEnumeration.sin_cos_ABS_Enhanced => OtherMotorTypeEnumeration.sin_cos_ABS_Enhanced,
                OtherMotorTypeDbEnumeration.sin_cos => OtherMotorTypeEnumeration.sin_cos,
                OtherMotorTypeDbEnumeration.incremental_signal => OtherMotorTypeEnumeration.incremental_signal,
                OtherMotorTypeDbEnumeration.ASIC => OtherMotorTypeEnumeration.ASIC,
                OtherMotorTypeDbEnumeration.Resolver => OtherMotorTypeEnumeration.Resolver,
                OtherMotorTypeDbEnumeration.PG => OtherMotorTypeEnumeration.PG,
                OtherMotorTypeDbEnumeration.TD => OtherMotorTypeEnumeration.TD,
                OtherMotorTypeDbEnumeration.Temperature => OtherMotorTypeEnumeration.Temperature,
                OtherMotorTypeDbEnumeration.BMT => OtherMotorTypeEnumeration.BMT,
                OtherMotorTypeDbEnumeration.Other => OtherMotorTypeEnumeration.Other,
                _ => OtherMotorTypeEnumeration.sin_cos_ABS_Enhanced
            };
        }

        /// <summary>
        /// Any signal type not listed is stored as sin_cos_ABS_Enhanced, which matches the reading
        /// direction.
        /// </summary>
        public static OtherMotorTypeDbEnumeration ToDbEnum(this OtherMotorTypeEnumeration signalType)
        {
            return signalType switch
            {
                OtherMotorTypeEnumeration.ABS_single => OtherMotorTypeDbEnumeration.ABS_single,
                OtherMotorTypeEnumeration.ABS_single_Enhanced => OtherMotorTypeDbEnumeration.ABS_single_Enhanced,
                OtherMotorTypeEnumeration.ABS_multi => OtherMotorTypeDbEnumeration.ABS_multi,
                OtherMotorTypeEnumeration.ABS_multi_Enhanced => OtherMotorTypeDbEnumeration.ABS_multi_Enhanced,
                OtherMotorTypeEnumeration.sin_cos_ABS => OtherMotorTypeDbEnumeration.sin_cos_ABS,
                OtherMotorTypeEnumeration.sin_cos_ABS_Enhanced => OtherMotorTypeDbEnumeration.sin_cos_ABS_Enhanced,
                OtherMotorTypeEnumeration.sin_cos => OtherMotorTypeDbEnumeration.sin_cos,
                OtherMotorTypeEnumeration.incremental_signal => OtherMotorTypeDbEnumeration.incremental_signal,
                OtherMotorTypeEnumeration.ASIC => OtherMotorTypeDbEnumeration.ASIC,
                OtherMotorTypeEnumeration.Resolver => OtherMotorTypeDbEnumeration.Resolver,
                OtherMotorTypeEnumeration.PG => OtherMotorTypeDbEnumeration.PG,
                OtherMotorTypeEnumeration.TD => OtherMotorTypeDbEnumeration.TD,
                OtherMotorTypeEnumeration.Temperature => OtherMotorTypeDbEnumeration.Temperature,
                OtherMotorTypeEnumeration.BMT => OtherMotorTypeDbEnumeration.BMT,
                OtherMotorTypeEnumeration.Other => OtherMotorTypeDbEnumeration.Other,
                _ => OtherMotorTypeDbEnumeration.sin_cos_ABS_Enhanced
            };
        }

        /// <summary>
        /// Any signal connector not listed reads as SpeedTec_as_pigtail.
        /// </summary>
        public static OtherMotorConnectorSignalEnumeration ToSizerEnum(this OtherMotorConnectorSignalDbEnumeration signalConnectorDb)
        {
            return signalConnectorDb switch
            {
                OtherMotorConnectorSignalDbEnumeration.No_Connector => OtherMotorConnectorSignalEnumeration.No_Connector,
                OtherMotorConnectorSignalDbEnumeration._17 => OtherMotorConnectorSignalEnumeration._17,
                OtherMotorConnectorSignalDbEnumeration.A_16 => OtherMotorConnectorSignalEnumeration.A_16,
                OtherMotorConnectorSignalDbEnumeration.M_12_via_HAN_crown => OtherMotorConnectorSignalEnumeration.M_12_via_HAN_crown,
                OtherMotorConnectorSignalDbEnumeration.M_12_via_MR_connections => OtherMotorConnectorSignalEnumeration.M_12_via_MR_connections,
                OtherMotorConnectorSignalDbEnumeration.SpeedTec_as_pigtail => OtherMotorConnectorSignalEnumeration.SpeedTec_as_pigtail,
                _ => OtherMotorConnectorSignalEnumeration.SpeedTec_as_pigtail
            };
        }

        /// <summary>
        /// Any signal connector not listed is stored as SpeedTec_as_pigtail, which matches the
        /// reading direction.
        /// </summary>
        public static OtherMotorConnectorSignalDbEnumeration ToDbEnum(this OtherMotorConnectorSignalEnumeration signalConnector)
        {
            return signalConnector switch
            {
                OtherMotorConnectorSignalEnumeration.No_Connector => OtherMotorConnectorSignalDbEnumeration.No_Connector,
                OtherMotorConnectorSignalEnumeration._17 => OtherMotorConnectorSignalDbEnumeration._17,
                OtherMotorConnectorSignalEnumeration.A_16 => OtherMotorConnectorSignalDbEnumeration.A_16,
                OtherMotorConnectorSignalEnumeration.M_12_via_HAN_crown => OtherMotorConnectorSignalDbEnumeration.M_12_via_HAN_crown,
                OtherMotorConnectorSignalEnumeration.M_12_via_MR_connections => OtherMotorConnectorSignalDbEnumeration.M_12_via_MR_connections,
                OtherMotorConnectorSignalEnumeration.SpeedTec_as_pigtail => OtherMotorConnectorSignalDbEnumeration.SpeedTec_as_pigtail,
                _ => OtherMotorConnectorSignalDbEnumeration.SpeedTec_as_pigtail
            };
        }
    }
}
