/*
 * Maps database rows and enum values for cables, cable connections, sensor modules and other-motor
 * connectors onto domain objects and enums, and maps several domain enums back to their database
 * forms. Each entity converter is an extension method. It coalesces nullable strings and flags to
 * defaults, casts numeric columns to SZDouble, and passes pipe-separated article lists through
 * SplitIntoHashSet. Each one also hands its enum columns to the matching enum converter and its
 * nested general cable data to the CableGeneralDb converter. Every enum converter is a stateless
 * switch with a fallback arm for unlisted values, and several fallbacks differ between the two
 * directions, so not every value survives a round trip. No state is shared between calls, so the
 * methods can be called in any order.
 */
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

        /// <summary>
        /// Builds a motor-side power connection from one row. The pipe-separated add-article column
        /// becomes a set through SplitIntoHashSet, and a null adapter order number or hint message
        /// becomes an empty string. The remaining columns pass through unchanged. There is no
        /// guard, so a null row fails on the first member access with a NullReferenceException
        /// rather than a precondition error.
        /// </summary>
        public static PowerConnectionMotor ToSizerObject(this PowerConnectionsMotorDb data)
        {
            return new PowerConnectionMotor(data.CableTailLength, data.BasicCableOrderNumber, SplitIntoHashSet(data.BasicCableAddArticles), data.AdapterCableOrderNumber ?? string.Empty, data.ExtensionAllowed, data.CableTailOnly, data.BasicCableHintMessage ?? string.Empty);
        }

        /// <summary>
        /// Builds a converter-side power connection with the same article splitting and hint
        /// coalescing as the motor-side overload. A null ConnectionPointCompensation becomes 2.0,
        /// so a row without a value and a row storing 2.0 produce equal arguments.
        /// BasicCableOrderNumber is passed as stored, without coalescing.
        /// </summary>
        public static PowerConnectionConverter ToSizerObject(this PowerConnectionsFreqConvDb data)
        {
            return new PowerConnectionConverter(data.BasicCableOrderNumber, SplitIntoHashSet(data.BasicCableAddArticles), data.BasicCableHintMessage ?? string.Empty, data.ConnectionPointCompensation ?? 2.0);
        }

        /// <summary>
        /// Turns a '|'-separated list into a set of distinct entries. Empty segments are dropped,
        /// so "A||B|" gives {"A", "B"}, and repeats collapse, so "A|B|A" gives two entries.
        /// Segments are not trimmed, so "A| B" keeps " B" with its leading space. Insertion order
        /// is not kept.
        /// </summary>
        private static HashSet<string> SplitIntoHashSet(string? source)
        {
            var hashSet = new HashSet<string>();
            // Null and empty input both give an empty set, never null, so callers can pass
            // nullable columns straight in. A new set is created on each call, so two results
            // never share an instance.
            if (string.IsNullOrEmpty(source))
            {
                return hashSet;
            }

            // RemoveEmptyEntries keeps doubled, leading or trailing separators from adding an
            // empty string to the set. A value made only of separators, such as "||", ends as an
            // empty set.
            foreach (var item in source.Split('|', StringSplitOptions.RemoveEmptyEntries))
            {
                // HashSet.Add returns false for an entry already present and leaves the set
                // unchanged, which is how duplicates are dropped without a separate check.
                hashSet.Add(item);
            }

            return hashSet;
        }

        /// <summary>
        /// Maps a signal connection row. The connection type goes through the ToSizerEnum switch
        /// below, so an unlisted stored type arrives as UNKNOWN. The tail length and maximum length
        /// are cast to SZDouble?, and the basic and extension article columns are split into sets.
        /// Missing cable order numbers and the hint become empty strings, and a null
        /// AdapterCableOnly counts as false.
        /// </summary>
        public static SignalConnection ToSizerObject(this SignalConnectionDb data)
        {
            return new SignalConnection((SZDouble?)data.MotorCableTailLength, ToSizerEnum(data.ConnectionType), data.ShowCustomCableDisclaimer, data.HandleAs2Encoders, (SZDouble?)data.MaxLength, data.BasicCable ?? string.Empty, SplitIntoHashSet(data.BasicCableAddArticles), data.ExtensionCable ?? string.Empty, SplitIntoHashSet(data.AddArticlePerExtension), data.BasicCableHintMessage ?? string.Empty, data.CableTailOnly, data.AdapterCableOnly ?? false, data.AdapterCable ?? string.Empty);
        }

        /// <summary>
        /// Maps a row of the Dms signal connection table onto the same SignalConnection type. That
        /// row supplies no tail length, disclaimer flag, tail-only flag, adapter-only flag or
        /// adapter cable, so those arguments are fixed to null, false, false, false and an empty
        /// string. MaxLength is cast to a non-nullable SZDouble here, unlike the nullable cast in
        /// the overload above.
        /// </summary>
        public static SignalConnection ToSizerObject(this SignalConnectionDmsDb data)
        {
            return new SignalConnection(null, ToSizerEnum(data.ConnectionType), false, data.HandleAs2Encoders, (SZDouble)data.MaxLength, data.BasicCable ?? string.Empty, SplitIntoHashSet(data.BasicCableAddArticles), data.ExtensionCable ?? string.Empty, SplitIntoHashSet(data.AddArticlePerExtension), data.BasicCableHintMessage ?? string.Empty, false, false, string.Empty);
        }

        /// <summary>
        /// Converts a stored connection type by matching member names. BRAKE and the four
        /// TEMPERATURE values gain the SIG_ prefix on the domain side; for example,
        /// TEMPERATURE_TM120 becomes SIG_TEMPERATURE_TM120. Any value not listed, including a
        /// number with no named member, becomes UNKNOWN instead of throwing.
        /// </summary>
        public static SignalConnectionTypeEnumeration ToSizerEnum(this SignalConnectionTypeDbEnumeration connectionDb)
        {
            return connectionDb switch
            {
                SignalConnectionTypeDbEnumeration.SIG_INT_M12HTL => SignalConnectionTypeEnumeration.SIG_INT_M12HTL,
                SignalConnectionTypeDbEnumeration.SIG_INT_M12SSI => SignalConnectionTypeEnumeration.SIG_INT_M12SSI,
                SignalConnectionTypeDbEnumeration.SIG_INT_M12HTL_M12SSI => SignalConnectionTypeEnumeration.SIG_INT_M12HTL_M12SSI,
                SignalConnectionTypeDbEnumeration.SIG_INT_TERMINALS => SignalConnectionTypeEnumeration.SIG_INT_TERMINALS,
                SignalConnectionTypeDbEnumeration.SIG_INT_SUBD => SignalConnectionTypeEnumeration.SIG_INT_SUBD,
                SignalConnectionTypeDbEnumeration.SIG_INT_TERMINALS_SUBD => SignalConnectionTypeEnumeration.SIG_INT_TERMINALS_SUBD,
                SignalConnectionTypeDbEnumeration.SIG_SMC10 => SignalConnectionTypeEnumeration.SIG_SMC10,
                SignalConnectionTypeDbEnumeration.SIG_SMC20 => SignalConnectionTypeEnumeration.SIG_SMC20,
                SignalConnectionTypeDbEnumeration.SIG_SMC30_TERMINALS => SignalConnectionTypeEnumeration.SIG_SMC30_TERMINALS,
                SignalConnectionTypeDbEnumeration.SIG_SMC30_SUBD => SignalConnectionTypeEnumeration.SIG_SMC30_SUBD,
                SignalConnectionTypeDbEnumeration.SIG_SMC30_TERMINALS_SUBD => SignalConnectionTypeEnumeration.SIG_SMC30_TERMINALS_SUBD,
                SignalConnectionTypeDbEnumeration.SIG_SMC40 => SignalConnectionTypeEnumeration.SIG_SMC40,
                SignalConnectionTypeDbEnumeration.SIG_SME20 => SignalConnectionTypeEnumeration.SIG_SME20,
                SignalConnectionTypeDbEnumeration.SIG_SME25 => SignalConnectionTypeEnumeration.SIG_SME25,
                SignalConnectionTypeDbEnumeration.SIG_SME120 => SignalConnectionTypeEnumeration.SIG_SME120,
                SignalConnectionTypeDbEnumeration.SIG_SME125 => SignalConnectionTypeEnumeration.SIG_SME125,
                SignalConnectionTypeDbEnumeration.BRAKE => SignalConnectionTypeEnumeration.SIG_BRAKE,
                SignalConnectionTypeDbEnumeration.TEMPERATURE => SignalConnectionTypeEnumeration.SIG_TEMPERATURE,
                SignalConnectionTypeDbEnumeration.TEMPERATURE_TM120 => SignalConnectionTypeEnumeration.SIG_TEMPERATURE_TM120,
                SignalConnectionTypeDbEnumeration.TEMPERATURE_SME120 => SignalConnectionTypeEnumeration.SIG_TEMPERATURE_SME120,
                SignalConnectionTypeDbEnumeration.TEMPERATURE_SME125 => SignalConnectionTypeEnumeration.SIG_TEMPERATURE_SME125,
                SignalConnectionTypeDbEnumeration.SIG_INT_SMC10 => SignalConnectionTypeEnumeration.SIG_INT_SMC10,
                SignalConnectionTypeDbEnumeration.SIG_INT_SMC20 => SignalConnectionTypeEnumeration.SIG_INT_SMC20,
                SignalConnectionTypeDbEnumeration.SIG_INT_SMC30_TERMINALS => SignalConnectionTypeEnumeration.SIG_INT_SMC30_TERMINALS,
                SignalConnectionTypeDbEnumeration.SIG_INT_SMC30_SUBD => SignalConnectionTypeEnumeration.SIG_INT_SMC30_SUBD,
                SignalConnectionTypeDbEnumeration.SIG_INT_SMC30_TERMINALS_SUBD => SignalConnectionTypeEnumeration.SIG_INT_SMC30_TERMINALS_SUBD,
                _ => SignalConnectionTypeEnumeration.UNKNOWN
            };
        }

        /// <summary>
        /// Inverse of the switch above: SIG_BRAKE and the SIG_TEMPERATURE values map back to the
        /// unprefixed database names. UNKNOWN is not listed, so it and any other unlisted value
        /// fall to SIG_INT_M12HTL. Reading that back gives SIG_INT_M12HTL, so UNKNOWN does not
        /// survive a round trip.
        /// </summary>
        public static SignalConnectionTypeDbEnumeration ToDbEnum(this SignalConnectionTypeEnumeration connectionDb)
        {
            return connectionDb switch
            {
                SignalConnectionTypeEnumeration.SIG_INT_M12HTL => SignalConnectionTypeDbEnumeration.SIG_INT_M12HTL,
                SignalConnectionTypeEnumeration.SIG_INT_M12SSI => SignalConnectionTypeDbEnumeration.SIG_INT_M12SSI,
                SignalConnectionTypeEnumeration.SIG_INT_M12HTL_M12SSI => SignalConnectionTypeDbEnumeration.SIG_INT_M12HTL_M12SSI,
                SignalConnectionTypeEnumeration.SIG_INT_TERMINALS => SignalConnectionTypeDbEnumeration.SIG_INT_TERMINALS,
                SignalConnectionTypeEnumeration.SIG_INT_SUBD => SignalConnectionTypeDbEnumeration.SIG_INT_SUBD,
                SignalConnectionTypeEnumeration.SIG_INT_TERMINALS_SUBD => SignalConnectionTypeDbEnumeration.SIG_INT_TERMINALS_SUBD,
                SignalConnectionTypeEnumeration.SIG_SMC10 => SignalConnectionTypeDbEnumeration.SIG_SMC10,
                SignalConnectionTypeEnumeration.SIG_SMC20 => SignalConnectionTypeDbEnumeration.SIG_SMC20,
                SignalConnectionTypeEnumeration.SIG_SMC30_TERMINALS => SignalConnectionTypeDbEnumeration.SIG_SMC30_TERMINALS,
                SignalConnectionTypeEnumeration.SIG_SMC30_SUBD => SignalConnectionTypeDbEnumeration.SIG_SMC30_SUBD,
                SignalConnectionTypeEnumeration.SIG_SMC30_TERMINALS_SUBD => SignalConnectionTypeDbEnumeration.SIG_SMC30_TERMINALS_SUBD,
                SignalConnectionTypeEnumeration.SIG_SMC40 => SignalConnectionTypeDbEnumeration.SIG_SMC40,
                SignalConnectionTypeEnumeration.SIG_SME20 => SignalConnectionTypeDbEnumeration.SIG_SME20,
                SignalConnectionTypeEnumeration.SIG_SME25 => SignalConnectionTypeDbEnumeration.SIG_SME25,
                SignalConnectionTypeEnumeration.SIG_SME120 => SignalConnectionTypeDbEnumeration.SIG_SME120,
                SignalConnectionTypeEnumeration.SIG_SME125 => SignalConnectionTypeDbEnumeration.SIG_SME125,
                SignalConnectionTypeEnumeration.SIG_BRAKE => SignalConnectionTypeDbEnumeration.BRAKE,
                SignalConnectionTypeEnumeration.SIG_TEMPERATURE => SignalConnectionTypeDbEnumeration.TEMPERATURE,
                SignalConnectionTypeEnumeration.SIG_TEMPERATURE_TM120 => SignalConnectionTypeDbEnumeration.TEMPERATURE_TM120,
                SignalConnectionTypeEnumeration.SIG_TEMPERATURE_SME120 => SignalConnectionTypeDbEnumeration.TEMPERATURE_SME120,
                SignalConnectionTypeEnumeration.SIG_TEMPERATURE_SME125 => SignalConnectionTypeDbEnumeration.TEMPERATURE_SME125,
                SignalConnectionTypeEnumeration.SIG_INT_SMC10 => SignalConnectionTypeDbEnumeration.SIG_INT_SMC10,
                SignalConnectionTypeEnumeration.SIG_INT_SMC20 => SignalConnectionTypeDbEnumeration.SIG_INT_SMC20,
                SignalConnectionTypeEnumeration.SIG_INT_SMC30_TERMINALS => SignalConnectionTypeDbEnumeration.SIG_INT_SMC30_TERMINALS,
                SignalConnectionTypeEnumeration.SIG_INT_SMC30_SUBD => SignalConnectionTypeDbEnumeration.SIG_INT_SMC30_SUBD,
                SignalConnectionTypeEnumeration.SIG_INT_SMC30_TERMINALS_SUBD => SignalConnectionTypeDbEnumeration.SIG_INT_SMC30_TERMINALS_SUBD,
                _ => SignalConnectionTypeDbEnumeration.SIG_INT_M12HTL
            };
        }

        /// <summary>
        /// Builds a basic power cable. The nested general data is converted by the CableGeneralDb
        /// overload, which runs its own guard. The nullable motor-side connector goes through the
        /// overload that maps null to Unknown. The two derating curves are built by
        /// ConverterExtensionMethods.ToSizerCurve. ExtensionCable is passed as stored, without the
        /// empty-string coalescing that the connection converters apply.
        /// </summary>
        public static BasePowerCable ToSizerObject(this PowerCableDb powerCableDb)
        {
            // The guard comes first so its check runs before CableGeneral or any other member of
            // the row is read.
            Precondition.IsNotNull(powerCableDb, nameof(powerCableDb));
            
            // MaxContinuousCurrent and ResistancePerMeter are cast to non-nullable SZDouble,
            // unlike the nullable casts used for the lengths in the general data.
            return new BasePowerCable(powerCableDb.CableGeneral.ToSizerObject(), powerCableDb.OrderNumber, powerCableDb.ConnectorMotorSideStarDelta.ToSizerEnum(), powerCableDb.ExtensionCable, SplitIntoHashSet(powerCableDb.AddArticlePerExtension), powerCableDb.CabinetBushingMountingFlangeId, powerCableDb.IsShielded, (SZDouble)powerCableDb.MaxContinuousCurrent, (SZDouble)powerCableDb.ResistancePerMeter, ConverterExtensionMethods.ToSizerCurve(powerCableDb.DeratingCurveTemperature), ConverterExtensionMethods.ToSizerCurve(powerCableDb.DeratingCurveParallel));
        }

        /// <summary>
        /// An extension power cable carries only its general data and an order number; the guard
        /// again runs before CableGeneral is read.
        /// </summary>
        public static AdapterOrExtensionCable ToSizerObject(this PowerCableExtensionDb powerExtCableDb)
        {
            Precondition.IsNotNull(powerExtCableDb, nameof(powerExtCableDb));
            
            return new AdapterOrExtensionCable(powerExtCableDb.CableGeneral.ToSizerObject(), powerExtCableDb.OrderNumber);
        }
        
        /// <summary>
        /// Adapter cables convert exactly like the extension cables above and onto the same
        /// AdapterOrExtensionCable type, so after conversion the two cannot be told apart by type.
        /// </summary>
        public static AdapterOrExtensionCable ToSizerObject(this AdapterCableDb adapterCableDb)
        {
            Precondition.IsNotNull(adapterCableDb, nameof(adapterCableDb));

            return new AdapterOrExtensionCable(adapterCableDb.CableGeneral.ToSizerObject(), adapterCableDb.OrderNumber);
        }

        /// <summary>
        /// The stored cable type goes through the signal cable type switch, where any value other
        /// than Brake, Encoder or Temperature becomes SCT_UNKNOWN. CabinetBushingMountingFlangeId
        /// passes through unchanged.
        /// </summary>
        public static BaseSignalCable ToSizerObject(this SignalCableDb signalCableDb)
        {
            Precondition.IsNotNull(signalCableDb, nameof(signalCableDb));
            
            return new BaseSignalCable(signalCableDb.CableGeneral.ToSizerObject(), signalCableDb.Type.ToSizerEnum(), signalCableDb.OrderNumber, signalCableDb.CabinetBushingMountingFlangeId);
        }

        /// <summary>
        /// Converts the nested CableGeneral data for every cable converter above. The four length
        /// columns are cast to SZDouble?, and a null IsCableDrum counts as false. The
        /// pre-assembling type goes through a switch whose fallback is PAT_PREASSEMBLED. The
        /// description, manufacturer columns and both connector columns pass through unchanged.
        /// </summary>
        public static JBusCableBaseModule ToSizerObject(this CableGeneralDb cableGeneralDb)
        {
            Precondition.IsNotNull(cableGeneralDb, nameof(cableGeneralDb));
            
            return new JBusCableBaseModule(cableGeneralDb.Description, cableGeneralDb.IsSiemens, cableGeneralDb.Manufacturer, cableGeneralDb.IsTrailable, cableGeneralDb.CoresDescription, (SZDouble?)cableGeneralDb.FixLength, (SZDouble?)cableGeneralDb.VarLengthMin, (SZDouble?)cableGeneralDb.VarLengthMax, (SZDouble?)cableGeneralDb.VarLengthStepWidth, cableGeneralDb.IsCableDrum ?? false, cableGeneralDb.IsSpeedConnect, cableGeneralDb.PreAssemblingType.ToSizerEnum(), cableGeneralDb.ConnectorMotorSide, cableGeneralDb.ConnectorInverterSide);
        }

        /// <summary>
        /// Takes the nullable column type directly, so a missing connector maps to Unknown without
        /// a null check at each call site.
        /// </summary>
        public static CableConnectorMotor ToSizerEnum(this CableConnectorMotorDb? connectorDb)
        {
            // The explicit null branch returns Unknown before the switch. The discard arm would
            // also match null, so both paths agree, and the discard additionally catches any
            // number with no named member.
            if (connectorDb is null)
            {
                return CableConnectorMotor.Unknown;
            }
            
            return connectorDb switch
            {
                CableConnectorMotorDb.Star => CableConnectorMotor.Star,
                CableConnectorMotorDb.Delta => CableConnectorMotor.Delta,
                _ => CableConnectorMotor.Unknown
            };
        }

        /// <summary>
        /// Uses ArgumentNullException.ThrowIfNull instead of Precondition, so a null article throws
        /// ArgumentNullException with the parameter name cableAddArticle. The article type goes
        /// through the add-article switch, whose fallback is the Unknwon member. The order number
        /// and the remaining columns pass through unchanged.
        /// </summary>
        public static JBusCableAddArticle ToSizerObject(this AddArticleDb cableAddArticle)
        {
            ArgumentNullException.ThrowIfNull(cableAddArticle, nameof(cableAddArticle));
            
            return new JBusCableAddArticle(cableAddArticle.Type.ToSizerEnum(), cableAddArticle.OrderNumber, cableAddArticle.IsSiemens, cableAddArticle.Manufacturer, cableAddArticle.ArticleText);
        }

        /// <summary>
        /// Copies the sensor module columns in order. Only Name is converted, through the
        /// ToSizerEnum overload selected by its type. The current and size columns pass through
        /// without an SZDouble cast.
        /// </summary>
        public static SensorModule ToSizerObject(this SensorModuleDb sensorModule)
        {
            Precondition.IsNotNull(sensorModule, nameof(sensorModule));
            
            return new SensorModule(sensorModule.Name.ToSizerEnum(), sensorModule.OrderNumber, sensorModule.SeriesName, sensorModule.ProductDescription, sensorModule.Has24VAdapter, sensorModule.ElectronicsCurrentConsumption24V, sensorModule.CurrentConsumptionWithEncoder, sensorModule.Width, sensorModule.Height, sensorModule.Depth);
        }

        /// <summary>
        /// Builds the power connector order number entry for another motor. ConnectionVariant,
        /// ConnectorType and MotorType each go through the ToSizerEnum overload chosen by their
        /// column type, so an unlisted stored value takes that switch's fallback. Examples are
        /// UseOrderNumber for the variant and M12SC for the connector.
        /// </summary>
        public static OtherMotorConnectorPower ToSizerObject(this OtherMotorConnectorPowerDb orderNumbersDb)
        {
            Precondition.IsNotNull(orderNumbersDb, nameof(orderNumbersDb));
            
            return new OtherMotorConnectorPower(orderNumbersDb.OrderNumber, orderNumbersDb.ConnectionVariant.ToSizerEnum(), orderNumbersDb.ConnectorType.ToSizerEnum(), orderNumbersDb.CoresDescription, orderNumbersDb.MotorType.ToSizerEnum());
        }

        /// <summary>
        /// Builds the signal connector order number entry for another motor. EncoderType,
        /// ConnectorType and MotorType are converted by the overloads for their column types, so
        /// unlisted stored values take those switches' fallbacks, for example M17SC for the
        /// connector.
        /// </summary>
        public static OtherMotorConnectorSignal ToSizerObject(this OtherMotorConnectorSignalDb orderNumbersDb)
        {
            Precondition.IsNotNull(orderNumbersDb, nameof(orderNumbersDb));
            
            return new OtherMotorConnectorSignal(orderNumbersDb.OrderNumber, orderNumbersDb.EncoderType.ToSizerEnum(), orderNumbersDb.ConnectorType.ToSizerEnum(), orderNumbersDb.MotorType.ToSizerEnum());
        }

        /// <summary>
        /// Members match by name, except that TM120 becomes Tm120. An unlisted stored value becomes
        /// the Unknwon member rather than throwing.
        /// </summary>
        public static JBusCableAddArticleType ToSizerEnum(this AddArticleTypeDb typeDb)
        {
            return typeDb switch
            {
                AddArticleTypeDb.Smc10 => JBusCableAddArticleType.Smc10,
                AddArticleTypeDb.Smc20 => JBusCableAddArticleType.Smc20,
                AddArticleTypeDb.Smc30 => JBusCableAddArticleType.Smc30,
                AddArticleTypeDb.Smc40 => JBusCableAddArticleType.Smc40,
                AddArticleTypeDb.Sme20 => JBusCableAddArticleType.Sme20,
                AddArticleTypeDb.Sme25 => JBusCableAddArticleType.Sme25,
                AddArticleTypeDb.Sme120 => JBusCableAddArticleType.Sme120,
                AddArticleTypeDb.Sme125 => JBusCableAddArticleType.Sme125,
                AddArticleTypeDb.Connector => JBusCableAddArticleType.Connector,
                AddArticleTypeDb.ConnectorPinsSocket => JBusCableAddArticleType.ConnectorPinsSocket,
                AddArticleTypeDb.Other => JBusCableAddArticleType.Other,
                AddArticleTypeDb.TM120 => JBusCableAddArticleType.Tm120,
                _ => JBusCableAddArticleType.Unknwon
            };
        }

        /// <summary>
        /// Only three stored types are named, and everything else becomes SCT_UNKNOWN. A database
        /// member added without an arm here will therefore read as unknown.
        /// </summary>
        public static SignalCableTypeEnumeration ToSizerEnum(this SignalCableTypeDbEnumeration typeDb)
        {
            return typeDb switch
            {
                SignalCableTypeDbEnumeration.Brake => SignalCableTypeEnumeration.SCT_BRAKE,
                SignalCableTypeDbEnumeration.Encoder => SignalCableTypeEnumeration.SCT_ENCODER,
                SignalCableTypeDbEnumeration.Temperature => SignalCableTypeEnumeration.SCT_TEMPERATURE,
                _ => SignalCableTypeEnumeration.SCT_UNKNOWN
            };
        }

        /// <summary>
        /// Used by the CableGeneralDb converter. No maps to PAT_NO, and the two preassembled kinds
        /// keep their distinction.
        /// </summary>
        public static PreAssemblingTypeEnumeration ToSizerEnum(this PreAssemblingTypeDb typeDb)
        {
            // Every other stored value gives PAT_PREASSEMBLED.
            return typeDb switch
            {
                PreAssemblingTypeDb.Preassembled => PreAssemblingTypeEnumeration.PAT_PREASSEMBLED,
                PreAssemblingTypeDb.PreassembledSeparateConnectors => PreAssemblingTypeEnumeration.PAT_PREASSEMBLED_SEPARATE_CONNECTORS,
                PreAssemblingTypeDb.No => PreAssemblingTypeEnumeration.PAT_NO,
                _ => PreAssemblingTypeEnumeration.PAT_PREASSEMBLED
            };
        }
        
        
        #endregion
        
        #region Convert SIZER Object to existing Database Object
        
        /// <summary>
        /// Reverse of the add-article switch: names map back, and Tm120 becomes TM120. An unlisted
        /// value such as Unknwon is stored as Other, so reading it back gives Other rather than
        /// Unknwon.
        /// </summary>
        public static AddArticleTypeDb ToDbEnum(this CableAddArticleType articleType)
        {
            return articleType switch
            {
                CableAddArticleType.Smc10 => AddArticleTypeDb.Smc10,
                CableAddArticleType.Smc20 => AddArticleTypeDb.Smc20,
                CableAddArticleType.Smc30 => AddArticleTypeDb.Smc30,
                CableAddArticleType.Smc40 => AddArticleTypeDb.Smc40,
                CableAddArticleType.Sme20 => AddArticleTypeDb.Sme20,
                CableAddArticleType.Sme25 => AddArticleTypeDb.Sme25,
                CableAddArticleType.Sme120 => AddArticleTypeDb.Sme120,
                CableAddArticleType.Sme125 => AddArticleTypeDb.Sme125,
                CableAddArticleType.Connector => AddArticleTypeDb.Connector,
                CableAddArticleType.ConnectorPinsSocket => AddArticleTypeDb.ConnectorPinsSocket,
                CableAddArticleType.Other => AddArticleTypeDb.Other,
                CableAddArticleType.Tm120 => AddArticleTypeDb.TM120,
                _ => AddArticleTypeDb.Other
            };
        }

        /// <summary>
        /// The result is nullable because None is stored as null rather than as a member. Each
        /// other listed type maps to its database name; for example, SinCos_1Vpp becomes SINCOS and
        /// DriveCLiQ becomes DQ. Any unlisted value falls to RESOLVER. ToSizerEnum below takes a
        /// non-nullable value, so a null read back must be handled before calling it.
        /// </summary>
        public static EncoderTypeDbEnumeration? ToDbEnum(this EncoderTypeEnumeration encoderType)
        {
            return encoderType switch
            {
                EncoderTypeEnumeration.None => null,
                EncoderTypeEnumeration.Resolver => EncoderTypeDbEnumeration.RESOLVER,
                EncoderTypeEnumeration.HTL => EncoderTypeDbEnumeration.HTL,
                EncoderTypeEnumeration.TTL => EncoderTypeDbEnumeration.TTL,
                EncoderTypeEnumeration.SinCos_1Vpp => EncoderTypeDbEnumeration.SINCOS,
                EncoderTypeEnumeration.SSI => EncoderTypeDbEnumeration.SSI,
                EncoderTypeEnumeration.SSI_with_HTL_TTL => EncoderTypeDbEnumeration.SSI_HTLTTL,
                EncoderTypeEnumeration.EnDat21 => EncoderTypeDbEnumeration.ENDAT21,
                EncoderTypeEnumeration.EnDat22_01 => EncoderTypeDbEnumeration.ENDAT22_01,
                EncoderTypeEnumeration.EnDat22_02 => EncoderTypeDbEnumeration.ENDAT22_02,
                EncoderTypeEnumeration.EnDat22_21 => EncoderTypeDbEnumeration.ENDAT22_21,
                EncoderTypeEnumeration.EnDat22_22 => EncoderTypeDbEnumeration.ENDAT22_22,
                EncoderTypeEnumeration.Hallsensor => EncoderTypeDbEnumeration.Hallsensor,
                EncoderTypeEnumeration.BISS => EncoderTypeDbEnumeration.BISS,
                EncoderTypeEnumeration.IQ => EncoderTypeDbEnumeration.IQ,
                EncoderTypeEnumeration.SinCos_1Vpp_Without_CD => EncoderTypeDbEnumeration.SINCOS_NOCD,
                EncoderTypeEnumeration.SSI_with_SinCos_1Vpp => EncoderTypeDbEnumeration.SSI_SINCOS,
                EncoderTypeEnumeration.DriveCLiQ => EncoderTypeDbEnumeration.DQ,
                EncoderTypeEnumeration.DriveCLiQinOCC => EncoderTypeDbEnumeration.DQinOCC,
                EncoderTypeEnumeration.PreparedForMounting => EncoderTypeDbEnumeration.Prepared,
                _ => EncoderTypeDbEnumeration.RESOLVER
            };
        }

        #endregion

        /// <summary>
        /// Reverse of ToDbEnum above: each of the nineteen listed stored values maps back to the
        /// domain member it came from, and anything unlisted becomes None. Every type ToDbEnum
        /// lists therefore round-trips. A domain value that ToDbEnum does not list is stored as
        /// RESOLVER and comes back as Resolver.
        /// </summary>
        public static EncoderType ToSizerEnum(this EncoderTypeDbEnumeration encoderType)
        {
            return encoderType switch
            {
                EncoderTypeDbEnumeration.RESOLVER => EncoderTypeEnumeration.Resolver,
                EncoderTypeDbEnumeration.HTL => EncoderTypeEnumeration.HTL,
                EncoderTypeDbEnumeration.TTL => EncoderTypeEnumeration.TTL,
                EncoderTypeDbEnumeration.SINCOS => EncoderTypeEnumeration.SinCos_1Vpp,
                EncoderTypeDbEnumeration.ENDAT21 => EncoderTypeEnumeration.EnDat21,
                EncoderTypeDbEnumeration.ENDAT22_01 => EncoderTypeEnumeration.EnDat22_01,
                EncoderTypeDbEnumeration.ENDAT22_02 => EncoderTypeEnumeration.EnDat22_02,
                EncoderTypeDbEnumeration.ENDAT22_21 => EncoderTypeEnumeration.EnDat22_21,
                EncoderTypeDbEnumeration.ENDAT22_22 => EncoderTypeEnumeration.EnDat22_22,
                EncoderTypeDbEnumeration.SSI => EncoderTypeEnumeration.SSI,
                EncoderTypeDbEnumeration.SSI_HTLTTL => EncoderTypeEnumeration.SSI_with_HTL_TTL,
                EncoderTypeDbEnumeration.Hallsensor => EncoderTypeEnumeration.Hallsensor,
                EncoderTypeDbEnumeration.BISS => EncoderTypeEnumeration.BISS,
                EncoderTypeDbEnumeration.IQ => EncoderTypeEnumeration.IQ,
                EncoderTypeDbEnumeration.SINCOS_NOCD => EncoderTypeEnumeration.SinCos_1Vpp_Without_CD,
                EncoderTypeDbEnumeration.SSI_SINCOS => EncoderTypeEnumeration.SSI_with_SinCos_1Vpp,
                EncoderTypeDbEnumeration.DQ => EncoderTypeEnumeration.DriveCLiQ,
                EncoderTypeDbEnumeration.DQinOCC => EncoderTypeEnumeration.DriveCLiQinOCC,
                EncoderTypeDbEnumeration.Prepared => EncoderTypeEnumeration.PreparedForMounting,
                _ => EncoderTypeEnumeration.None
            };
        }

        /// <summary>
        /// None, SIL2 and SIL3 map by name. Any other stored value also becomes None, so it reads
        /// the same as a stored None.
        /// </summary>
        public static SafetyIntegratedLevel ToSizerEnum(this SafetyIntegratedLevelDbEnumeration silLevelDb)
        {
            return silLevelDb switch
            {
                SafetyIntegratedLevelDbEnumeration.None => SafetyIntegratedLevel.None,
                SafetyIntegratedLevelDbEnumeration.SIL2 => SafetyIntegratedLevel.SIL2,
                SafetyIntegratedLevelDbEnumeration.SIL3 => SafetyIntegratedLevel.SIL3,
                _ => SafetyIntegratedLevel.None
            };
        }

        /// <summary>
        /// The five named variants map across, with Occ becoming OCC. Any other stored value
        /// becomes UseOrderNumber.
        /// </summary>
        public static OtherMotorCableVariant ToSizerEnum(this OtherMotorCableVariantDb powerCableVariantDb)
        {
            return powerCableVariantDb switch
            {
                OtherMotorCableVariantDb.Occ => OtherMotorCableVariant.OCC,
                OtherMotorCableVariantDb.WithBrake => OtherMotorCableVariant.WithBrake,
                OtherMotorCableVariantDb.WithoutBrake => OtherMotorCableVariant.WithoutBrake,
                OtherMotorCableVariantDb.LinearSeparate => OtherMotorCableVariant.LinearSeparate,
                OtherMotorCableVariantDb.LinearCombi => OtherMotorCableVariant.LinearCombi,
                _ => OtherMotorCableVariant.UseOrderNumber
            };
        }

        /// <summary>
        /// Inverse of the switch above, but its fallback is Occ. UseOrderNumber and any other
        /// unlisted value are therefore stored as Occ and read back as OCC.
        /// </summary>
        public static OtherMotorCableVariantDb ToDbEnum(this OtherMotorCableVariant powerCableVariant)
        {
            return powerCableVariant switch
            {
                OtherMotorCableVariant.OCC => OtherMotorCableVariantDb.Occ,
                OtherMotorCableVariant.WithBrake => OtherMotorCableVariantDb.WithBrake,
                OtherMotorCableVariant.WithoutBrake => OtherMotorCableVariantDb.WithoutBrake,
                OtherMotorCableVariant.LinearSeparate => OtherMotorCableVariantDb.LinearSeparate,
                OtherMotorCableVariant.LinearCombi => OtherMotorCableVariantDb.LinearCombi,
                _ => OtherMotorCableVariantDb.Occ
            };
        }

        /// <summary>
        /// All ten connector types map by identical names. An unlisted stored value becomes M12SC,
        /// the same result as a stored M12SC.
        /// </summary>
        public static OtherMotorConnectorPowerEnumeration ToSizerEnum(this OtherMotorConnectorPowerDbEnumeration powerConnectorDb)
        {
            return powerConnectorDb switch
            {
                OtherMotorConnectorPowerDbEnumeration.M12SC => OtherMotorConnectorPowerEnumeration.M12SC,
                OtherMotorConnectorPowerDbEnumeration.M17SC => OtherMotorConnectorPowerEnumeration.M17SC,
                OtherMotorConnectorPowerDbEnumeration.M23SC => OtherMotorConnectorPowerEnumeration.M23SC,
                OtherMotorConnectorPowerDbEnumeration.M40SC => OtherMotorConnectorPowerEnumeration.M40SC,
                OtherMotorConnectorPowerDbEnumeration.M17FT => OtherMotorConnectorPowerEnumeration.M17FT,
                OtherMotorConnectorPowerDbEnumeration.M23FT => OtherMotorConnectorPowerEnumeration.M23FT,
                OtherMotorConnectorPowerDbEnumeration.M40FT => OtherMotorConnectorPowerEnumeration.M40FT,
                OtherMotorConnectorPowerDbEnumeration.M58FT => OtherMotorConnectorPowerEnumeration.M58FT,
                OtherMotorConnectorPowerDbEnumeration.TBox => OtherMotorConnectorPowerEnumeration.TBox,
                OtherMotorConnectorPowerDbEnumeration.Exposed => OtherMotorConnectorPowerEnumeration.Exposed,
                _ => OtherMotorConnectorPowerEnumeration.M12SC
            };
        }

        /// <summary>
        /// Mirror of the switch above with the same M12SC fallback, so the ten listed types
        /// round-trip unchanged.
        /// </summary>
        public static OtherMotorConnectorPowerDbEnumeration ToDbEnum(this OtherMotorConnectorPowerEnumeration powerConnector)
        {
            return powerConnector switch
            {
                OtherMotorConnectorPowerEnumeration.M12SC => OtherMotorConnectorPowerDbEnumeration.M12SC,
                OtherMotorConnectorPowerEnumeration.M17SC => OtherMotorConnectorPowerDbEnumeration.M17SC,
                OtherMotorConnectorPowerEnumeration.M23SC => OtherMotorConnectorPowerDbEnumeration.M23SC,
                OtherMotorConnectorPowerEnumeration.M40SC => OtherMotorConnectorPowerDbEnumeration.M40SC,
                OtherMotorConnectorPowerEnumeration.M17FT => OtherMotorConnectorPowerDbEnumeration.M17FT,
                OtherMotorConnectorPowerEnumeration.M23FT => OtherMotorConnectorPowerDbEnumeration.M23FT,
                OtherMotorConnectorPowerEnumeration.M40FT => OtherMotorConnectorPowerDbEnumeration.M40FT,
                OtherMotorConnectorPowerEnumeration.M58FT => OtherMotorConnectorPowerDbEnumeration.M58FT,
                OtherMotorConnectorPowerEnumeration.TBox => OtherMotorConnectorPowerDbEnumeration.TBox,
                OtherMotorConnectorPowerEnumeration.Exposed => OtherMotorConnectorPowerDbEnumeration.Exposed,
                _ => OtherMotorConnectorPowerDbEnumeration.M12SC
            };
        }

        /// <summary>
        /// RotAsync, RotSync and Linear become RotaryAsynchronous, RotarySynchronous and
        /// LinearSynchronous. Any other stored value becomes UNKNOWN.
        /// </summary>
        public static OtherMotorTechnologyEnumeration ToSizerEnum(this OtherMotorTechnologyDbEnumeration motorTypeDb)
        {
            return motorTypeDb switch
            {
                OtherMotorTechnologyDbEnumeration.RotAsync => OtherMotorTechnologyEnumeration.RotaryAsynchronous,
                OtherMotorTechnologyDbEnumeration.RotSync => OtherMotorTechnologyEnumeration.RotarySynchronous,
                OtherMotorTechnologyDbEnumeration.Linear => OtherMotorTechnologyEnumeration.LinearSynchronous,
                _ => OtherMotorTechnologyEnumeration.UNKNOWN
            };
        }

        /// <summary>
        /// Fifteen stored signal types map to domain names that differ only in spelling; for
        /// example, Endat2201 becomes Endat2_2_01 and SsiHtlTtl becomes Ssi_HtlTtl. Any other
        /// stored value becomes UseOrderNumber.
        /// </summary>
        public static OtherMotorTypeEnumeration ToSizerEnum(this OtherMotorTypeDbEnumeration encoderTypesDb)
        {
            return encoderTypesDb switch
            {
                OtherMotorTypeDbEnumeration.Dq => OtherMotorTypeEnumeration.Dq,
                OtherMotorTypeDbEnumeration.Htl => OtherMotorTypeEnumeration.Htl,
                OtherMotorTypeDbEnumeration.Ttl => OtherMotorTypeEnumeration.Ttl,
                OtherMotorTypeDbEnumeration.SinCos => OtherMotorTypeEnumeration.SinCos,
                OtherMotorTypeDbEnumeration.SinCosNoCD => OtherMotorTypeEnumeration.SinCos_NoCD,
                OtherMotorTypeDbEnumeration.Endat21 => OtherMotorTypeEnumeration.Endat2_1,
                OtherMotorTypeDbEnumeration.Endat2201 => OtherMotorTypeEnumeration.Endat2_2_01,
                OtherMotorTypeDbEnumeration.Endat2202 => OtherMotorTypeEnumeration.Endat2_2_02,
                OtherMotorTypeDbEnumeration.Endat2221 => OtherMotorTypeEnumeration.Endat2_2_21,
                OtherMotorTypeDbEnumeration.Endat2222 => OtherMotorTypeEnumeration.Endat2_2_22,
                OtherMotorTypeDbEnumeration.Ssi => OtherMotorTypeEnumeration.Ssi,
                OtherMotorTypeDbEnumeration.SsiHtlTtl => OtherMotorTypeEnumeration.Ssi_HtlTtl,
                OtherMotorTypeDbEnumeration.SsiSinCos => OtherMotorTypeEnumeration.Ssi_SinCos,
                OtherMotorTypeDbEnumeration.Resolver => OtherMotorTypeEnumeration.Resolver,
                OtherMotorTypeDbEnumeration.Temperature => OtherMotorTypeEnumeration.Temperature,
                _ => OtherMotorTypeEnumeration.UseOrderNumber
            };
        }

        /// <summary>
        /// Inverse of the switch above for the same fifteen types, but its fallback is Temperature.
        /// UseOrderNumber and any other unlisted value are therefore stored as Temperature and come
        /// back as Temperature.
        /// </summary>
        public static OtherMotorTypeDbEnumeration ToDbEnum(this OtherMotorTypeEnumeration signalType)
        {
            return signalType switch
            {
                OtherMotorTypeEnumeration.Dq => OtherMotorTypeDbEnumeration.Dq,
                OtherMotorTypeEnumeration.Htl => OtherMotorTypeDbEnumeration.Htl,
                OtherMotorTypeEnumeration.Ttl => OtherMotorTypeDbEnumeration.Ttl,
                OtherMotorTypeEnumeration.SinCos => OtherMotorTypeDbEnumeration.SinCos,
                OtherMotorTypeEnumeration.SinCos_NoCD => OtherMotorTypeDbEnumeration.SinCosNoCD,
                OtherMotorTypeEnumeration.Endat2_1 => OtherMotorTypeDbEnumeration.Endat21,
                OtherMotorTypeEnumeration.Endat2_2_01 => OtherMotorTypeDbEnumeration.Endat2201,
                OtherMotorTypeEnumeration.Endat2_2_02 => OtherMotorTypeDbEnumeration.Endat2202,
                OtherMotorTypeEnumeration.Endat2_2_21 => OtherMotorTypeDbEnumeration.Endat2221,
                OtherMotorTypeEnumeration.Endat2_2_22 => OtherMotorTypeDbEnumeration.Endat2222,
                OtherMotorTypeEnumeration.Ssi => OtherMotorTypeDbEnumeration.Ssi,
                OtherMotorTypeEnumeration.Ssi_HtlTtl => OtherMotorTypeDbEnumeration.SsiHtlTtl,
                OtherMotorTypeEnumeration.Ssi_SinCos => OtherMotorTypeDbEnumeration.SsiSinCos,
                OtherMotorTypeEnumeration.Resolver => OtherMotorTypeDbEnumeration.Resolver,
                OtherMotorTypeEnumeration.Temperature => OtherMotorTypeDbEnumeration.Temperature,
                _ => OtherMotorTypeDbEnumeration.Temperature
            };
        }

        /// <summary>
        /// The six connector types map by identical names, and unlisted stored values become M17SC.
        /// </summary>
        public static OtherMotorConnectorSignalEnumeration ToSizerEnum(this OtherMotorConnectorSignalDbEnumeration signalConnectorDb)
        {
            return signalConnectorDb switch
            {
                OtherMotorConnectorSignalDbEnumeration.M17SC => OtherMotorConnectorSignalEnumeration.M17SC,
                OtherMotorConnectorSignalDbEnumeration.M23SC => OtherMotorConnectorSignalEnumeration.M23SC,
                OtherMotorConnectorSignalDbEnumeration.M17FT => OtherMotorConnectorSignalEnumeration.M17FT,
                OtherMotorConnectorSignalDbEnumeration.M23FT => OtherMotorConnectorSignalEnumeration.M23FT,
                OtherMotorConnectorSignalDbEnumeration.RJ45 => OtherMotorConnectorSignalEnumeration.RJ45,
                OtherMotorConnectorSignalDbEnumeration.Exposed => OtherMotorConnectorSignalEnumeration.Exposed,
                _ => OtherMotorConnectorSignalEnumeration.M17SC
            };
        }

        /// <summary>
        /// Mirror of the switch above with the same M17SC fallback, so the six listed types
        /// round-trip unchanged.
        /// </summary>
        public static OtherMotorConnectorSignalDbEnumeration ToDbEnum(this OtherMotorConnectorSignalEnumeration signalConnector)
        {
            return signalConnector switch
            {
                OtherMotorConnectorSignalEnumeration.M17SC => OtherMotorConnectorSignalDbEnumeration.M17SC,
                OtherMotorConnectorSignalEnumeration.M23SC => OtherMotorConnectorSignalDbEnumeration.M23SC,
                OtherMotorConnectorSignalEnumeration.M17FT => OtherMotorConnectorSignalDbEnumeration.M17FT,
                OtherMotorConnectorSignalEnumeration.M23FT => OtherMotorConnectorSignalDbEnumeration.M23FT,
                OtherMotorConnectorSignalEnumeration.RJ45 => OtherMotorConnectorSignalDbEnumeration.RJ45,
                OtherMotorConnectorSignalEnumeration.Exposed => OtherMotorConnectorSignalDbEnumeration.Exposed,
                _ => OtherMotorConnectorSignalDbEnumeration.M17SC
            };
        }
    }
}
