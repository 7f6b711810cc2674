/*
 * Exposes an alien motor device's settings for reading and editing. Reads go through read-only
 * persistence keyed by a SizerMotor built from the device id. Every write is wrapped in a
 * SizerCommand whose callback receives a graph accessor and builds a fresh AlienMotorPersistence
 * over it, so the change happens inside that command. Most setters first compare the requested
 * value with the stored one and skip the command when nothing would change. Edits to order number,
 * short name, manufacturer or the manufacturer flag also rebuild the motor's article, and choosing
 * a technology resets the four selection flags and the default control mode. Validation state,
 * dimensioning status and default VPM flags are kept apart from the graph, in session storage.
 */
using Shared.Common.Infrastructure.Commons.ObjectManager;
using AlienMotorNames = Shared.Common.Infrastructure.PropertyNames.Motor.Alien;
using Shared.Common.Infrastructure.PropertyNames.Motor;
using Shared.Common.Infrastructure.PropertyNames.Axis;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Common.Infrastructure.Globalization;
using Cyravex.Plugin;
using Cyravex.Plugin.UI;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using Shared.Common.Infrastructure.Commons.Persistence;
using Shared.Common.Infrastructure.Commons.Persistence.DataModels;
using Shared.Common.Infrastructure.Commons.ProjectNavigation;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.Infrastructure.Commons.NumericValue;
using Shared.Common.Infrastructure.Globalization;
using Shared.Common.Infrastructure.PropertyNames;
using Shared.Common.PlugIn.Accessors;
using Shared.Common.PlugIn.ObjectManager;
using Shared.Common.PlugIn.Persistence;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.AlienMotor.DimensioningResults;
using Shared.Motor.DomainModel.Enums.AlienMotor;
using Shared.Motor.Infrastructure.Adapter.Interfaces.Alien;
using Shared.Motor.Infrastructure.Interfaces.Persistence;
using Shared.Motor.Infrastructure.Persistence.AlienMotor;
using System.Collections;
using System.Runtime.Serialization;

namespace Desktop.Motor.PlugIn.Types.Alien
{
    /// <summary>
    /// Covers one device's selection flags, cable and encoder data, article and numeric attributes.
    /// The class itself caches no values, so every getter reads the currently persisted state.
    /// </summary>
    public class AlienMotor : IAlienMotor, IEquipmentInfoProvider
    {
        #region Constants
        
#pragma warning disable CA1724
        /// <summary>
        /// Command identifiers handed to SizerCommand. Some are reused by more than one setter: the
        /// manufacturer name serves two setters, the safety encoder name serves both safety
        /// setters, and the property name serves all numeric attributes.
        /// </summary>
        private static class CommandNames
#pragma warning restore CA1724
        {
            public const string CommandSetTechnology = "ID_Command_SetTechnology";
            public const string CommandSetOutputPulseFrequencySelection = "ID_Command_SetOutputPulseFrequencySelection";
            public const string CommandSetPowerConnSelection = "ID_Command_SetPowerConnSelection";
            public const string CommandSetSignalConnSelection = "ID_Command_SetSignalConnSelection";
            public const string CommandSetSpeedLimitMaxInducedVoltageSelection = "ID_Command_SetSpeedLimitMaxInducedVoltageSelection";
            public const string CommandSetProperty = "Sizer_ID_Alien_Property";
            public const string CommandSetOrderNumber = "Sizer_ID_Alien_SetOrderNumber";
            public const string CommandSetShortName = "Sizer_ID_Alien_SetShortName";
            public const string CommandSetManufacturer = "Sizer_ID_Alien_SetManufacturer";
            public const string CommandSetPoleCount = "Sizer_ID_Alien_SetPoleCount";
            public const string CommandSetPowerCableData = "Sizer_ID_Alien_SetPowerCableData";
            public const string CommandSetSignalCableData = "Sizer_ID_Alien_SetSignalData";
            public const string CommandSetSafetyEncoder = "Sizer_ID_Alien_SetEncoderSafety";
        }

        #endregion Constants

        #region Fields

        /// <summary>
        /// Resolved from the instance provider in the constructor; construction fails when it
        /// cannot be resolved.
        /// </summary>
        protected readonly ISizerGlobalization SizerGlobalization;
        #endregion Fields

        #region Properties

        /// <summary>
        /// Key passed to every persistence read and write; it is built once from Id in the
        /// constructor.
        /// </summary>
        private SizerMotor SizerMotor { get; }
        /// <summary>
        /// The wrapped device; it is also the owner key for every session storage entry and the
        /// source of Id and Name.
        /// </summary>
        private IReadOnlyDevice ReadOnlyAlienMotor { get; }
        /// <summary>
        /// Read side used by all getters; setters never write through it but build a writable
        /// AlienMotorPersistence inside each command.
        /// </summary>
        private ReadOnlyAlienMotorPersistence ReadOnlyAlienMotorPersistence { get; }
        private ReadOnlyArticlePersistence ReadOnlyArticlePersistence { get; }
        /// <summary>
        /// Locates the motor's article container and its articles in the session graph, both for
        /// GetArticle and for the article rebuild.
        /// </summary>
        private ReadOnlyArticleObjectManager ReadOnlyArticleObjectManager { get; }
        /// <summary>
        /// Used in SetValidateMotorValidationState to check whether the device still exists in the
        /// graph.
        /// </summary>
        private IBackendServiceContainer TstServices { get; }
        /// <summary>
        /// Session storage holding the validation state, dimensioning status and default VPM flags,
        /// separately from the graph properties the commands write.
        /// </summary>
        private IPersistentStorage Storage { get; }

        public string Id => ReadOnlyAlienMotor.Id;

        public string Name => ReadOnlyAlienMotor.GetName();

        #endregion Properties

        #region Constructors

        public AlienMotor(IReadOnlyDevice alienMotor, IReadOnlyPropertyPersistence readOnlyPropertyPersistence, IBackendServiceContainer tstServices, IInstanceProvider resolver)
        {
            ReadOnlyAlienMotor = alienMotor ?? throw new ArgumentNullException(nameof(alienMotor));
            TstServices = tstServices ?? throw new ArgumentNullException(nameof(tstServices));
            ArgumentNullException.ThrowIfNull(resolver);

            // Both read-only persistence helpers wrap the same property persistence passed in.
            ReadOnlyAlienMotorPersistence = new ReadOnlyAlienMotorPersistence(readOnlyPropertyPersistence);
            ReadOnlyArticlePersistence = new ReadOnlyArticlePersistence(readOnlyPropertyPersistence);
            ReadOnlyArticleObjectManager = new ReadOnlyArticleObjectManager(new ReadOnlyObjectManager(tstServices.Graph));
            Storage = tstServices.SessionStorage;
            // A null result from the resolver makes construction fail with an ArgumentException.
            SizerGlobalization = resolver.Resolve<ISizerDesktopGlobalization>() ?? throw new ArgumentException(nameof(SizerGlobalization));
            // Must come after ReadOnlyAlienMotor is assigned, because Id reads through it; moving
            // this line above that assignment would dereference a null device.
            SizerMotor = new SizerMotor(Id);
        }

        #endregion Constructors

        #region Methods public

        #region Technology
        /// <summary>
        /// Gets the technology of the motor.
        /// </summary>
        /// <returns>The technology of the motor or <c>null</c> if none is selected.</returns>
        public Technology? GetTechnology()
        {
            return AlienMotorPersistenceMapper.ToDomain(ReadOnlyAlienMotorPersistence.GetTechnology(SizerMotor));
        }

#pragma warning disable CA1715
        /// <summary>
        /// Gets a value indicating whether the output pulse frequency is selected.
        /// </summary>
        /// <returns>
        /// <c>True</c> if the output pulse frequency is selected, <c>false</c> if it is not, or <c>null</c>
        /// if it is not determined yet.
        /// </returns>
        public bool? GetOutputPulseFrequencyIsSelected()
        {
            return ReadOnlyAlienMotorPersistence.GetOutputPulseFrequencyIsSelected(SizerMotor);
        }

        /// <summary>
        /// Gets a value indicating whether the power connection is selected.
        /// </summary>
        /// <returns>
        /// <c>True</c> if the power connection is selected, <c>false</c> if not, or <c>null</c>
        /// if it is not determined yet.
        /// </returns>
        public bool? GetPowerConnIsSelected()
        {
            return ReadOnlyAlienMotorPersistence.GetPowerConnIsSelected(SizerMotor);
        }

        /// <summary>
        /// Gets a value indicating whether the signal connection is selected.
        /// </summary>
        /// <returns>
        /// <c>True</c> if the signal connection is selected, <c>false</c> if not, or <c>null</c>
        /// if it is not determined yet.
        /// </returns>
        public bool? GetSignalConnIsSelected()
        {
            return ReadOnlyAlienMotorPersistence.GetSignalConnIsSelected(SizerMotor);
        }

        /// <summary>
        /// Gets a value indicating whether the speed limit with maximal induced voltage is selected.
        /// </summary>
        /// <returns>
        /// <c>True</c> if the speed limit with max. induced voltage is selected, <c>false</c> if not,
        /// or <c>null</c> if it is not determined yet.
        /// </returns>
        public bool? GetSpeedLimitMaxInducedVoltageIsSelected()
        {
            return ReadOnlyAlienMotorPersistence.GetSpeedLimitMaxInducedVoltageIsSelected(SizerMotor);
        }

        /// <summary>
        /// Sets the technology of the motor and resets all selections ("output pulse frequency", "power conn.", "signal conn.",
        /// "speed limit max. induced voltage").
        /// </summary>
        /// <param name="technology">The technology to set.</param>
        public void SetTechnology(Technology technology)
        {
            // Re-selecting the current technology returns here, so the four selections and the
            // control mode are left untouched; only a real change resets them.
            if (GetTechnology() == technology)
            {
                return;
            }

            // Everything in the callback runs in one command, so the technology, the four flags
            // and the control mode are written together.
            new SizerCommand(CommandNames.CommandSetTechnology, graphAccessor =>
            {
                var alienMotorPersistence = new AlienMotorPersistence(new TstPropertyPersistence(graphAccessor));
                alienMotorPersistence.SetTechnology(SizerMotor, AlienMotorPersistenceMapper.ToPersisted(technology));
                // All four selection flags are set to true, whatever they held before the
                // technology change.
                alienMotorPersistence.SetOutputPulseFrequencyIsSelected(SizerMotor, true);
                alienMotorPersistence.SetSpeedLimitMaxInducedVoltageIsSelected(SizerMotor, true);
                alienMotorPersistence.SetPowerConnIsSelected(SizerMotor, true);
                alienMotorPersistence.SetSignalConnIsSelected(SizerMotor, true);
                // The control mode lives on the device's group in the graph, so the writer for the
                // read-only device is cast to IDevice to reach it.
                UpdateDefaultControlMode_InTransaction((IDevice)graphAccessor.GetWriter(ReadOnlyAlienMotor), technology);
            }).Execute();
        }

        /// <summary>
        /// Sets the output pulse frequency selection.
        /// </summary>
        /// <param name="selection">
        /// <c>True</c> if the output pulse frequency is selected, <c>false</c> if it is not.
        /// </param>
        public void SetOutputPulseFrequencyIsSelected(bool selection)
        {
            // A request equal to the stored value issues no command. A stored null never equals
            // true or false, so an undetermined flag is always written.
            if (GetOutputPulseFrequencyIsSelected() == selection)
            {
                return;
            }

            new SizerCommand(CommandNames.CommandSetOutputPulseFrequencySelection, graphAccessor =>
            {
                var alienMotorPersistence = new AlienMotorPersistence(new TstPropertyPersistence(graphAccessor));
                alienMotorPersistence.SetOutputPulseFrequencyIsSelected(SizerMotor, selection);
            }).Execute();
        }

        /// <summary>
        /// Sets the power connection selection.
        /// </summary>
        /// <param name="selection"><c>True</c> if the power connection is selected, <c>false</c> if it is not.</param>
        public void SetPowerConnIsSelected(bool selection)
        {
            if (GetPowerConnIsSelected() == selection)
            {
                return;
            }
            new SizerCommand(CommandNames.CommandSetPowerConnSelection, graphAccessor =>
            {
                var alienMotorPersistence = new AlienMotorPersistence(new TstPropertyPersistence(graphAccessor));
                alienMotorPersistence.SetPowerConnIsSelected(SizerMotor, selection);
            }).Execute();
        }

        /// <summary>
        /// Sets the signal connection selection.
        /// </summary>
        /// <param name="selection"><c>True</c> if the signal connection is selected, <c>false</c> if it is not.</param>
        public void SetSignalConnIsSelected(bool selection)
        {
            if (GetSignalConnIsSelected() == selection)
            {
                return;
            }

            new SizerCommand(CommandNames.CommandSetSignalConnSelection, graphAccessor =>
            {
                var alienMotorPersistence = new AlienMotorPersistence(new TstPropertyPersistence(graphAccessor));
                alienMotorPersistence.SetSignalConnIsSelected(SizerMotor, selection);
            }).Execute();
        }

        /// <summary>
        /// Sets the speed limit selection with maximal induced voltage.
        /// </summary>
        /// <param name="selection">
        /// <c>True</c> if the speed limit with maximal induced voltage is selected,
        /// <c>false</c> if it is not.
        /// </param>
        public void SetSpeedLimitMaxInducedVoltageIsSelected(bool selection)
        {
            if (GetSpeedLimitMaxInducedVoltageIsSelected() == selection)
            {
                return;
            }

            new SizerCommand(CommandNames.CommandSetSpeedLimitMaxInducedVoltageSelection, graphAccessor =>
            {
                var alienMotorPersistence = new AlienMotorPersistence(new TstPropertyPersistence(graphAccessor));
                alienMotorPersistence.SetSpeedLimitMaxInducedVoltageIsSelected(SizerMotor, selection);
            }).Execute();
        }

        /// <summary>
        /// Writes the technology's default control mode under SelectedControlMode only when it
        /// differs from what is stored; when they already match, the group is not touched.
        /// </summary>
        private static void UpdateDefaultControlMode_InTransaction(IDevice motor, Technology technology)
        {
            ControlMode defaultControlMode = technology.GetDefaultControlMode();

            // A missing stored value becomes default(ControlMode), the enum's zero value. So if
            // the technology's default is that same zero value, no entry is written.
            ControlMode storedControlMode = SerializationHelperCommons.RestoreEnum<ControlMode>(motor?.GetGroup(), AxisGraphPropertyNames.SelectedControlMode).GetValueOrDefault();
            if (defaultControlMode != storedControlMode)
            {
                SerializationHelperCommons.StoreEnum(motor?.GetGroup(), AxisGraphPropertyNames.SelectedControlMode, defaultControlMode);
            }
        }
#pragma warning restore CA1715
        #endregion Technology

        #region AlienMotor
        /// <summary>
        /// Plain pass-through reads from the read-only persistence; the cable and signal getters
        /// below additionally map persisted enums to domain enums.
        /// </summary>
        public string GetOrderNumber()
            => ReadOnlyAlienMotorPersistence.GetOrderNumber(SizerMotor);
        public string GetShortName()
            => ReadOnlyAlienMotorPersistence.GetShortName(SizerMotor);
        public bool GetIsSiemens()
            => ReadOnlyAlienMotorPersistence.GetIsSiemens(SizerMotor);
        public string GetManufacturer()
            => ReadOnlyAlienMotorPersistence.GetManufacturer(SizerMotor);
        public NumericInputValue GetPoleCount()
            => ReadOnlyAlienMotorPersistence.GetPoleCount(SizerMotor);
        public PowerCableVariant? GetPowerCableVariant()
            => AlienMotorPersistenceMapper.ToDomain(ReadOnlyAlienMotorPersistence.GetPowerCableVariant(SizerMotor));
        public PowerCableConnector? GetPowerCableConnector()
            => AlienMotorPersistenceMapper.ToDomain(ReadOnlyAlienMotorPersistence.GetPowerCableConnector(SizerMotor));
        public string GetPowerCableCrossSection()
            => ReadOnlyAlienMotorPersistence.GetPowerCableCrossSection(SizerMotor);
        public SignalType? GetSignalType()
            => AlienMotorPersistenceMapper.ToDomain(ReadOnlyAlienMotorPersistence.GetSignalType(SizerMotor));
        public SignalConnector? GetSignalConnector()
            => AlienMotorPersistenceMapper.ToDomain(ReadOnlyAlienMotorPersistence.GetSignalConnector(SizerMotor));
        public bool GetUsableAsSingleSafetyEncoder()
            => ReadOnlyAlienMotorPersistence.GetUsableAsSingleSafetyEncoder(SizerMotor);
        public bool GetUsableForDualEncoderSafety()
            => ReadOnlyAlienMotorPersistence.GetUsableForDualEncoderSafety(SizerMotor);
        /// <summary>
        /// Returns the first non-DQ article from the motor's article container, or null when the
        /// container is missing or holds only DQ articles.
        /// </summary>
        public ArticleWithQuantity? GetArticle()
        {
            var motorContainer = ReadOnlyArticleObjectManager.GetArticleContainerOfType(SizerMotor, MotorGraphContainerNames.ContainerType4Motor);
            if (motorContainer == null)
            {
                return null;
            }

            var articles = ReadOnlyArticleObjectManager.GetArticlesFromContainer(motorContainer);
            // DQ articles are filtered out here, matching the non-DQ deletion in
            // UpdateMotorArticleInTransaction, so GetArticle reads from the same set that the
            // rebuild replaces.
            var articlesWithoutDq = ReadOnlyArticlePersistence.RestoreNonDqArticlesOnly(articles);
            if (articlesWithoutDq.Count > 0)
            {
                // Only the first remaining article is returned; the rebuild stores exactly one.
                return ArticleWithQuantityMapper.ToDomain(articlesWithoutDq[0]);
            }

            return null;
        }
        /// <summary>
        /// True only when an article exists and its order number is non-empty; when the rebuild
        /// rejected the fields and left no article, this returns false.
        /// </summary>
        public bool IsMotorSelected()
            => String.IsNullOrEmpty(GetArticle()?.OrderNumber) == false;
        public void SetOrderNumber(string? value)
        {
            // string.Equals is ordinal and case-sensitive, so changing "abc" to "ABC" counts as a
            // change. When nothing is stored, the null-conditional yields null, so the command
            // runs even if value is null too.
            if (GetOrderNumber()?.Equals(value) == true)
            {
                return;
            }
            
            new SizerCommand(CommandNames.CommandSetOrderNumber, graphAccessor =>
            {
                var asmPersistence = new AlienMotorPersistence(new TstPropertyPersistence(graphAccessor));
                asmPersistence.SetOrderNumber(SizerMotor, value);
                // The article rebuild runs in the same command as the property write, so the field
                // change and the article change form a single command.
                UpdateMotorArticleInTransaction(graphAccessor);
            }).Execute();
        }
        public void SetShortName(string? value)
        {
            if (GetShortName()?.Equals(value) == true)
            {
                return;
            }
            
            new SizerCommand(CommandNames.CommandSetShortName, graphAccessor =>
            {
                var asmPersistence = new AlienMotorPersistence(new TstPropertyPersistence(graphAccessor));
                asmPersistence.SetShortName(SizerMotor, value);
                UpdateMotorArticleInTransaction(graphAccessor);
            }).Execute();
        }
        public void SetIsSiemens(bool value)
        {
            if (GetIsSiemens() == value)
            {
                return;
            }
            
            // Changing the flag rebuilds the article because it decides between ERP and BuyExtern
            // and whether a manufacturer is checked and stored.
            new SizerCommand(CommandNames.CommandSetManufacturer, graphAccessor =>
            {
                var asmPersistence = new AlienMotorPersistence(new TstPropertyPersistence(graphAccessor));
                asmPersistence.SetIsSiemens(SizerMotor, value);
                UpdateMotorArticleInTransaction(graphAccessor);
            }).Execute();
        }
        public void SetManufacturer(string? value)
        {
            if (GetManufacturer()?.Equals(value) == true)
            {
                return;
            }
            
            new SizerCommand(CommandNames.CommandSetManufacturer, graphAccessor =>
            {
                var asmPersistence = new AlienMotorPersistence(new TstPropertyPersistence(graphAccessor));
                asmPersistence.SetManufacturer(SizerMotor, value);
                UpdateMotorArticleInTransaction(graphAccessor);
            }).Execute();
        }
        public void SetPoleCount(NumericInputValue? value)
        {
            // Pole count uses the same significance-based comparison as the other numeric
            // attributes, under its own command name.
            StoreNumericInputValue(GetPoleCount(), value, AlienMotorNames.MotorGraphPropertyNames.PoleCount, CommandNames.CommandSetPoleCount);
        }
        /// <summary>
        /// There is no early comparison here: the command always executes, and each of the three
        /// helpers decides on its own whether its property changes.
        /// </summary>
        public void SetPowerCableData(PowerCableVariant? variant, PowerCableConnector? connector, string? crossSection)
        {
            new SizerCommand(CommandNames.CommandSetPowerCableData, graphAccessor =>
            {
                var asmPersistence = new AlienMotorPersistence(new TstPropertyPersistence(graphAccessor));
                SetPowerCableVariant_InTransaction(asmPersistence, variant);
                SetPowerCableConnector_InTransaction(asmPersistence, connector);
                SetPowerCableCrossSection_InTransaction(asmPersistence, crossSection);
            }).Execute();
        }
        /// <summary>
        /// Null deletes the stored variant rather than writing an empty value.
        /// </summary>
        private void SetPowerCableVariant_InTransaction(AlienMotorPersistence motor, PowerCableVariant? value)
        {
            ArgumentNullException.ThrowIfNull(motor);
            // The comparison reads through the read-only persistence; an equal value writes
            // nothing.
            if (GetPowerCableVariant() == value)
                return;

            if (value.HasValue)
                motor.SetPowerCableVariant(SizerMotor, AlienMotorPersistenceMapper.ToPersisted(value.Value));
            else
                motor.DeletePowerCableVariant(SizerMotor);
        }
        private void SetPowerCableConnector_InTransaction(AlienMotorPersistence motor, PowerCableConnector? value)
        {
            ArgumentNullException.ThrowIfNull(motor);
            if (GetPowerCableConnector() == value)
                return;

            if (value.HasValue)
                motor.SetPowerCableConnector(SizerMotor, AlienMotorPersistenceMapper.ToPersisted(value.Value));
            else
                motor.DeletePowerCableConnector(SizerMotor);
        }
        /// <summary>
        /// Null and empty string both delete the cross section; a whitespace-only string such as "
        /// " is not empty and is stored.
        /// </summary>
        private void SetPowerCableCrossSection_InTransaction(AlienMotorPersistence motor, string? value)
        {
            ArgumentNullException.ThrowIfNull(motor);
            if (GetPowerCableCrossSection() == value)
                return;

            if (!String.IsNullOrEmpty(value))
                motor.SetPowerCableCrossSection(SizerMotor, value);
            else
                motor.DeletePowerCableCrossSection(SizerMotor);
        }
        /// <summary>
        /// The four writes run in order, and the dual-encoder write comes last, so its argument
        /// decides the final dual value. Example: single true with dual false first writes dual
        /// true through the single helper, then dual false.
        /// </summary>
        public void SetSignalCableData(SignalType? signalType, SignalConnector? connector, bool usableAsSingleSafetyEncoder, bool usableForDualEncoderSafety)
        {
            new SizerCommand(CommandNames.CommandSetSignalCableData, graphAccessor =>
            {
                var asmPersistence = new AlienMotorPersistence(new TstPropertyPersistence(graphAccessor));
                SetSignalType_InTransaction(asmPersistence, signalType);
                SetSignalConnector_InTransaction(asmPersistence, connector);
                SetUsableAsSingleSafetyEncoder_InTransaction(asmPersistence, usableAsSingleSafetyEncoder);
                SetUsableForDualEncoderSafety_InTransaction(asmPersistence, usableForDualEncoderSafety);
            }).Execute();
        }
        private void SetSignalType_InTransaction(AlienMotorPersistence motor, SignalType? value)
        {
            ArgumentNullException.ThrowIfNull(motor);
            if (GetSignalType() == value)
                return;

            if (value.HasValue)
                motor.SetSignalType(SizerMotor, AlienMotorPersistenceMapper.ToPersisted(value.Value));
            else
                motor.DeleteSignalType(SizerMotor);
        }

        private void SetSignalConnector_InTransaction(AlienMotorPersistence motor, SignalConnector? value)
        {
            ArgumentNullException.ThrowIfNull(motor);
            if (GetSignalConnector() == value)
                return;

            if (value.HasValue)
                motor.SetSignalConnector(SizerMotor, AlienMotorPersistenceMapper.ToPersisted(value.Value));
            else
                motor.DeleteSignalType(SizerMotor); //intentional: same mechanic and property for signaltype and -connector clean up
        }

        /// <summary>
        /// Setting true also turns on dual-encoder safety within the same command; setting false
        /// leaves the dual flag as it is.
        /// </summary>
        public void SetUsableAsSingleSafetyEncoder(bool value)
        {
            if (GetUsableAsSingleSafetyEncoder() == value)
            {
                return;
            }

            new SizerCommand(CommandNames.CommandSetSafetyEncoder, graphAccessor =>
            {
                var asmPersistence = new AlienMotorPersistence(new TstPropertyPersistence(graphAccessor));

                SetUsableAsSingleSafetyEncoder_InTransaction(asmPersistence, value);
            }).Execute();
        }

        /// <summary>
        /// No comparison with the stored value here: the single flag is written every time this
        /// runs, and a false value does not touch the dual flag.
        /// </summary>
        private void SetUsableAsSingleSafetyEncoder_InTransaction(AlienMotorPersistence motor, bool value)
        {
            motor.SetUsableAsSingleSafetyEncoder(SizerMotor, value);
            if(value) 
                SetUsableForDualEncoderSafety_InTransaction(motor, value); //intentional. Want to enforce the update on the motor.   
        }

        /// <summary>
        /// Changing dual-encoder safety alone never changes the single safety encoder flag; both
        /// public setters share one command name.
        /// </summary>
        public void SetUsableForDualEncoderSafety(bool value)
        {
            if (GetUsableForDualEncoderSafety() == value)
            {
                return;
            }

            new SizerCommand(CommandNames.CommandSetSafetyEncoder, graphAccessor =>
            {
                var asmPersistence = new AlienMotorPersistence(new TstPropertyPersistence(graphAccessor));

                SetUsableForDualEncoderSafety_InTransaction(asmPersistence, value);
            }).Execute();
        }

        /// <summary>
        /// Writes unconditionally; of its callers, only SetUsableForDualEncoderSafety compares
        /// against the stored dual flag first.
        /// </summary>
        private void SetUsableForDualEncoderSafety_InTransaction(AlienMotorPersistence motor, bool value)
        {
            motor.SetUsableForDualEncoderSafety(SizerMotor, value);
        }
        #endregion AlienMotor

        #region IEquipmentInfoProvider Members
        public EquipmentIdentifierInfo GetEquipmentIdentifierInfo() => new EquipmentIdentifierInfo(ReadOnlyAlienMotor);
        #endregion

        #endregion Methods public

        #region Methods private

        /// <summary>
        /// Rebuilds the motor's article from the current order number, short name and manufacturer
        /// fields. It writes through the given graph, so it must run inside a command's callback.
        /// </summary>
        public void UpdateMotorArticleInTransaction(IGraph graph)
        {
            // The writable persistence and object manager are built over the command's graph, so
            // the deletion and store below belong to the same change as the caller's property
            // write.
            var accessor = new PersistenceAccessor();
            accessor.Set(new TstPropertyPersistence(graph));
            var grAccessor = new GraphAccessor();
            grAccessor.Set(graph);
            ISizerObjectManager om = new SizerObjectManager(grAccessor);
            ArticlePersistence articlePersistence = new ArticlePersistence(accessor, om);

            // A missing motor container is an error here, unlike GetArticle, which returns null
            // for it.
            var motorContainer = ReadOnlyArticleObjectManager.GetArticleContainerOfType(SizerMotor, MotorGraphContainerNames.ContainerType4Motor)
                ?? throw new InvalidOperationException("Article container 'Motor' not found.");

            var articles = ReadOnlyArticleObjectManager.GetArticlesFromContainer(motorContainer);
            // Old non-DQ articles are removed before any field check. An incomplete set of fields
            // therefore leaves the container without such an article, and IsMotorSelected returns
            // false.
            articlePersistence.DeleteNonDqArticlesOnlyFromContainer(motorContainer, articles);

            var orderNumber = GetOrderNumber();
            var shortName = GetShortName();
            var isSiemens = GetIsSiemens();
            // For a Siemens motor the manufacturer is ignored and treated as empty, so the
            // manufacturer checks below apply only to other motors.
            var manufacturer = GetIsSiemens() ? String.Empty : GetManufacturer();

            // Each field is rejected when null, empty or whitespace-only. Example: order number "
            // " trims to empty and returns at the second check without storing anything.
            if (String.IsNullOrEmpty(orderNumber))
            {
                return;
            }

            if (String.IsNullOrEmpty(orderNumber.Trim()))
            {
                return;
            }

            // The short name only gates creation; it is not passed into the stored article.
            if (String.IsNullOrEmpty(shortName))
            {
                return;
            }

            if (String.IsNullOrEmpty(shortName.Trim()))
            {
                return;
            }

            if (isSiemens == false && String.IsNullOrEmpty(manufacturer))
            {
                return;
            }

            if (isSiemens == false && String.IsNullOrEmpty(manufacturer.Trim()))
            {
                return;
            }

            // Siemens motors become ERP articles and others BuyExtern; quantity is fixed at one
            // and the attribute dictionary is empty.
            var articleType = isSiemens ? PersistedArticleType.ERP : PersistedArticleType.BuyExtern;
            var persistedArticle = new PersistedArticleWithQuantity(orderNumber, new Dictionary<string, string>(), articleType, 1, isSiemens ? String.Empty : manufacturer);
            articlePersistence.StoreOneArticleInArticleContainer(motorContainer, persistedArticle);
        }

        /// <summary>
        /// Skips the command when both the domain value, compared with maximum significance, and
        /// the user unit match the stored ones.
        /// </summary>
        private void StoreNumericInputValue(NumericInputValue? storedValue, NumericInputValue? value, string propertyName, string commandName)
        {
            // Example: a stored 4 in one unit and a new 4 in another unit differ in UserUnitId, so
            // the value is written again.
            if (Siemens.Sizer.Significance.Compare.Double.IsNullableEqualWithMaxSignificance(storedValue?.DomainValue, value?.DomainValue)
                && storedValue?.UserUnitId == value?.UserUnitId)
            {
                return;
            }

            new SizerCommand(commandName, graphAccessor =>
            {
                var asmPersistence = new AlienMotorPersistence(new TstPropertyPersistence(graphAccessor));

                // A null value, or one whose DomainValue is null, deletes the property instead of
                // storing it.
                if (value?.DomainValue != null)
                {
                    asmPersistence.SetNumericInputValue(SizerMotor, propertyName, value);
                }
                else
                {
                    asmPersistence.DeleteNumericInputValue(SizerMotor, propertyName);
                }
            }).Execute();
        }

        /// <summary>
        /// The unit id is used only for the fallback value; the stored read takes just the unit
        /// group and range.
        /// </summary>
        private NumericInputValue ReadNumericInputValue(string propertyName, Siemens.Sizer.UnitHandling.Ids.UnitGroupId unitGroupId, Siemens.Sizer.UnitHandling.Ids.UnitId unitId, double minValue, double maxValue, Siemens.Sizer.Significance.SZDouble? defaultValue = null)
        {
            return ReadOnlyAlienMotorPersistence.GetNumericInputValue(SizerMotor, propertyName, unitGroupId, minValue, maxValue)
                ?? new NumericInputValue(defaultValue, unitGroupId, unitId, minValue, maxValue, false);
        }

        /// <summary>
        /// Each attribute id maps to one definition giving its property name, units, range and
        /// optional default; a double default is wrapped in SZDouble, and a missing default stays
        /// null.
        /// </summary>
        public NumericInputValue GetAttributeValue(AlienMotorAttributeId id)
        {
            var definition = AlienMotorAttributeDefinitions.GetAttributeDefinition(id);

            return ReadNumericInputValue(
                propertyName: definition.GraphPropertyName,
                unitGroupId: definition.UnitGroupId,
                unitId: definition.UnitId,
                minValue: definition.MinValue,
                maxValue: definition.MaxValue,
                defaultValue: definition.DefaultValue.HasValue
                    ? new Siemens.Sizer.Significance.SZDouble(definition.DefaultValue.Value)
                    : null);
        }

        /// <summary>
        /// Compares against GetAttributeValue, which yields the definition's default when nothing
        /// is stored. A value matching that fallback therefore issues no command, and the property
        /// stays unstored.
        /// </summary>
        public void SetAttributeValue(AlienMotorAttributeId id, NumericInputValue value)
        {
            StoreNumericInputValue(
                storedValue: GetAttributeValue(id),
                value: value,
                propertyName: AlienMotorAttributeDefinitions.GetAttributeDefinition(id).GraphPropertyName,
                commandName: CommandNames.CommandSetProperty);
        }

        /// <summary>
        /// Writes the dimensioning status and both default VPM flags to session storage in one
        /// batch, and only when something differs from what is stored.
        /// </summary>
        public void SetAlienMotorValidationResults(AlienMotorDimensioningStatus dimStatus, DefaultVPM defaultVPM)
        {
            if (!IsUpdateNeeded(dimStatus, defaultVPM))
            {
                return;
            }

            var changes = new List<PersistentStorageChange>();
            AddStorageChangeToList(AlienMotorNames.MotorStoragePropertyNames.AlienMotorDimensioningStatus, dimStatus, changes);
            // A null defaultVPM turns both flags into null, which removes their keys instead of
            // storing false.
            AddStorageChangeToList("Default_VPM410", defaultVPM?.VPM410, changes);
            AddStorageChangeToList("Default_VPM820", defaultVPM?.VPM820, changes);

            Storage.MakeBatchChanges(changes);
        }

        public void SetValidateMotorValidationState(ValidationState validationState)
        {
            if (validationState == ValidationState.NotInitialized)
            {
                throw new ArgumentException("Setting an uninitialized validation state is not allowed", nameof(validationState));
            }

            // Also skips when the device is no longer found in the graph, so no storage entry is
            // written for a removed device.
            if (validationState == GetValidateMotorValidationState() || TstServices.Graph.GetDevice(ReadOnlyAlienMotor.Id) == null)
            {
                return;
            }

            // Stored as an int; GetValidateMotorValidationState casts it back to the enum.
            Storage.SetValue(ReadOnlyAlienMotor, "AlienValMotor_VS", (int)validationState);
        }

        /// <summary>
        /// NotInitialized is returned only when no value is stored; the setter rejects it, so it
        /// can never be stored explicitly.
        /// </summary>
        public ValidationState GetValidateMotorValidationState()
        {
            if (Storage.TryGetValue(ReadOnlyAlienMotor, "AlienValMotor_VS", out int validationState))
            {
                return (ValidationState)validationState;
            }

            return ValidationState.NotInitialized;
        }

        /// <summary>
        /// A null value becomes a removal, so one batch can both write and clear keys.
        /// </summary>
        private void AddStorageChangeToList(string propertyName, ISerializable? value, ICollection<PersistentStorageChange> changes)
        {
            changes.Add(value != null ? PersistentStorageChange.SetValue(ReadOnlyAlienMotor, propertyName, value) : PersistentStorageChange.Remove(ReadOnlyAlienMotor, propertyName));
        }

        /// <summary>
        /// A bool? without a value removes the key; true and false are both stored.
        /// </summary>
        private void AddStorageChangeToList(string propertyName, bool? value, ICollection<PersistentStorageChange> changes)
        {
            changes.Add(value.HasValue ? PersistentStorageChange.SetValue(ReadOnlyAlienMotor, propertyName, value.Value) : PersistentStorageChange.Remove(ReadOnlyAlienMotor, propertyName));
        }

        /// <summary>
        /// Removes, in one batch, the same three keys that SetAlienMotorValidationResults writes.
        /// </summary>
        public void DeleteAlienMotorValidationResult()
        {
            var changes = new List<PersistentStorageChange>(2)
            {
                PersistentStorageChange.Remove(ReadOnlyAlienMotor, AlienMotorNames.MotorStoragePropertyNames.AlienMotorDimensioningStatus),
                PersistentStorageChange.Remove(ReadOnlyAlienMotor, "Default_VPM410"),
                PersistentStorageChange.Remove(ReadOnlyAlienMotor, "Default_VPM820")
            };

            Storage.MakeBatchChanges(changes);
        }

        /// <summary>
        /// Reports a change when the stored status differs under the default equality comparer, or
        /// when the default VPM read back differs from the one given.
        /// </summary>
        private bool IsUpdateNeeded(AlienMotorDimensioningStatus dimStatus, DefaultVPM defaultVPM)
        {
            AlienMotorDimensioningStatus alienMotorDimensioningStatus = GetAlienMotorDimensioningStatus();
            if (!EqualityComparer<AlienMotorDimensioningStatus>.Default.Equals(alienMotorDimensioningStatus, dimStatus))
            {
                return true;
            }

            if (!((object)GetDefaultVPM()).Equals((object)defaultVPM))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Null means no status has been stored for this device.
        /// </summary>
        public AlienMotorDimensioningStatus? GetAlienMotorDimensioningStatus()
        {
            if (!Storage.TryGetValue(ReadOnlyAlienMotor, AlienMotorNames.MotorStoragePropertyNames.AlienMotorDimensioningStatus, out AlienMotorDimensioningStatus alienMotorDimensioningStatus))
            {
                return null;
            }

            return alienMotorDimensioningStatus;
        }

        /// <summary>
        /// A missing key and a stored false both read as false, so the result cannot tell them
        /// apart.
        /// </summary>
        public DefaultVPM GetDefaultVPM()
        {
            return new DefaultVPM
            {
                VPM410 = Storage.TryGetValue(ReadOnlyAlienMotor, "Default_VPM410", out bool vpm410) && vpm410,
                VPM820 = Storage.TryGetValue(ReadOnlyAlienMotor, "Default_VPM820", out bool vpm820) && vpm820
            };
        }

        /// <summary>
        /// Only PmsmlinHighSpeed counts as linear; when no technology is stored, this returns
        /// false.
        /// </summary>
        public bool GetIsLinearTechnology()
        {
            return GetTechnology() == Technology.PmsmlinHighSpeed;
        }
        #endregion Methods private

        /// <summary>
        /// Returns the same value as Id.
        /// </summary>
        public string GetDeviceId()
        {
            return Id;
        }
    }
}
