/*
 * Reads and writes an axis's cable connection selections: signal, temperature, power, brake, and
 * two machine encoder connections (DMS1 and DMS2). Each selection is kept as an article container
 * on the axis group and found by its ContainerType string. Getters take the first container of a
 * type from the read-only Axis view and restore typed properties and articles from it. Setters
 * compare the incoming values with those getters, then inside a SizerCommand create the container
 * or obtain a writer for it, and store only the values that differ. Validation state and result
 * live in IPersistentStorage under keys tied to the axis. One query counts SME125 connections
 * across every axis in the graph.
 */
using Desktop.Cable.Infrastructure.Adapter.Interfaces;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Common.PlugIn.Types;
using Cyravex.Plugin;
using Shared.Cable.DomainModel;
using Shared.Cable.DomainModel.ConnectionSelection;
using Shared.Cable.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.NumericValue;
using Shared.Plugin.GraphChanges;
using Shared.Plugin.Mediator;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Desktop.Cable.PlugIn.Types
{
    /// <summary>
    /// Implements ICable over a single axis group and keeps no copies of stored values. Every
    /// getter re-reads the axis containers, so each result reflects the graph at the moment of the
    /// call.
    /// </summary>
    public class Cable : ICable
    {
        public string Id { get; }

        /// <summary>
        /// Read on every access from the axis group, so a rename of the axis shows up without
        /// rebuilding this object.
        /// </summary>
        public string Name => Axis.GetName();

        /// <summary>
        /// Read-only view whose containers hold all connection data. Writes never go through it:
        /// each command obtains a writer with graphAccessor.GetWriter(Axis) or GetWriter on a
        /// container.
        /// </summary>
        protected IReadOnlyExtensibleGroup Axis { get; }

        /// <summary>
        /// Holds the cable validation state and validation result, keyed by Axis plus a fixed
        /// string. This data lives outside the axis containers and is not touched by the graph
        /// commands.
        /// </summary>
        private IPersistentStorage Storage { get; }

        /// <summary>
        /// Used only by GetProjectWideSmc40Info, which walks every extensible group in the graph
        /// rather than just this axis.
        /// </summary>
        private IReadOnlyGraph Graph { get; }

        /// <summary>
        /// Receives Cable24VConsumerChange notifications from inside the set commands, so listeners
        /// learn which connection containers changed within the same command.
        /// </summary>
        private IGraphChangeDispatcher GraphChangeDispatcher { get; }

        /// <summary>
        /// Evaluated once per instance. The DMS connector getters return it when a container or its
        /// DmsConnectorType property is missing, and comparisons against incoming connector types
        /// then use this value.
        /// </summary>
        private ConnectorType DefaultConnectorType { get; } = ConnectorTypeEnumExtension.GetDefaultValue();


        /// <summary>
        /// Only graph is null-checked here. A null axis, storage or dispatcher is accepted and only
        /// fails later, on the first member that uses it.
        /// </summary>
        public Cable(IReadOnlyExtensibleGroup axis, IReadOnlyGraph graph, IPersistentStorage storage, IGraphChangeDispatcher graphChangeDispatcher)
        {
            Axis = axis;
            Graph = graph ?? throw new ArgumentNullException(nameof(graph));

            Storage = storage;
            GraphChangeDispatcher = graphChangeDispatcher;
        }

        /// <summary>
        /// Checks whether cable connection selection was already stored by user
        /// </summary>
        public bool IsSignalConnectionSelectionStored()
        {
            // A container of this type counts as stored even when it holds no properties at all;
            // only its presence is tested.
            var containerAlreadyAvailable = Axis.GetContainers()
                .FirstOrDefault(x => x.ContainerType == "SignalConnection") != null;

            return containerAlreadyAvailable;
        }

        public bool SignalConnectionUsesCabinetOptionSmc()
        {
            // Checking for the container first matters, because GetSignalConnectionType throws
            // when it is absent; with this guard an axis without a signal selection simply yields
            // false.
            var containerAlreadyAvailable = Axis.GetContainers()
                .FirstOrDefault(x => x.ContainerType == "SignalConnection") != null;
            if (!containerAlreadyAvailable)
            {
                return false;
            }

            var currentSignalType = GetSignalConnectionType();
            return currentSignalType.IsCabinetOption();
        }

        /// <summary>
        /// Gets currently stored connection type for encoder connection.
        /// </summary>
        public SignalConnectionType GetSignalConnectionType()
        {
            // Callers must check IsSignalConnectionSelectionStored first or handle
            // InvalidOperationException.
            if (!IsSignalConnectionSelectionStored())
            {
                throw new InvalidOperationException("no encoder connection stored");
            }

            var container = Axis.GetContainers().FirstOrDefault(x => x.ContainerType == "SignalConnection");
            // If the container exists but has no SignalConnectionType property, SIG_SME120 is
            // returned. A missing value and a stored SIG_SME120 therefore look the same to
            // callers.
            return container?.RestoreEnum<SignalConnectionType>("SignalConnectionType") ?? SignalConnectionType.SIG_SME120;
        }

        public CableSegmentationType? GetSignalCableSegmentationType()
        {
            // Null means either that no signal container exists or that it lacks the property. The
            // setter's nullable comparison then treats any requested value as a change.
            CableSegmentationType? cableSegmentationType = null;

            var container = Axis.GetContainers().FirstOrDefault(x => x.ContainerType == "SignalConnection");
            if (container != null)
            {
                cableSegmentationType = container.RestoreEnum<CableSegmentationType>("CableSegmentationType");
            }
            return cableSegmentationType;
        }

        public bool GetSignalUseSecondSmxSlot()
        {
            // A missing container and a missing property both read as false, so a request for
            // false on an existing container causes no write.
            var container = Axis.GetContainers().FirstOrDefault(x => x.ContainerType == "SignalConnection");
            if (container == null)
            {
                return false;
            }

            var useSecondSmxSlot = container.RestoreBool("UseSecondSmxSlot");
            return useSecondSmxSlot ?? false;
        }

        /// <summary>
        /// Gets currently stored encoder type (dq or sincos) for encoder connection.
        /// </summary>
        public SignalConnectionEncoderType? GetSignalConnectionEncoderType()
        {
            // Throws like GetSignalConnectionType. Returns null when the container exists but no
            // encoder type was written under its key.
            if (!IsSignalConnectionSelectionStored())
            {
                throw new InvalidOperationException("no encoder connection stored");
            }

            var container = Axis.GetContainers().FirstOrDefault(x => x.ContainerType == "SignalConnection");
            // The encoder type is kept under the key "SignalConnection".
            // SetSignalConnectionSelection always writes MotorEncoder there.
            var connEncoderType = container?.RestoreEnum<SignalConnectionEncoderType>("SignalConnection");
            return connEncoderType;
        }

        public bool? GetAddSignalMountingComponents()
        {
            // Stays null when the container or its AddMountingComponents property is missing.
            // Compared with a bool in the setter, that null counts as a change.
            bool? mountingComponents = null;

            var container = Axis.GetContainers().FirstOrDefault(x => x.ContainerType == "SignalConnection");
            if (container != null)
            {
                mountingComponents = container.RestoreBool("AddMountingComponents");
            }
            return mountingComponents;
        }

        public NumericInputValue GetSignalBasicCableMinLength()
        {
            // This and the four getters below delegate to GetCableMinLength. Each returns null
            // when the container or the named length property is absent, and a fresh
            // NumericInputValue otherwise.
            return GetCableMinLength("SignalConnection", "BasicCableLength");
        }

        public NumericInputValue GetSignalAdapterCableMinLength()
        {
            return GetCableMinLength("SignalConnection", "AdapterCableLength");
        }

        public NumericInputValue GetSignalFirstExtensionCableMinLength()
        {
            return GetCableMinLength("SignalConnection", "FirstExtensionCableMinLength");
        }

        public NumericInputValue GetSignalSecondExtensionCableMinLength()
        {
            return GetCableMinLength("SignalConnection", "SecondExtensionCableMinLength");
        }

        public NumericInputValue GetSignalThirdExtensionCableMinLength()
        {
            return GetCableMinLength("SignalConnection", "ThirdExtensionCableMinLength");
        }

        public IEnumerable<CableArticleInformation> GetSignalConnectionArticles()
        {
            // Articles whose ArticleAtConnectionType is DriveCliq-relevant are left out; an axis
            // without a signal container gives an empty list, not null.
            var articles = GetAllCableArticleInformations("SignalConnection");
            return articles;
        }

        public CableArticleInformation GetSignalConnectionBasicCableArticle()
        {
            // Returns the first article whose stored type is BasicCable. Returns null if none
            // matches, the container is missing, or that first match is DriveCliq-relevant.
            return GetCableArticleInformation("SignalConnection", ArticleAtConnectionType.BasicCable);
        }

        public CableArticleInformation GetSignalConnectionFirstExtensionCableArticle()
        {
            return GetCableArticleInformation("SignalConnection", ArticleAtConnectionType.FirstExtensionCable);
        }

        public CableArticleInformation GetSignalConnectionSecondExtensionCableArticle()
        {
            return GetCableArticleInformation("SignalConnection", ArticleAtConnectionType.SecondExtensionCable);
        }

        public CableArticleInformation GetSignalConnectionThirdExtensionCableArticle()
        {
            return GetCableArticleInformation("SignalConnection", ArticleAtConnectionType.ThirdExtensionCable);
        }

        /// <summary>
        /// Checks whether cable connection selection was already stored by user
        /// </summary>
        public bool IsBrakeConnectionSelectionStored()
        {
            // Presence test only; SetBrakeConnectionSelection relies on it to decide between
            // creating and updating the container.
            var containerAlreadyAvailable = Axis.GetContainers()
                .FirstOrDefault(x => x.ContainerType == "BrakeConnection") != null;

            return containerAlreadyAvailable;
        }

        public NumericInputValue GetBrakeBasicCableMinLength()
        {
            // Unlike the other basic-length getters this one throws when no brake container exists
            // instead of returning null.
            if (!IsBrakeConnectionSelectionStored())
            {
                throw new InvalidOperationException("no brake connection stored");
            }
            return GetCableMinLength("BrakeConnection", "BasicCableLength");
        }

        public IEnumerable<CableArticleInformation> GetBrakeConnectionArticles()
        {
            // Empty list when no brake container exists; DriveCliq-relevant articles are skipped
            // as for every connection.
            var articles = GetAllCableArticleInformations("BrakeConnection");
            return articles;
        }

        public CableArticleInformation GetBrakeConnectionBasicCableArticle()
        {
            // First BasicCable article of the brake container, or null.
            return GetCableArticleInformation("BrakeConnection", ArticleAtConnectionType.BasicCable);
        }

        /// <summary>
        /// Gets the temperature cable article container id.
        /// </summary>
        public string GetTemperatureArticleContainerId()
        {
            // Returns the container id, or an empty string when no temperature container exists.
            // Callers must treat empty as "not present".
            var container = Axis.GetContainers().FirstOrDefault(x => x.ContainerType == "TemperatureConnection");
            var containerId = container?.Id ?? string.Empty;
            return containerId;
        }

        /// <summary>
        /// Checks whether temperature connection selection was already stored by axis
        /// </summary>
        public bool IsTemperatureConnectionSelectionStored()
        {
            var containerAlreadyAvailable = Axis.GetContainers()
                .FirstOrDefault(x => x.ContainerType == "TemperatureConnection") != null;

            return containerAlreadyAvailable;
        }

        /// <summary>
        /// Gets currently stored encoder type (dq or sincos) for temperature connection.
        /// </summary>
        public EncoderType GetTemperatureEncoderType()
        {
            // EncoderType.None covers both a missing container and a missing property. Requesting
            // None on a container without the property therefore writes nothing, because the
            // comparison sees None equals None.
            var container = Axis.GetContainers().FirstOrDefault(x => x.ContainerType == "TemperatureConnection");
            var connEncoderType = container?.RestoreEnum<EncoderType>("EncoderType");
            return connEncoderType ?? EncoderType.None;
        }

        /// <summary>
        /// Gets currently stored temperature connection type for encoder connection.
        /// </summary>
        public SignalConnectionType GetTemperatureConnectionType()
        {
            // Guard keeps the exception message specific; after it the container is known to
            // exist, so the fallback below only covers a missing property.
            if (!IsTemperatureConnectionSelectionStored())
            {
                throw new InvalidOperationException("no temperature connection stored");
            }

            var container = Axis.GetContainers().FirstOrDefault(x => x.ContainerType == "TemperatureConnection");
            return container?.RestoreEnum<SignalConnectionType>("SignalConnectionType") ?? SignalConnectionType.SIG_SME120;
        }

        /// <summary>
        /// Returns true, if 2nd slot for smx module was selected
        /// </summary>
        public bool GetTemperatureUseSecondSmxSlot()
        {
            // Same rule as the signal variant: absence of container or property reads as false.
            var container = Axis.GetContainers().FirstOrDefault(x => x.ContainerType == "TemperatureConnection");
            if (container == null)
            {
                return false;
            }

            var useSecondSmxSlot = container.RestoreBool("UseSecondSmxSlot");
            return useSecondSmxSlot ?? false;
        }

        public CableSegmentationType? GetTemperatureCableSegmentationType()
        {
            // Null when the container or the property is missing; the setter compares this
            // nullable value directly.
            var container = Axis.GetContainers().FirstOrDefault(x => x.ContainerType == "TemperatureConnection");
            if (container == null)
            {
                return null;
            }

            return container.RestoreEnum<CableSegmentationType>("CableSegmentationType");
        }

        public bool? GetAddTemperatureMountingComponents()
        {
            // Null for a missing container or missing property, otherwise the stored flag.
            var container = Axis.GetContainers().FirstOrDefault(x => x.ContainerType == "TemperatureConnection");
            if (container == null)
            {
                return null;
            }

            return container.RestoreBool("AddMountingComponents");
        }

        /// <summary>
        /// Gets the minimum length for basic cable.
        /// </summary>
        public NumericInputValue GetTemperatureBasicCableMinLength()
        {
            // Reads the same property names the setters write through
            // StoreConnectionMinLengthsInTransaction, so the names must stay in step.
            return GetCableMinLength("TemperatureConnection", "BasicCableLength");
        }

        public NumericInputValue GetTemperatureAdapterCableMinLength()
        {
            return GetCableMinLength("TemperatureConnection", "AdapterCableLength");
        }

        /// <summary>
        /// Gets the length of the first extension cable.
        /// </summary>
        public NumericInputValue GetTemperatureFirstExtensionCableMinLength()
        {
            return GetCableMinLength("TemperatureConnection", "FirstExtensionCableMinLength");
        }

        /// <summary>
        /// Gets the length of the second extension cable.
        /// </summary>
        public NumericInputValue GetTemperatureSecondExtensionCableMinLength()
        {
            return GetCableMinLength("TemperatureConnection", "SecondExtensionCableMinLength");
        }

        /// <summary>
        /// Gets the length of the third extension cable.
        /// </summary>
        public NumericInputValue GetTemperatureThirdExtensionCableMinLength()
        {
            return GetCableMinLength("TemperatureConnection", "ThirdExtensionCableMinLength");
        }

        /// <inheritdoc />
        public IEnumerable<CableArticleInformation> GetTemperatureConnectionArticles()
        {
            // Empty when no temperature container exists; the setter compares this list with the
            // new one to decide whether to rewrite articles.
            var articles = GetAllCableArticleInformations("TemperatureConnection");
            return articles;
        }


        /// <inheritdoc />
        public CableArticleInformation GetTemperatureConnectionBasicCableArticle()
        {
            return GetCableArticleInformation("TemperatureConnection", ArticleAtConnectionType.BasicCable);
        }


        /// <summary>
        /// Adapter articles are looked up like the others; only the ArticleAtConnectionType value
        /// differs.
        /// </summary>
        public CableArticleInformation GetTemperatureConnectionAdapterCableArticle()
        {
            return GetCableArticleInformation("TemperatureConnection", ArticleAtConnectionType.AdapterCable);
        }


        /// <inheritdoc />
        public CableArticleInformation GetTemperatureConnectionFirstExtensionCableArticle()
        {
            return GetCableArticleInformation("TemperatureConnection", ArticleAtConnectionType.FirstExtensionCable);
        }


        public CableArticleInformation GetTemperatureConnectionSecondExtensionCableArticle()
        {
            return GetCableArticleInformation("TemperatureConnection", ArticleAtConnectionType.SecondExtensionCable);
        }


        public CableArticleInformation GetTemperatureConnectionThirdExtensionCableArticle()
        {
            return GetCableArticleInformation("TemperatureConnection", ArticleAtConnectionType.ThirdExtensionCable);
        }


        /// <inheritdoc />
        public void SetTemperatureCableSegmentationType(CableSegmentationType? value)
        {
            // Goes through SetSpecifiedMachineEncoderSegmentationType. Passing null removes the
            // whole temperature container when it held a segmentation type.
            SetSpecifiedMachineEncoderSegmentationType(value, "TemperatureConnection");
        }

        /*POWER PART*/
        /// <summary>
        /// Checks whether power connection selection was already stored by axis
        /// </summary>
        public bool IsPowerConnectionSelectionStored()
        {
            // Presence test for the power container; SetPowerConnectionSelection uses
            // GetContainerOfType for the same decision.
            var containerAlreadyAvailable = Axis.GetContainers()
                .FirstOrDefault(x => x.ContainerType == "PowerConnection") != null;

            return containerAlreadyAvailable;
        }

        /// <summary>
        /// Gets ambient temperature for powercable.
        /// </summary>
        public int? GetPowerCableAmbientTemperature()
        {
            // Null when the container or property is missing, so a later setter call sees a
            // difference and stores the temperature.
            int? amb = null;

            var container = Axis.GetContainers().FirstOrDefault(x => x.ContainerType == "PowerConnection");
            if (container != null)
            {
                amb = container.RestoreInt("PowerCableAmbientTemperature");
            }
            return amb;
        }

        /// <summary>
        /// Read by SetPowerConnectionSelection to skip unchanged writes; null compares unequal to
        /// any value.
        /// </summary>
        public CableSegmentationType? GetPowerCableSegmentationType()
        {
            CableSegmentationType? cableSegmentationType = null;

            var container = Axis.GetContainers().FirstOrDefault(x => x.ContainerType == "PowerConnection");
            if (container != null)
            {
                cableSegmentationType = container.RestoreEnum<CableSegmentationType>("CableSegmentationType");
            }
            return cableSegmentationType;
        }

        public bool? GetAddPowerMountingComponents()
        {
            bool? mountingComponents = null;

            var container = Axis.GetContainers().FirstOrDefault(x => x.ContainerType == "PowerConnection");
            if (container != null)
            {
                mountingComponents = container.RestoreBool("AddMountingComponents");
            }
            return mountingComponents;
        }
        
        /// <summary>
        /// The connector type is stored under "PowerConnectorType"; null when not yet stored.
        /// </summary>
        public S120MoMoPowerConnectorType? GetPowerConnectorType()
        {
            S120MoMoPowerConnectorType? connectorType = null;

            var container = Axis.GetContainers().FirstOrDefault(x => x.ContainerType == "PowerConnection");
            if (container != null)
            {
                connectorType = container.RestoreEnum<S120MoMoPowerConnectorType>("PowerConnectorType");
            }
            return connectorType;
        }

        /// <summary>
        /// The five power length getters are also used by StoreConnectionMinLengthsInTransaction
        /// when isPowerConnection is true.
        /// </summary>
        public NumericInputValue GetPowerBasicCableMinLength()
        {
            return GetCableMinLength("PowerConnection", "BasicCableLength");
        }

        public NumericInputValue GetPowerAdapterCableMinLength()
        {
            return GetCableMinLength("PowerConnection", "AdapterCableLength");
        }

        public NumericInputValue GetPowerFirstExtensionCableMinLength()
        {
            return GetCableMinLength("PowerConnection", "FirstExtensionCableMinLength");
        }

        public NumericInputValue GetPowerSecondExtensionCableMinLength()
        {
            return GetCableMinLength("PowerConnection", "SecondExtensionCableMinLength");
        }

        public NumericInputValue GetPowerThirdExtensionCableMinLength()
        {
            return GetCableMinLength("PowerConnection", "ThirdExtensionCableMinLength");
        }

        /// <summary>
        /// Compared by SetPowerConnectionSelection against the new list through
        /// CheckIfUpdateNeeded4Articles.
        /// </summary>
        public IEnumerable<CableArticleInformation> GetPowerConnectionArticles()
        {
            var articles = GetAllCableArticleInformations("PowerConnection");
            return articles;
        }

        public CableArticleInformation GetPowerConnectionBasicCableArticle()
        {
            // Power articles include an adapter cable, unlike the DMS connections, whose setters
            // pass no adapter length.
            return GetCableArticleInformation("PowerConnection", ArticleAtConnectionType.BasicCable);
        }

        public CableArticleInformation GetPowerConnectionAdapterCableArticle()
        {
            return GetCableArticleInformation("PowerConnection", ArticleAtConnectionType.AdapterCable);
        }

        public CableArticleInformation GetPowerConnectionFirstExtensionCableArticle()
        {
            return GetCableArticleInformation("PowerConnection", ArticleAtConnectionType.FirstExtensionCable);
        }

        public CableArticleInformation GetPowerConnectionSecondExtensionCableArticle()
        {
            return GetCableArticleInformation("PowerConnection", ArticleAtConnectionType.SecondExtensionCable);
        }

        public CableArticleInformation GetPowerConnectionThirdExtensionCableArticle()
        {
            return GetCableArticleInformation("PowerConnection", ArticleAtConnectionType.ThirdExtensionCable);
        }
        /// <summary>
        /// Stores user selection for power connection
        /// </summary>
        public void SetPowerConnectionSelection(
            int powerCableAmbientTemperature,
            CableSegmentationType cableSegmentationType,
            bool addMountingComponents,
            S120MoMoPowerConnectorType powerConnectorType,
            NumericInputValue basicCableMinLength,
            NumericInputValue adapterCableMinLength,
            NumericInputValue extension1MinLength,
            NumericInputValue extension2MinLength,
            NumericInputValue extension3MinLength,
            IEnumerable<CableArticleInformation> connectionArticles)
        {
            // Materialised once, so the same sequence is used both for the change check and for
            // the write inside the command.
            var connectionArticlesList = connectionArticles.ToList();

            // The lookup happens before the command is built; the lambda later reuses this
            // reference to obtain a writer.
            var oldContainer = GetContainerOfType("PowerConnection");
            var isContainerCreationNeeded = oldContainer == null;

            // All flags start true so that a freshly created container receives every value; they
            // are narrowed only when a container already exists.
            var updateNeededAmbientTemp = true;
            var updateNeededCableSegmentationType = true;
            var updateNeededAddMountingComponents = true;
            var updateNeededPowerConnectorType = true;
            var updateNeededArticles = true;

            if (!isContainerCreationNeeded)
            {
                // Compares int? with int. For example, a stored 40 against a requested 40 gives
                // false and nothing is written, while a missing property yields null and forces
                // the write.
                updateNeededAmbientTemp = (GetPowerCableAmbientTemperature() != powerCableAmbientTemperature);
                updateNeededCableSegmentationType = (GetPowerCableSegmentationType() != cableSegmentationType);
                updateNeededAddMountingComponents = (GetAddPowerMountingComponents() != addMountingComponents);
                updateNeededPowerConnectorType = (GetPowerConnectorType() != powerConnectorType);
                // Uses an order-independent count comparison, so the same articles in a different
                // order do not trigger a rewrite.
                updateNeededArticles = CheckIfUpdateNeeded4Articles(GetPowerConnectionArticles().ToList(), connectionArticlesList);
            }

            // The change flags and oldContainer are captured by this lambda; all graph writes
            // happen only when Execute runs it.
            var command = new SizerCommand("ID_Command_SetPowerConnectionSelection", graphAccessor =>
            {
                // A new container is created inside the transaction when none existed; otherwise a
                // writer is obtained for the existing read-only container.
                var container = isContainerCreationNeeded
                    ? CreateCableContainerInTransaction(graphAccessor, "PowerConnection")
                    : (IArticleContainer)graphAccessor.GetWriter((IReadOnlyArticleContainer)oldContainer);

                if (updateNeededAmbientTemp)
                {
                    container.StoreInt("PowerCableAmbientTemperature", powerCableAmbientTemperature);
                }

                if (updateNeededCableSegmentationType)
                {
                    container.StoreEnum("CableSegmentationType", cableSegmentationType);
                }

                if (updateNeededAddMountingComponents)
                {
                    container.StoreBool("AddMountingComponents", addMountingComponents);
                }

                if (updateNeededPowerConnectorType)
                {
                    container.StoreEnum<S120MoMoPowerConnectorType>("PowerConnectorType", powerConnectorType);
                }

                // The first argument makes length comparisons happen only for an existing
                // container; a new container gets every length written or removed. true selects
                // the power length getters.
                StoreConnectionMinLengthsInTransaction(!isContainerCreationNeeded,
                    container,
                    true,
                    basicCableMinLength,
                    adapterCableMinLength,
                    extension1MinLength,
                    extension2MinLength,
                    extension3MinLength);

                // When articles differ, the whole article set is rebuilt by SetCableArticles
                // rather than edited one by one.
                if (updateNeededArticles)
                {
                    SetCableArticles(connectionArticlesList, container);
                }
            });

            // Runs the lambda; nothing is written before this call.
            command.Execute();
        }

        /// <summary>
        /// Stores user selection for single power connection article
        /// </summary>
        public void UpdatePowerConnectionSelectionArticle(CableArticleInformation connectionArticleToUpdate)
        {
            // Replaces or adds a single article without touching the container's other properties;
            // creates the power container first if it does not exist yet.
            var oldContainer = GetContainerOfType("PowerConnection");
            var isContainerCreationNeeded = oldContainer == null;

            var command = new SizerCommand("ID_Command_SetPowerConnectionSelection", graphAccessor =>
            {
                var container = isContainerCreationNeeded
                    ? CreateCableContainerInTransaction(graphAccessor, "PowerConnection")
                    : (IArticleContainer)graphAccessor.GetWriter((IReadOnlyArticleContainer)oldContainer);

                // UpdateCableArticle removes matching articles through DqArticleHelper before
                // adding the new one, so repeated calls do not add duplicates of that article.
                UpdateCableArticle(connectionArticleToUpdate, container);

            });

            command.Execute();
        }


        /// <summary>
        /// Must be called from inside a command, because it writes through the given container
        /// writer. With checkIfUpdateNeeded false, all five lengths are written, or removed when
        /// null.
        /// </summary>
        private void StoreConnectionMinLengthsInTransaction(bool checkIfUpdateNeeded, 
            IArticleContainer container, 
            bool isPowerConnection, 
            NumericInputValue basicCableMinLength, 
            NumericInputValue adapterCableMinLength, 
            NumericInputValue extension1MinLength, 
            NumericInputValue extension2MinLength, 
            NumericInputValue extension3MinLength)
        {
            var updateNeededBasicCableMinLength = true;
            var updateNeededAdapterMinLength = true;
            var updateNeededExtension1MinLength = true;
            var updateNeededExtension2MinLength = true;
            var updateNeededExtension3MinLength = true;

            // The current values are read from the Axis view, not from the writer, and compared
            // with the requested ones.
            if (checkIfUpdateNeeded)
            {
                // The power branch uses the power getters. These read the same properties as the
                // generic branch below would for "PowerConnection".
                if (isPowerConnection)
                {
                    // Static Equals treats two nulls as equal and a single null as unequal. A
                    // missing stored length and a null request therefore cause no write, while
                    // removing an existing length does.
                    updateNeededBasicCableMinLength = !Equals(GetPowerBasicCableMinLength(), basicCableMinLength);
                    updateNeededAdapterMinLength = !Equals(GetPowerAdapterCableMinLength(), adapterCableMinLength);
                    updateNeededExtension1MinLength = !Equals(GetPowerFirstExtensionCableMinLength(), extension1MinLength);
                    updateNeededExtension2MinLength = !Equals(GetPowerSecondExtensionCableMinLength(), extension2MinLength);
                    updateNeededExtension3MinLength = !Equals(GetPowerThirdExtensionCableMinLength(), extension3MinLength);
                }
                else
                {
                    // For non-power containers the container's own ContainerType selects which
                    // container the stored value is read from.
                    updateNeededBasicCableMinLength = !Equals(GetCableMinLength(container.ContainerType, "BasicCableLength"), basicCableMinLength);
                    updateNeededAdapterMinLength = !Equals(GetCableMinLength(container.ContainerType, "AdapterCableLength"), adapterCableMinLength);
                    updateNeededExtension1MinLength = !Equals(GetCableMinLength(container.ContainerType, "FirstExtensionCableMinLength"), extension1MinLength);
                    updateNeededExtension2MinLength = !Equals(GetCableMinLength(container.ContainerType, "SecondExtensionCableMinLength"), extension2MinLength);
                    updateNeededExtension3MinLength = !Equals(GetCableMinLength(container.ContainerType, "ThirdExtensionCableMinLength"), extension3MinLength);
                }
            }

            // Each length is handled on its own; an unchanged basic length is left alone even if
            // an extension length changes.
            if (updateNeededBasicCableMinLength)
            {
                SetCableMinLength("BasicCableLength", basicCableMinLength, container);
            }

            if (updateNeededAdapterMinLength)
            {
                SetCableMinLength("AdapterCableLength", adapterCableMinLength, container);
            }
            if (updateNeededExtension1MinLength)
            {
                SetCableMinLength("FirstExtensionCableMinLength", extension1MinLength, container);
            }
            if (updateNeededExtension2MinLength)
            {
                SetCableMinLength("SecondExtensionCableMinLength", extension2MinLength, container);
            }
            if (updateNeededExtension3MinLength)
            {
                SetCableMinLength("ThirdExtensionCableMinLength", extension3MinLength, container);
            }
        }

        /// <summary>
        /// A null length clears the property instead of storing an empty value. This is how the DMS
        /// setters, which always pass null for the adapter, drop any adapter length.
        /// </summary>
        private static void SetCableMinLength(string propName, NumericInputValue length, IArticleContainer container)
        {
            if (length != null)
            {
                container.StoreNumericInputValue(propName, length);
            }
            else
            {
                container.RemoveProperty(propName);
            }
        }

        /// <summary>
        /// Takes the first container of the given type; no container, an empty property name, or no
        /// stored value all yield null.
        /// </summary>
        private NumericInputValue GetCableMinLength(string containerType, string propName)
        {
            var container = Axis.GetContainers().FirstOrDefault(x => x.ContainerType == containerType);
            if (container is null)
                return null;

            if (string.IsNullOrEmpty(propName))
                return null;

            // Restores the value as a length with the arguments 1d and 999d passed through to
            // RestoreNumericInputValue.
            var storedLength = container.RestoreNumericInputValue(propName, UnitGroupId.UnitGroup002_Length, 1d, 999d);
            if (storedLength is null)
                return null;

            // Builds a new NumericInputValue from the restored one, keeping value, unit group,
            // read-only flag and number type and adding FixDecimalPlacesForMinLength. Each call
            // returns a new instance, so callers compare with Equals.
            return new NumericInputValue(storedLength.DomainValue, storedLength.UnitGroupId, storedLength.IsReadOnly, storedLength.NumberType, null, LengthCheckDetails.FixDecimalPlacesForMinLength);
        }

        /// <summary>
        /// Always returns a list, empty when the container is missing, so callers can call ToList
        /// and Count without null checks.
        /// </summary>
        private IEnumerable<CableArticleInformation> GetAllCableArticleInformations(string containerType)
        {
            var allArticles = new List<CableArticleInformation>();

            var container = Axis.GetContainers().FirstOrDefault(x => x.ContainerType == containerType);
            if (container == null)
            {
                return allArticles;
            }

            var articles = container.GetArticles();
            foreach (var article in articles)
            {
                // CreateArticleInformationFromArticle returns null for DriveCliq-relevant
                // articles, which is why the null check filters them out here.
                var articleNew = CreateArticleInformationFromArticle(article);
                if (articleNew != null)
                {
                    allArticles.Add(articleNew);
                }
            }

            return allArticles;
        }

        /// <summary>
        /// Scans articles in the order GetArticles yields them and stops at the first with the
        /// requested type.
        /// </summary>
        private CableArticleInformation GetCableArticleInformation(string containerType, ArticleAtConnectionType articleType)
        {
            var container = Axis.GetContainers().FirstOrDefault(x => x.ContainerType == containerType);
            if (container == null)
            {
                return null;
            }

            var articles = container.GetArticles();
            foreach (var article in articles)
            {
                var storedArticleType = article.RestoreEnum<ArticleAtConnectionType>("ArticleAtConnectionType");
                if (articleType == storedArticleType)
                {
                    // If the first matching article is DriveCliq-relevant, this returns null even
                    // when a later article of the same type exists.
                    return CreateArticleInformationFromArticle(article);
                }
            }

            return null;
        }

        /// <summary>
        /// Turns one stored article back into a CableArticleInformation, using the same property
        /// names CreateSingleArticle writes.
        /// </summary>
        private static CableArticleInformation CreateArticleInformationFromArticle(IReadOnlyArticle article)
        {
            var type = article.RestoreEnum<ArticleAtConnectionType>("ArticleAtConnectionType");
            // Type, cable length and the two flags are checked with Precondition.IsNotNull, as
            // every stored article is expected to carry them.
            Precondition.IsNotNull(type, nameof(type));

            // Articles of a DriveCliq-relevant type are not converted; both collection readers
            // skip them.
            if (type?.IsDriveCliqRelevant()==true)
                return null;

            var cableLength = article.RestoreSZDouble("CableLength");
            Precondition.IsNotNull(cableLength, nameof(cableLength));
            var isTrailable = article.RestoreBool("IsTrailable");
            Precondition.IsNotNull(isTrailable, nameof(isTrailable));
            var isCableDrum = article.RestoreBool("IsCableDrum");
            Precondition.IsNotNull(isCableDrum, nameof(isCableDrum));

            // The text properties are optional and fall back to empty strings below.
            // ManufacturerName, for instance, is only written when non-empty.
            var description = article.RestoreString("CableDescription");
            var connector1 = article.RestoreString("CableConnectorMotorSide");
            var connector2 = article.RestoreString("CableConnectorConverterSide");
            var manufacturer = article.RestoreString("ManufacturerName");

            // Null fallbacks keep the object complete: empty strings for text and a zero SZDouble
            // for a missing cable length. The last argument is always an empty string here.
            var result = new CableArticleInformation(type.Value, article.Mlfb,
                manufacturer ?? string.Empty, isTrailable.GetValueOrDefault(),
                isCableDrum.GetValueOrDefault(),
                cableLength ?? new SZDouble(0d),
                description ?? string.Empty,
                connector1 ?? string.Empty,
                connector2 ?? string.Empty,
                string.Empty);

            return result;
        }

        /// <summary>
        /// The state is stored as an int and cast back; an absent entry gives
        /// ValidationState.Undefined.
        /// </summary>
        public ValidationState GetCableConnectionsValidationState()
        {
            if (Storage.TryGetValue(Axis, "CableConnections_VS", out int validationState))
            {
                return (ValidationState)validationState;
            }
            return ValidationState.Undefined;
        }

        public ConnValidationResult4AllConn GetCableConnectionsValidationResult()
        {
            // Returns null when no validation result has been stored for this axis.
            if (Storage.TryGetValue(Axis, "CableConnections_VR", out ConnValidationResult4AllConn result))
            {
                return result;
            }
            return null;
        }

        /// <summary>
        /// Gets DQ endpoint identifier (article container identifier) for article information in given connection type.
        /// </summary>
        public string GetDqEndpointId(CableConnectionType cableConnectionType)
        {
            // Maps the connection kind to a container type. Only signal, temperature and the two
            // machine encoder connections have a mapping here.
            var containerType = string.Empty;
            switch (cableConnectionType)
            {
                case CableConnectionType.Signal:
                    containerType = "SignalConnection";
                    break;
                case CableConnectionType.Temperature:
                    containerType = "TemperatureConnection";
                    break;
                case CableConnectionType.DirectMeasurementSystem1:
                    containerType = "FirstMachineEncoderConnection";
                    break;
                case CableConnectionType.DirectMeasurementSystem2:
                    containerType = "SecondMachineEncoderConnection";
                    break;
            }

            // Any unmapped connection kind returns an empty string without scanning the
            // containers.
            if (string.IsNullOrEmpty(containerType))
            {
                return string.Empty;
            }

            // A mapped kind whose container has not been created also yields an empty string.
            var container = Axis.GetContainers().FirstOrDefault(x => x.ContainerType == containerType);
            var containerId = container?.Id ?? string.Empty;
            return containerId;
        }

        /// <inheritdoc />
        public string Get24VConsumerId(CableConnectionType cableConnectionType)
        {
            // Uses the same mapping as GetDqEndpointId, so both return the id of the same
            // container for a given kind.
            var container = cableConnectionType switch
            {
                CableConnectionType.Signal => GetContainerOfType("SignalConnection"),
                CableConnectionType.Temperature => GetContainerOfType("TemperatureConnection"),
                CableConnectionType.DirectMeasurementSystem1 => GetContainerOfType("FirstMachineEncoderConnection"),
                CableConnectionType.DirectMeasurementSystem2 => GetContainerOfType("SecondMachineEncoderConnection"),
                _ => null
            };
            return container?.Id ?? string.Empty;
        }

        /// <inheritdoc />
        public Smc40InfoProvider GetProjectWideSmc40Info(string axisId2Ignore, CableConnectionType cableConnType2Ignore)
        {
            // Counts project-wide how many SME125 connections sit in the first SMX slot (smc40)
            // and how many in the second (smx12).
            var smc40AddedCount = 0;
            var smx12AddedCount = 0;

            // Walks every extensible group in the graph, not only this axis; temperature and power
            // containers are not inspected.
            foreach (var axis in Graph.GetExtensibleGroups())
            {
                var encoderCont = axis.GetContainers().FirstOrDefault(x => x.ContainerType == "SignalConnection");
                // Computed before the ignore check; an ignored connection is evaluated but not
                // added.
                var encoder = GetSmc40InfoFromContainer(encoderCont);
                // Only the single connection matching both axisId2Ignore and the kind is skipped.
                // For example, with axis A holding SME125 signal and DMS1 (DMS1 on the second
                // slot) and axis B holding SME125 signal, ignoring (A, Signal) gives smc40 1 and
                // smx12 1.
                if (axis.Id != axisId2Ignore || cableConnType2Ignore != CableConnectionType.Signal)
                {
                    smc40AddedCount += encoder.smc40Cnt;
                    smx12AddedCount += encoder.smx12Cnt;
                }

                var dms1Cont = axis.GetContainers().FirstOrDefault(x => x.ContainerType == "FirstMachineEncoderConnection");
                var dms1ConnTypeEncoder = GetSmc40InfoFromContainer(dms1Cont);
                if (axis.Id != axisId2Ignore || cableConnType2Ignore != CableConnectionType.DirectMeasurementSystem1)
                {
                    smc40AddedCount += dms1ConnTypeEncoder.smc40Cnt;
                    smx12AddedCount += dms1ConnTypeEncoder.smx12Cnt;
                }

                var dms2Cont = axis.GetContainers().FirstOrDefault(x => x.ContainerType == "SecondMachineEncoderConnection");
                var dms2ConnTypeEncoder = GetSmc40InfoFromContainer(dms2Cont);
                if (axis.Id != axisId2Ignore || cableConnType2Ignore != CableConnectionType.DirectMeasurementSystem2)
                {
                    smc40AddedCount += dms2ConnTypeEncoder.smc40Cnt;
                    smx12AddedCount += dms2ConnTypeEncoder.smx12Cnt;
                }
            }

            var result = new Smc40InfoProvider(smc40AddedCount, smx12AddedCount);
            return result;
        }

        /// <summary>
        /// A null container contributes nothing, which covers axes without that connection.
        /// </summary>
        private static (int smc40Cnt, int smx12Cnt) GetSmc40InfoFromContainer(IReadOnlyArticleContainer container)
        {
            var smc40AddedCount = 0;
            var smx12AddedCount = 0;

            if (container is null)
            {
                return (smc40AddedCount, smx12AddedCount);
            }

            // Only SIG_SME125 connections count; every other type, or a missing type, contributes
            // (0, 0).
            var connType = container.RestoreEnum<SignalConnectionType>("SignalConnectionType");
            if (connType.HasValue && connType == SignalConnectionType.SIG_SME125)
            {
                // A missing UseSecondSmxSlot value counts as the first slot and adds to smc40.
                var use2Slot = container.RestoreBool("UseSecondSmxSlot");
                if (use2Slot.HasValue && use2Slot.Value)
                {
                    smx12AddedCount++;
                }
                else
                {
                    smc40AddedCount++;
                }
            }


            return (smc40AddedCount, smx12AddedCount);

        }
        public void SetCableConnectionsValidationState(ValidationState validationState)
        {
            // Undefined is what the getter returns when nothing is stored, so it cannot be written
            // explicitly.
            if (validationState == ValidationState.Undefined)
            {
                throw new ArgumentException("Setting an uninitialized validation state is not allowed", nameof(validationState));
            }

            // Writes only when the value differs from the stored one, so setting the same state
            // twice causes a single storage write.
            if (validationState != GetCableConnectionsValidationState())
            {
                Storage.SetValue(Axis, "CableConnections_VS", (int)validationState);
            }
        }

        public void SetCableConnectionsValidationResult(ConnValidationResult4AllConn validationResult)
        {
            // A null result is rejected; DeleteCableConnectionsValidationResult is the way to
            // clear it.
            if (validationResult is null)
            {
                throw new ArgumentNullException(nameof(validationResult));
            }


            var changes = new List<PersistentStorageChange>();

            // Compared with Equals against the stored result, which is null when none exists, so
            // the first call always writes.
            if (!validationResult.Equals(GetCableConnectionsValidationResult()))
            {
                changes.Add(PersistentStorageChange.SetValue(Axis, "CableConnections_VR", validationResult));
            }

            // MakeBatchChanges is only called when there is at least one change.
            if (0 < changes.Count)
                Storage.MakeBatchChanges(changes);
        }

        /// <summary>
        /// Delete validation data to ensure that full validation will be done during next plc configuration try.
        /// </summary>
        public void DeleteCableConnectionsValidationResult()
        {
            // Removes state and result together in one batch, so a reader afterwards gets
            // Undefined and null.
            var changes = new[]{PersistentStorageChange.Remove(Axis, "CableConnections_VS"),
                PersistentStorageChange.Remove(Axis, "CableConnections_VR")
            };

            Storage.MakeBatchChanges(changes);
        }

        #region ConnectionContainer

        /// <summary>
        /// Must run inside a command: the container is created through the axis writer obtained
        /// from graphAccessor.
        /// </summary>
        private IArticleContainer CreateCableContainerInTransaction(IGraph graphAccessor, string containerType)
        {
            var container = graphAccessor.GetWriter(Axis).CreateContainer(containerType);
            return container;
        }

        /// <summary>
        /// Returns the first container of the type, or null. Every setter uses this to decide
        /// between creating and updating.
        /// </summary>
        private IReadOnlyArticleContainer GetContainerOfType(string containerType)
        {
            var container = Axis.GetContainers().FirstOrDefault(x => x.ContainerType == containerType);
            return container;
        }

        /// <summary>
        /// The container is located on the read-only Axis view and removed through the writer. When
        /// none exists, nothing happens.
        /// </summary>
        private void RemoveCableContainer(IGraph graphAccessor, string containerType)
        {
            var axis = graphAccessor.GetWriter(Axis);
            var container = Axis.GetContainers().FirstOrDefault(x => x.ContainerType == containerType);
            if (container != null)
            {
                axis.Remove(container);
            }
        }

        /// <inheritdoc />
        public void RemovePowerConnectionSelection()
        {
            // Removes the whole power container, including its articles and lengths, in one
            // command.
            var command = new SizerCommand("ID_Command_RemovePowerConnectionSelection", graphAccessor =>
            {
                RemoveCableContainer(graphAccessor, "PowerConnection");
            });

            command.Execute();
        }

        public void SetSignalConnectionSelection(
            SignalConnectionType signalConnectionType,
            bool useSecondSmxSlot,
            CableSegmentationType cableSegmentationType, bool addMountingComponents,
            NumericInputValue basicCableMinLength,
            NumericInputValue adapterCableMinLength,
            NumericInputValue extension1MinLength,
            NumericInputValue extension2MinLength,
            NumericInputValue extension3MinLength,
            IEnumerable<CableArticleInformation> connectionArticles)
        {
            // hardware variant is same for dq and sincos

            var encoderType = SignalConnectionEncoderType.MotorEncoder;
            // Materialised first so the SMX filter below and the comparison work on a list.
            var connectionArticlesList = connectionArticles.ToList();
            // When the second SMX slot is used, SensorModule articles are filtered out before
            // comparing and storing, so they are neither kept nor counted as a change for this
            // connection.
            if (useSecondSmxSlot)
            {
                connectionArticlesList = connectionArticlesList.FindAll(x => x.ArticleAtConnectionType != ArticleAtConnectionType.SensorModule);
            }

            // Looked up before the command; the lambda reuses this reference to get a writer.
            var oldContainer = GetContainerOfType("SignalConnection");
            var isContainerCreationNeeded = oldContainer == null;

            var updateNeededEncoderType = true;
            var updateNeededCableSegmentationType = true;
            var updateNeededUseSecondSmxSlot = true;
            var updateNeededConnectionType = true;
            var updateNeededAddMountingComponents = true;
            var updateNeededArticles = true;

            // Comparisons run only when a container exists. For a new container every value is
            // written.
            if (!isContainerCreationNeeded)
            {
                // The encoder type is fixed to MotorEncoder, so after the first store this
                // comparison is normally false.
                updateNeededEncoderType = (GetSignalConnectionEncoderType() != encoderType);
                updateNeededCableSegmentationType = (GetSignalCableSegmentationType() != cableSegmentationType);
                updateNeededUseSecondSmxSlot = (GetSignalUseSecondSmxSlot() != useSecondSmxSlot);
                // Safe to call here because the container exists; a missing SignalConnectionType
                // property reads as SIG_SME120 and so matches a request for SIG_SME120.
                updateNeededConnectionType = (GetSignalConnectionType() != signalConnectionType);
                updateNeededAddMountingComponents = (GetAddSignalMountingComponents() != addMountingComponents);
                updateNeededArticles = CheckIfUpdateNeeded4Articles(GetSignalConnectionArticles().ToList(), connectionArticlesList);
            }

            var command = new SizerCommand("ID_Command_SetEncoderConnectionSelection", graphAccessor =>
            {
                var container = isContainerCreationNeeded
                    ? CreateCableContainerInTransaction(graphAccessor, "SignalConnection")
                    : (IArticleContainer)graphAccessor.GetWriter((IReadOnlyArticleContainer)oldContainer);

                if (updateNeededEncoderType)
                {
                    // Stored under the key "SignalConnection", the key
                    // GetSignalConnectionEncoderType reads.
                    container.StoreEnum("SignalConnection", encoderType);
                }

                if (updateNeededCableSegmentationType)
                {
                    container.StoreEnum("CableSegmentationType", cableSegmentationType);
                }

                if (updateNeededUseSecondSmxSlot)
                {
                    container.StoreBool("UseSecondSmxSlot", useSecondSmxSlot);
                }

                if (updateNeededConnectionType)
                {
                    container.StoreEnum("SignalConnectionType", signalConnectionType);
                }

                if (updateNeededAddMountingComponents)
                {
                    container.StoreBool("AddMountingComponents", addMountingComponents);
                }

                // false routes the length comparison through the generic branch, which reads from
                // the container type "SignalConnection".
                StoreConnectionMinLengthsInTransaction(!isContainerCreationNeeded,
                    container,
                    false, 
                    basicCableMinLength,
                    adapterCableMinLength,
                    extension1MinLength,
                    extension2MinLength,
                    extension3MinLength);

                if (updateNeededArticles)
                {
                    SetCableArticles(connectionArticlesList, container);
                }

                // Dispatched inside the command with the signal container's id as the changed 24 V
                // consumer.
                GraphChangeDispatcher.Dispatch(new Cable24VConsumerChange(graphAccessor, Axis.Id) { ChangedConsumerIds = new[] { Get24VConsumerId(CableConnectionType.Signal) } });
                
            });

            command.Execute();
        }


        /// <summary>
        /// Compares the two lists as multisets using EqualsWithoutArticleText. Different counts
        /// always mean a change. Otherwise, for each new article, its occurrences in both lists
        /// must match; old [A, A, B] against new [A, B, B] differs for A, 2 versus 1.
        /// </summary>
        private static bool CheckIfUpdateNeeded4Articles(List<CableArticleInformation> oldArticles,
            List<CableArticleInformation> articles2Check)
        {
            var result = false;

            if (oldArticles.Count != articles2Check.Count)
            {
                result = true;
            }
            else
            {
                foreach (var article2Check in articles2Check)
                {
                    // Counting in both lists, rather than just checking containment, catches a
                    // changed number of duplicates.
                    var counter = oldArticles.Count(x => x.EqualsWithoutArticleText(article2Check));
                    var counter2 = articles2Check.Count(x => x.EqualsWithoutArticleText(article2Check));
                    if (counter2 != counter)
                    {
                        result = true;
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Rebuilds the container's article set: DqArticleHelper.RemoveNonDqArticles runs first,
        /// then one article is created per entry in the given order.
        /// </summary>
        private static void SetCableArticles(IEnumerable<CableArticleInformation> connectionArticles, IArticleContainer container)
        {
            DqArticleHelper.RemoveNonDqArticles(container);

            foreach (var articleInformation in connectionArticles)
            {
                CreateSingleArticle(articleInformation, container);
            }
        }

        /// <summary>
        /// Removes the articles DqArticleHelper matches against the given one, then adds it anew,
        /// leaving unrelated articles in place.
        /// </summary>
        private static void UpdateCableArticle(CableArticleInformation connectionArticleToUpdate, IArticleContainer container)
        {
            DqArticleHelper.RemoveArticlesToBeUpdated(container, connectionArticleToUpdate);
            CreateSingleArticle(connectionArticleToUpdate, container);
        }

        /// <summary>
        /// The order number becomes the article's Mlfb through CreateArticle; the remaining data
        /// goes into named properties read back by CreateArticleInformationFromArticle.
        /// </summary>
        private static void CreateSingleArticle(CableArticleInformation connectionArticleToUpdate, IArticleContainer container)
        {
            var article = container.CreateArticle(connectionArticleToUpdate.OrderNumber);
            // An empty manufacturer is not stored; reading back yields null, which becomes an
            // empty string again.
            if (!string.IsNullOrEmpty(connectionArticleToUpdate.ManufacturerName))
            {
                article.StoreString("ManufacturerName", connectionArticleToUpdate.ManufacturerName);
            }
            article.StoreEnum("ArticleAtConnectionType", connectionArticleToUpdate.ArticleAtConnectionType);
            article.StoreSZDouble("CableLength", connectionArticleToUpdate.CableLength);
            article.StoreBool("IsTrailable", connectionArticleToUpdate.IsTrailable);
            article.StoreBool("IsCableDrum", connectionArticleToUpdate.IsCableDrum);
            article.StoreString("CableDescription", connectionArticleToUpdate.CableDescription);
            article.StoreString("CableConnectorMotorSide", connectionArticleToUpdate.CableConnectorMotorSide);
            article.StoreString("CableConnectorConverterSide", connectionArticleToUpdate.CableConnectorConverterSide);
        }

        /// <inheritdoc />
        public void RemoveSignalConnectionSelection()
        {
            // Removes the signal container with all its properties and articles.
            var command = new SizerCommand("ID_Command_RemoveEncoderConnectionSelection", graphAccessor =>
            {
                RemoveCableContainer(graphAccessor, "SignalConnection");
            });

            command.Execute();
        }

        /// <summary>
        /// Stores user selection for single encoder connection article
        /// </summary>
        public void UpdateSignalConnectionSelectionArticle(CableArticleInformation connectionArticleToUpdate)
        {
            // Same pattern as the power variant, but on the signal container; creates it when
            // missing.
            var oldContainer = GetContainerOfType("SignalConnection");
            var isContainerCreationNeeded = oldContainer == null;

            var command = new SizerCommand("ID_Command_SetPowerConnectionSelection", graphAccessor =>
            {
                var container = isContainerCreationNeeded
                    ? CreateCableContainerInTransaction(graphAccessor, "SignalConnection")
                    : (IArticleContainer)graphAccessor.GetWriter((IReadOnlyArticleContainer)oldContainer);

                UpdateCableArticle(connectionArticleToUpdate, container);
            });

            command.Execute();
        }

        /// <summary>
        /// Set article data of basic cable article for DMS1 connection.
        /// </summary>
        public void UpdateDms1ConnectionBasicCableArticle(CableArticleInformation connectionBasicCableArticleToUpdate)
        {
            // Writes one article into the DMS1 container, creating the container first when it
            // does not exist.
            var oldContainer = GetContainerOfType("FirstMachineEncoderConnection");
            var isContainerCreationNeeded = oldContainer == null;

            var command = new SizerCommand("ID_Command_SetPowerConnectionSelection", graphAccessor =>
            {
                var container = isContainerCreationNeeded
                    ? CreateCableContainerInTransaction(graphAccessor, "FirstMachineEncoderConnection")
                    : (IArticleContainer)graphAccessor.GetWriter((IReadOnlyArticleContainer)oldContainer);

                UpdateCableArticle(connectionBasicCableArticleToUpdate, container);

            });

            command.Execute();
        }

        /// <summary>
        /// Set article data of basic cable article for DMS2 connection.
        /// </summary>
        public void UpdateDms2ConnectionBasicCableArticle(CableArticleInformation connectionBasicCableArticleToUpdate)
        {
            // Same as the DMS1 variant but for the second machine encoder container.
            var oldContainer = GetContainerOfType("SecondMachineEncoderConnection");
            var isContainerCreationNeeded = oldContainer == null;

            var command = new SizerCommand("ID_Command_SetPowerConnectionSelection", graphAccessor =>
            {
                var container = isContainerCreationNeeded
                    ? CreateCableContainerInTransaction(graphAccessor, "SecondMachineEncoderConnection")
                    : (IArticleContainer)graphAccessor.GetWriter((IReadOnlyArticleContainer)oldContainer);

                UpdateCableArticle(connectionBasicCableArticleToUpdate, container);

            });

            command.Execute();
        }


        /// <summary>
        /// Stores user selection for brake connection
        /// </summary>
        public void SetBrakeConnectionSelection(
            NumericInputValue basicCableLength,
            IEnumerable<CableArticleInformation> connectionArticles)
        {
            // Materialised so the comparison and the write inside the command use the same list.
            var connectionArticlesList = connectionArticles.ToList();

            var oldContainer = GetContainerOfType("BrakeConnection");
            var isContainerCreationNeeded = oldContainer == null;

            var updateNeededBasicCableLength = true;
            var updateNeededArticles = true;

            if (!isContainerCreationNeeded)
            {
                // GetBrakeBasicCableMinLength would throw without a container, which this branch
                // excludes.
                updateNeededBasicCableLength = !Equals(GetBrakeBasicCableMinLength(), basicCableLength);
                updateNeededArticles = CheckIfUpdateNeeded4Articles(GetBrakeConnectionArticles().ToList(), connectionArticlesList);
            }

            var command = new SizerCommand("ID_Command_SetBrakeConnectionSelection", graphAccessor =>
            {
                var container = isContainerCreationNeeded
                    ? CreateCableContainerInTransaction(graphAccessor, "BrakeConnection")
                    : (IArticleContainer)graphAccessor.GetWriter((IReadOnlyArticleContainer)oldContainer);

                // A null length removes the stored BasicCableLength through SetCableMinLength.
                if (updateNeededBasicCableLength)
                {
                    SetCableMinLength("BasicCableLength", basicCableLength, container);
                }

                if (updateNeededArticles)
                {
                    SetCableArticles(connectionArticlesList, container);
                }
            });

            command.Execute();
        }

        /// <summary>
        /// Removes selection stored previously
        /// </summary>
        public void RemoveBrakeConnectionSelection()
        {
            // Removes the brake container in its own command.
            var command = new SizerCommand("ID_Command_RemoveBrakeConnectionSelection", graphAccessor =>
            {
                RemoveCableContainer(graphAccessor, "BrakeConnection");
            });

            command.Execute();
        }

        /// <inheritdoc />
        public void SetTemperatureConnectionSelection(
            EncoderType encoderType,
            SignalConnectionType signalConnectionType,
            bool useSecondSmxSlot,
            CableSegmentationType cableSegmentationType,
            bool addMountingComponents,
            NumericInputValue basicCableMinLength,
            NumericInputValue adapterCableMinLength,
            NumericInputValue extension1MinLength,
            NumericInputValue extension2MinLength,
            NumericInputValue extension3MinLength,
            IEnumerable<CableArticleInformation> connectionArticles)
        {
            // Temperature write, the optional DMS1 creation or removal, and the notification all
            // run in one command.
            var command = new SizerCommand("ID_Command_SetTemperatureConnectionSelection", graphAccessor =>
            {
                // Captured before the temperature container is written, so it holds the type
                // stored before this call, or SIG_SME120 when none existed.
                var origTempType = SignalConnectionType.SIG_SME120;
                if (IsTemperatureConnectionSelectionStored())
                {
                    origTempType = GetTemperatureConnectionType();
                }

                // temp connection
                SetTemperatureConnectionSelectionInTransaction(graphAccessor, encoderType, signalConnectionType,
                    useSecondSmxSlot, cableSegmentationType, addMountingComponents, basicCableMinLength, adapterCableMinLength,
                    extension1MinLength, extension2MinLength, extension3MinLength, connectionArticles);

                // in case of SME12x we need a DMS connection, too.
                if (signalConnectionType.IsSme12X() && !IsDms1ConnectionSelectionStored())
                {
                    // Only the SensorModule entry of the temperature articles is handed on to the
                    // generated DMS1 connection.
                    var info = connectionArticles.FirstOrDefault(x => x.ArticleAtConnectionType == ArticleAtConnectionType.SensorModule);
                    var infoList = new List<CableArticleInformation>() { info };

                    // Creates DMS1 with fixed defaults: EncoderType.None, the DMS type fitting the
                    // signal type, first slot, default connector, no safety use, NoCable
                    // segmentation, and no lengths.
                    SetDms1ConnectionSelectionInTransaction(
                        graphAccessor,
                        EncoderType.None,
                        signalConnectionType.GetFittingDmsConnectionType(),
                        false,
                        ConnectorTypeEnumExtension.GetDefaultValue(),
                        false,
                        false,
                        CableSegmentationType.NoCable,
                        false,
                        null,
                        null,
                        null,
                        null,
                        infoList
                        );
                }

                // Switching temperature to UNKNOWN removes DMS1 only when the previous temperature
                // type was an SME12x type, which is the case where DMS1 may have been added
                // alongside it.
                if(signalConnectionType == SignalConnectionType.UNKNOWN)
                {
                    if(origTempType.IsSme12X())
                    {
                        RemoveDms1ConnectionSelectionInTransaction(graphAccessor);
                    }
                }

                // Notifies with the temperature container id only, even when DMS1 was created or
                // removed in the same command.
                GraphChangeDispatcher.Dispatch(new Cable24VConsumerChange(graphAccessor, Axis.Id) { ChangedConsumerIds = new[] { Get24VConsumerId(CableConnectionType.Temperature) } });
                
            });

            command.Execute();
        }

        /// <summary>
        /// Shared by three public setters; must be called inside a command because it creates or
        /// writes the container directly through graphAccessor.
        /// </summary>
        private void SetTemperatureConnectionSelectionInTransaction(
            IGraph graphAccessor,
            EncoderType encoderType,
            SignalConnectionType signalConnectionType,
            bool useSecondSmxSlot,
            CableSegmentationType cableSegmentationType,
            bool addMountingComponents,
            NumericInputValue basicCableMinLength,
            NumericInputValue adapterCableMinLength,
            NumericInputValue extension1MinLength,
            NumericInputValue extension2MinLength,
            NumericInputValue extension3MinLength,
            IEnumerable<CableArticleInformation> connectionArticles)
        {
            // With the second SMX slot selected, SensorModule entries are dropped before comparing
            // and storing, as in the signal setter.
            var connectionArticlesList = connectionArticles.ToList();
            if (useSecondSmxSlot)
            {
                connectionArticlesList = connectionArticlesList.FindAll(x => x.ArticleAtConnectionType != ArticleAtConnectionType.SensorModule);
            }

            var oldContainer = GetContainerOfType("TemperatureConnection");
            var isContainerCreationNeeded = oldContainer == null;

            var updateNeededEncoderType = true;
            var updateNeededUseSecondSmxSlot = true;
            var updateNeededCableSegmentationType = true;
            var updateNeededConnectionType = true;
            var updateNeededAddMountingComponents = true;
            var updateNeededArticles = true;

            // Unlike the signal and power setters, the comparisons here run inside the
            // transaction, just before the write.
            if (!isContainerCreationNeeded)
            {
                // A stored or missing encoder type both read as None, so requesting None on an
                // existing container writes nothing.
                updateNeededEncoderType = (GetTemperatureEncoderType() != encoderType);
                updateNeededUseSecondSmxSlot = (GetTemperatureUseSecondSmxSlot() != useSecondSmxSlot);
                updateNeededCableSegmentationType = (GetTemperatureCableSegmentationType() != cableSegmentationType);
                updateNeededConnectionType = (GetTemperatureConnectionType() != signalConnectionType);
                updateNeededAddMountingComponents = (GetAddTemperatureMountingComponents() != addMountingComponents);
                updateNeededArticles = CheckIfUpdateNeeded4Articles(GetTemperatureConnectionArticles().ToList(), connectionArticlesList);
            }
            // Creation happens inside the caller's transaction, so it joins the other writes of
            // that command.
            var container = isContainerCreationNeeded
                ? CreateCableContainerInTransaction(graphAccessor, "TemperatureConnection")
                : (IArticleContainer)graphAccessor.GetWriter((IReadOnlyArticleContainer)oldContainer);

            if (updateNeededEncoderType)
            {
                container.StoreEnum("EncoderType", encoderType);
            }

            if (updateNeededUseSecondSmxSlot)
            {
                container.StoreBool("UseSecondSmxSlot", useSecondSmxSlot);
            }

            if (updateNeededCableSegmentationType)
            {
                container.StoreEnum("CableSegmentationType", cableSegmentationType);
            }
            if (updateNeededConnectionType)
            {
                container.StoreEnum("SignalConnectionType", signalConnectionType);
            }
            if (updateNeededAddMountingComponents)
            {
                container.StoreBool("AddMountingComponents", addMountingComponents);
            }
            // false selects the generic length branch, which reads from the container type
            // "TemperatureConnection".
            StoreConnectionMinLengthsInTransaction(!isContainerCreationNeeded,
                container,
                false,
                basicCableMinLength,
                adapterCableMinLength,
                extension1MinLength,
                extension2MinLength,
                extension3MinLength);

            if (updateNeededArticles)
            {
                SetCableArticles(connectionArticlesList, container);
            }
        }

        /// <inheritdoc />
        public void RemoveTemperatureConnectionSelection()
        {
            // Wraps the in-transaction removal so it can also be combined with DMS1 removal in one
            // command.
            var command = new SizerCommand("ID_Command_RemoveTemperatureConnectionSelection", graphAccessor =>
            {
                RemoveTemperatureConnectionSelectionInTransaction(graphAccessor);
            });

            command.Execute();
        }

        /// <summary>
        /// Removes the temperature container when one exists; otherwise nothing happens.
        /// </summary>
        private void RemoveTemperatureConnectionSelectionInTransaction(IGraph graphAccessor)
        {
            RemoveCableContainer(graphAccessor, "TemperatureConnection");
        }

        /// <inheritdoc />
        public void SetDms1AndTemperatureConnectionSelection(
            EncoderType encoderTypeDms1,
            SignalConnectionType signalConnectionTypeDms1,
            bool useSecondSmxSlotDms1,
            ConnectorType connectorTypeDms1,
            bool useAsSingleSafetyEncoderDms1,
            bool useAsDualSafetyEncoderDms1,
            CableSegmentationType cableSegmentationTypeDms1,
            bool addMountingComponentsDms1,
            NumericInputValue basicCableMinLengthDms1,
            NumericInputValue extension1MinLengthDms1,
            NumericInputValue extension2MinLengthDms1,
            NumericInputValue extension3MinLengthDms1,
            IEnumerable<CableArticleInformation> connectionArticlesDms1,
            EncoderType encoderTypeTemperature,
            SignalConnectionType signalConnectionTypeTemperature,
            bool useSecondSmxSlotTemperature,
            CableSegmentationType cableSegmentationTypeTemperature,
            bool addMountingComponentsTemperature,
            NumericInputValue basicCableMinLengthTemperature,
            NumericInputValue adapterCableMinLengthTemperature,
            NumericInputValue extension1MinLengthTemperature,
            NumericInputValue extension2MinLengthTemperature,
            NumericInputValue extension3MinLengthTemperature,
            IEnumerable<CableArticleInformation> connectionArticlesTemperature)
        {
            // Both connections are written in one command, temperature first, then DMS1.
            var command = new SizerCommand("ID_CommandSetMachineEncoderConnectionSelection", graphAccessor =>
            {
                //temp connection
                SetTemperatureConnectionSelectionInTransaction(graphAccessor, encoderTypeTemperature,
                    signalConnectionTypeTemperature,
                    useSecondSmxSlotTemperature, cableSegmentationTypeTemperature, addMountingComponentsTemperature,
                    basicCableMinLengthTemperature, adapterCableMinLengthTemperature,
                    extension1MinLengthTemperature, extension2MinLengthTemperature,
                    extension3MinLengthTemperature, connectionArticlesTemperature);

                // dms1 connection
                SetDms1ConnectionSelectionInTransaction(graphAccessor, encoderTypeDms1, signalConnectionTypeDms1,
                    useSecondSmxSlotDms1, connectorTypeDms1, useAsSingleSafetyEncoderDms1, useAsDualSafetyEncoderDms1, cableSegmentationTypeDms1, addMountingComponentsDms1,
                    basicCableMinLengthDms1, extension1MinLengthDms1,
                    extension2MinLengthDms1, extension3MinLengthDms1, connectionArticlesDms1);

                // Both changed consumer ids are sent in a single notification.
                GraphChangeDispatcher.Dispatch(new Cable24VConsumerChange(graphAccessor, Axis.Id) { ChangedConsumerIds = new[] { Get24VConsumerId(CableConnectionType.DirectMeasurementSystem1), Get24VConsumerId(CableConnectionType.Temperature) } });
                
            });

            command.Execute();
        }

        /// <inheritdoc />
        public void RemoveDms1AndTemperatureConnectionSelection()
        {
            // Removes temperature and DMS1 together; either may already be missing without error.
            var command = new SizerCommand("ID_Command_RemoveMachineEncoderConnectionSelection", graphAccessor =>
            {
                RemoveTemperatureConnectionSelectionInTransaction(graphAccessor);
                RemoveDms1ConnectionSelectionInTransaction(graphAccessor);
            });

            command.Execute();
        }

        /// <inheritdoc />
        public void SetDms1ConnectionSelection(EncoderType encoderType, SignalConnectionType signalConnectionType,
            bool useSecondSmxSlot, ConnectorType connectorType, bool useAsSingleSafetyEncoder, 
            bool useAsDualSafetyEncoder, CableSegmentationType cableSegmentationType, bool addMountingComponents,
            NumericInputValue basicCableMinLength, NumericInputValue extension1MinLength,
            NumericInputValue extension2MinLength, NumericInputValue extension3MinLength,
            IEnumerable<CableArticleInformation> connectionArticles, bool removeTemperatureConnection)
        {
            // The DMS1 write, the optional temperature removal, and the optional temperature
            // creation share one command.
            var command = new SizerCommand("ID_CommandSetMachineEncoderConnectionSelection", graphAccessor =>
            {
                SetDms1ConnectionSelectionInTransaction(graphAccessor, encoderType, signalConnectionType, useSecondSmxSlot, connectorType, useAsSingleSafetyEncoder, useAsDualSafetyEncoder, cableSegmentationType, addMountingComponents, basicCableMinLength, extension1MinLength, extension2MinLength, extension3MinLength, connectionArticles);

                // The removal runs before the SME12x check below, which then decides by
                // IsTemperatureConnectionSelectionStored whether a temperature connection is
                // added.
                if (removeTemperatureConnection)
                {
                    RemoveTemperatureConnectionSelectionInTransaction(graphAccessor);
                }

                // in case of SME12x we need a temp connection, too.
                if (signalConnectionType.IsSme12X() && !IsTemperatureConnectionSelectionStored())
                {
                    // The SensorModule entry is passed with useSecondSmxSlot true, and
                    // SetTemperatureConnectionSelectionInTransaction drops SensorModule entries
                    // when that flag is set, so this entry is not stored as a temperature article.
                    var info = connectionArticles.FirstOrDefault(x => x.ArticleAtConnectionType == ArticleAtConnectionType.SensorModule);
                    var infoList = new List<CableArticleInformation>() { info };

                    // Creates the temperature connection with the type fitting the DMS signal
                    // type, EncoderType.None, NoCable segmentation, no mounting components and no
                    // lengths.
                    SetTemperatureConnectionSelectionInTransaction(
                        graphAccessor,
                        EncoderType.None,
                        signalConnectionType.GetFittingTemperatureConnectionType(),
                        true,
                        CableSegmentationType.NoCable,
                        false,
                        null,
                        null,
                        null,
                        null,
                        null,
                        infoList
                        );
                }

                // Only the DMS1 consumer id is reported, even if the temperature connection
                // changed too.
                GraphChangeDispatcher.Dispatch(new Cable24VConsumerChange(graphAccessor, Axis.Id) { ChangedConsumerIds = new[] { Get24VConsumerId(CableConnectionType.DirectMeasurementSystem1) } });
            });

            command.Execute();

        }

        /// <summary>
        /// Shared by SetDms1ConnectionSelection, SetDms1AndTemperatureConnectionSelection and
        /// SetTemperatureConnectionSelection; must run inside a command.
        /// </summary>
        private void SetDms1ConnectionSelectionInTransaction(IGraph graphAccessor,
            EncoderType encoderType, SignalConnectionType signalConnectionType,
            bool useSecondSmxSlot, ConnectorType connectorType, 
            bool useAsSingleSafetyEncoder, bool useAsDualSafetyEncoder, CableSegmentationType cableSegmentationType, bool addMountingComponents,
            NumericInputValue basicCableMinLength, NumericInputValue extension1MinLength,
            NumericInputValue extension2MinLength, NumericInputValue extension3MinLength,
            IEnumerable<CableArticleInformation> connectionArticles)
        {
            // The connection's role marker, written only when the container is created.
            var connectionEncoderType = SignalConnectionEncoderType.FirstMachineEncoder;

            var connectionArticlesList = connectionArticles.ToList();
            if (useSecondSmxSlot)
            {
                connectionArticlesList = connectionArticlesList.FindAll(x => x.ArticleAtConnectionType != ArticleAtConnectionType.SensorModule);
            }

            var oldContainer = GetContainerOfType("FirstMachineEncoderConnection");
            var isContainerCreationNeeded = oldContainer == null;

            var updateNeededEncoderType = true;
            var updateNeededCableSegmentationType = true;
            var updateNeededConnectionType = true;
            var updateNeededSecondSmxSlot = true;
            var updateNeededConnectorType = true;
            var updateNeededForSingleSafetyEncoder = true;
            var updateNeededForDualSafetyEncoder = true;
            var updateNeededAddMountingComponents = true;
            var updateNeededArticles = true;


            // The comparisons use the public DMS1 getters, whose defaults (None, false,
            // DefaultConnectorType) decide whether a missing property counts as a change.
            if (!isContainerCreationNeeded)
            {
                updateNeededEncoderType = (GetDms1EncoderType() != encoderType);
                updateNeededCableSegmentationType = (GetDms1CableSegmentationType() != cableSegmentationType);
                updateNeededConnectionType = (GetDms1ConnectionType() != signalConnectionType);
                updateNeededSecondSmxSlot = (GetDms1UseSecondSmxSlot() != useSecondSmxSlot);
                updateNeededConnectorType = (GetDms1ConnectorType() != connectorType);
                updateNeededForSingleSafetyEncoder = (GetDms1UseAsSingleSafetyEncoder() != useAsSingleSafetyEncoder);
                updateNeededForDualSafetyEncoder = (GetDms1UseAsDualSafetyEncoder() != useAsDualSafetyEncoder);
                updateNeededAddMountingComponents = (GetAddDms1MountingComponents() != addMountingComponents);
                updateNeededArticles = CheckIfUpdateNeeded4Articles(GetDms1ConnectionArticles().ToList(), connectionArticlesList);
            }
            var container = isContainerCreationNeeded
                ? CreateCableContainerInTransaction(graphAccessor, "FirstMachineEncoderConnection")
                : (IArticleContainer)graphAccessor.GetWriter((IReadOnlyArticleContainer)oldContainer);

            // "SignalConnection" holds the FirstMachineEncoder marker; it is never rewritten
            // afterwards.
            if (isContainerCreationNeeded)
            {
                container.StoreEnum("SignalConnection", connectionEncoderType);
            }

            if (updateNeededEncoderType)
            {
                container.StoreEnum("EncoderType", encoderType);
            }

            if (updateNeededCableSegmentationType)
            {
                container.StoreEnum("CableSegmentationType", cableSegmentationType);
            }

            if (updateNeededConnectionType)
            {
                container.StoreEnum("SignalConnectionType", signalConnectionType);
            }

            if (updateNeededConnectorType)
            {
                // Connector type goes under "DmsConnectorType", the key GetDms1ConnectorType
                // reads.
                container.StoreEnum("DmsConnectorType", connectorType);
            }

            if (updateNeededSecondSmxSlot)
            {
                container.StoreBool("UseSecondSmxSlot", useSecondSmxSlot);
            }

            if (updateNeededForSingleSafetyEncoder)
            {
                container.StoreBool("UsableAsSingleSafetyEncoder", useAsSingleSafetyEncoder);
            }

            if (updateNeededForDualSafetyEncoder)
            {
                container.StoreBool("UsableForDualEncoderSafety", useAsDualSafetyEncoder);
            }

            if (updateNeededAddMountingComponents)
            {
                container.StoreBool("AddMountingComponents", addMountingComponents);
            }
            // The adapter length is always null, so SetCableMinLength removes any stored
            // AdapterCableLength on this container.
            StoreConnectionMinLengthsInTransaction(!isContainerCreationNeeded,
                container,
                false,
                basicCableMinLength,
                null,
                extension1MinLength,
                extension2MinLength,
                extension3MinLength);

            if (updateNeededArticles)
            {
                SetCableArticles(connectionArticlesList, container);
            }
        }

        /// <inheritdoc />
        public void RemoveDms1ConnectionSelection()
        {
            // Removes only DMS1; a temperature connection added alongside it stays.
            var command = new SizerCommand("ID_Command_RemoveMachineEncoderConnectionSelection", graphAccessor =>
            {
                RemoveDms1ConnectionSelectionInTransaction(graphAccessor);
            });

            command.Execute();
        }

        /// <summary>
        /// Shared by RemoveDms1ConnectionSelection, RemoveDms1AndTemperatureConnectionSelection and
        /// SetTemperatureConnectionSelection.
        /// </summary>
        private void RemoveDms1ConnectionSelectionInTransaction(IGraph graphAccessor)
        {
            RemoveCableContainer(graphAccessor, "FirstMachineEncoderConnection");
        }

        /// <inheritdoc />
        public void SetDms2ConnectionSelection(EncoderType encoderType, SignalConnectionType signalConnectionType,
            bool useSecondSmxSlot, ConnectorType connectorType, bool useAsSingleSafetyEncoder, 
            bool useAsDualSafetyEncoder, CableSegmentationType cableSegmentationType, bool addMountingComponents,
            NumericInputValue basicCableMinLength, NumericInputValue extension1MinLength,
            NumericInputValue extension2MinLength, NumericInputValue extension3MinLength,
            IEnumerable<CableArticleInformation> connectionArticles)
        {
            // Role marker for the second machine encoder, stored only when the container is
            // created.
            var connectionEncoderType = SignalConnectionEncoderType.SecondMachineEncoder;

            var connectionArticlesList = connectionArticles.ToList();
            if (useSecondSmxSlot)
            {
                connectionArticlesList = connectionArticlesList.FindAll(x => x.ArticleAtConnectionType != ArticleAtConnectionType.SensorModule);
            }

            var oldContainer = GetContainerOfType("SecondMachineEncoderConnection");
            var isContainerCreationNeeded = oldContainer == null;

            var updateNeededEncoderType = true;
            var updateNeededCableSegmentationType = true;
            var updateNeededConnectionType = true;
            var updateNeededSecondSmxSlot = true;
            var updateNeededConnectorType = true;
            var updateNeededForSingleSafetyEncoder = true;
            var updateNeededForDualSafetyEncoder = true;
            var updateNeededAddMountingComponents = true;
            var updateNeededArticles = true;
            // Here the comparisons run before the command is built, as in the signal and power
            // setters.
            if (!isContainerCreationNeeded)
            {
                updateNeededEncoderType = (GetDms2EncoderType() != encoderType);
                updateNeededCableSegmentationType = (GetDms2CableSegmentationType() != cableSegmentationType);
                updateNeededConnectionType = (GetDms2ConnectionType() != signalConnectionType);
                updateNeededSecondSmxSlot = (GetDms2UseSecondSmxSlot() != useSecondSmxSlot);
                updateNeededConnectorType = (GetDms2ConnectorType() != connectorType);
                updateNeededForSingleSafetyEncoder = (GetDms2UseAsSingleSafetyEncoder() != useAsSingleSafetyEncoder);
                updateNeededForDualSafetyEncoder = (GetDms2UseAsDualSafetyEncoder() != useAsDualSafetyEncoder);
                updateNeededAddMountingComponents = (GetAddDms2MountingComponents() != addMountingComponents);
                updateNeededArticles = CheckIfUpdateNeeded4Articles(GetDms2ConnectionArticles().ToList(), connectionArticlesList);
            }

            // Unlike DMS1, DMS2 has no linked temperature handling and writes only its own
            // container.
            var command = new SizerCommand("ID_CommandSetMachineEncoderConnectionSelection", graphAccessor =>
            {
                var container = isContainerCreationNeeded
                    ? CreateCableContainerInTransaction(graphAccessor, "SecondMachineEncoderConnection")
                    : (IArticleContainer)graphAccessor.GetWriter((IReadOnlyArticleContainer)oldContainer);

                // Writes the SecondMachineEncoder marker once, at creation.
                if (isContainerCreationNeeded)
                {
                    container.StoreEnum("SignalConnection", connectionEncoderType);
                }

                if (updateNeededEncoderType)
                {
                    container.StoreEnum("EncoderType", encoderType);
                }

                if (updateNeededCableSegmentationType)
                {
                    container.StoreEnum("CableSegmentationType", cableSegmentationType);
                }

                if (updateNeededConnectionType)
                {
                    container.StoreEnum("SignalConnectionType", signalConnectionType);
                }

                if (updateNeededSecondSmxSlot)
                {
                    container.StoreBool("UseSecondSmxSlot", useSecondSmxSlot);
                }

                if (updateNeededConnectorType)
                {
                    container.StoreEnum("DmsConnectorType", connectorType);
                }

                if (updateNeededForSingleSafetyEncoder)
                {
                    container.StoreBool("UsableAsSingleSafetyEncoder", useAsSingleSafetyEncoder);
                }

                if (updateNeededForDualSafetyEncoder)
                {
                    container.StoreBool("UsableForDualEncoderSafety", useAsDualSafetyEncoder);
                }

                if (updateNeededAddMountingComponents)
                {
                    container.StoreBool("AddMountingComponents", addMountingComponents);
                }
                // As for DMS1, a null adapter length removes any stored AdapterCableLength.
                StoreConnectionMinLengthsInTransaction(!isContainerCreationNeeded,
                    container,
                    false,
                    basicCableMinLength,
                    null,
                    extension1MinLength,
                    extension2MinLength,
                    extension3MinLength);

                if (updateNeededArticles)
                {
                    SetCableArticles(connectionArticlesList, container);
                }

                // Reports the DMS2 container id as the changed 24 V consumer.
                GraphChangeDispatcher.Dispatch(new Cable24VConsumerChange(graphAccessor, Axis.Id) { ChangedConsumerIds = new[] { Get24VConsumerId(CableConnectionType.DirectMeasurementSystem2) } });
            });

            command.Execute();
        }

        /// <inheritdoc />
        public void RemoveDms2ConnectionSelection()
        {
            // Removes the DMS2 container in its own command.
            var command = new SizerCommand("ID_Command_RemoveMachineEncoderConnectionSelection", graphAccessor =>
            {
                RemoveCableContainer(graphAccessor, "SecondMachineEncoderConnection");
            });

            command.Execute();
        }

        /********DMS1********/
        /// <summary>
        /// Checks whether DMS1 connection selection was already stored by user
        /// </summary>
        public bool IsDms1ConnectionSelectionStored()
        {
            // Used by SetTemperatureConnectionSelection to decide whether an SME12x temperature
            // type needs a DMS1 container.
            var containerAlreadyAvailable = Axis.GetContainers()
                .FirstOrDefault(x => x.ContainerType == "FirstMachineEncoderConnection") != null;

            return containerAlreadyAvailable;
        }

        public bool Dms1ConnectionUsesCabinetOptionSmc()
        {
            // The presence check prevents GetDms1ConnectionType from throwing; without a container
            // the answer is false.
            var containerAlreadyAvailable = Axis.GetContainers()
                .FirstOrDefault(x => x.ContainerType == "FirstMachineEncoderConnection") != null;
            if (!containerAlreadyAvailable)
            {
                return false;
            }

            var currentSignalType = GetDms1ConnectionType();
            return currentSignalType.IsCabinetOption();
        }


        /// <summary>
        /// Gets currently stored encoder type (dq or sincos) for DMS1 connection.
        /// </summary>
        public EncoderType GetDms1EncoderType()
        {
            // EncoderType.None is returned both for a missing container and a missing property.
            var container = Axis.GetContainers().FirstOrDefault(x => x.ContainerType == "FirstMachineEncoderConnection");
            var connEncoderType = container?.RestoreEnum<EncoderType>("EncoderType");
            return connEncoderType ?? EncoderType.None;
        }

        /// <summary>
        /// Gets currently stored DMS connection type for DMS connection.
        /// </summary>
        public SignalConnectionType GetDms1ConnectionType()
        {
            // Callers outside the setters must check IsDms1ConnectionSelectionStored first.
            if (!IsDms1ConnectionSelectionStored())
            {
                throw new InvalidOperationException("no DMS connection stored");
            }

            var container = Axis.GetContainers().FirstOrDefault(x => x.ContainerType == "FirstMachineEncoderConnection");
            // A container without the property reads as SIG_SME120.
            return container?.RestoreEnum<SignalConnectionType>("SignalConnectionType") ?? SignalConnectionType.SIG_SME120;
        }

        public CableSegmentationType? GetDms1CableSegmentationType()
        {
            // Null when the container or the property is missing.
            var container = Axis.GetContainers().FirstOrDefault(x => x.ContainerType == "FirstMachineEncoderConnection");
            if (container == null)
            {
                return null;
            }

            return container.RestoreEnum<CableSegmentationType>("CableSegmentationType");
        }

        /// <summary>
        /// Returns true, if 2nd slot for smx module was selected
        /// </summary>
        public bool GetDms1UseSecondSmxSlot()
        {
            // Missing container or property reads as false.
            var container = Axis.GetContainers().FirstOrDefault(x => x.ContainerType == "FirstMachineEncoderConnection");
            if (container == null)
            {
                return false;
            }

            var useSecondSmxSlot = container.RestoreBool("UseSecondSmxSlot");
            return useSecondSmxSlot ?? false;
        }

        /// <summary>
        /// Gets currently stored connector type for DMS connection.
        /// </summary>
        public ConnectorType GetDms1ConnectorType()
        {
            // Falls back to DefaultConnectorType when the container is missing or holds no
            // DmsConnectorType.
            var container = Axis.GetContainers().FirstOrDefault(x => x.ContainerType == "FirstMachineEncoderConnection");
            if (container == null)
            {
                return DefaultConnectorType;
            }

            var defaultValue = container.RestoreEnum<ConnectorType>("DmsConnectorType") ?? DefaultConnectorType;
            return defaultValue;
        }

        /// <summary>
        /// Returns true, if encoder should be connected to DQ connection. Use is possible by using
        /// XFM_X140 add-on.
        /// </summary>
        public bool GetDms1UseAsSingleSafetyEncoder()
        {
            // Stored under "UsableAsSingleSafetyEncoder"; a missing value reads as false.
            var container = Axis.GetContainers().FirstOrDefault(x => x.ContainerType == "FirstMachineEncoderConnection");
            if (container == null)
            {
                return false;
            }

            return container.RestoreBool("UsableAsSingleSafetyEncoder") ?? false;
        }

        /// <summary>
        /// Returns true, if encoder should be connected to TEMP connection. Use is possible by using
        /// XFM_X140 and XPM_X141 add-ons. Only possible for TEMP connection if 2 DMX-20 should be used.
        /// </summary>
        public bool GetDms1UseAsDualSafetyEncoder()
        {
            // Stored under "UsableForDualEncoderSafety"; a missing value reads as false.
            var container = Axis.GetContainers().FirstOrDefault(x => x.ContainerType == "FirstMachineEncoderConnection");
            if (container == null)
            {
                return false;
            }

            return container.RestoreBool("UsableForDualEncoderSafety") ?? false;
        }

        public bool? GetAddDms1MountingComponents()
        {
            // Null for a missing container or property; compared with a bool in the setter.
            var container = Axis.GetContainers().FirstOrDefault(x => x.ContainerType == "FirstMachineEncoderConnection");
            if (container == null)
            {
                return null;
            }

            return container.RestoreBool("AddMountingComponents");
        }

        public NumericInputValue GetDms1BasicCableMinLength()
        {
            // No adapter length getter exists for DMS1; the setter always removes that property.
            return GetCableMinLength("FirstMachineEncoderConnection", "BasicCableLength");
        }

        public NumericInputValue GetDms1FirstExtensionCableMinLength()
        {
            return GetCableMinLength("FirstMachineEncoderConnection", "FirstExtensionCableMinLength");
        }

        public NumericInputValue GetDms1SecondExtensionCableMinLength()
        {
            return GetCableMinLength("FirstMachineEncoderConnection", "SecondExtensionCableMinLength");
        }

        public NumericInputValue GetDms1ThirdExtensionCableMinLength()
        {
            return GetCableMinLength("FirstMachineEncoderConnection", "ThirdExtensionCableMinLength");
        }

        public IEnumerable<CableArticleInformation> GetDms1ConnectionArticles()
        {
            // DriveCliq-relevant articles are left out, as for every connection.
            var articles = GetAllCableArticleInformations("FirstMachineEncoderConnection");
            return articles;
        }

        public CableArticleInformation GetDms1ConnectionBasicCableArticle()
        {
            return GetCableArticleInformation("FirstMachineEncoderConnection", ArticleAtConnectionType.BasicCable);
        }

        public CableArticleInformation GetDms1ConnectionFirstExtensionCableArticle()
        {
            return GetCableArticleInformation("FirstMachineEncoderConnection", ArticleAtConnectionType.FirstExtensionCable);
        }

        public CableArticleInformation GetDms1ConnectionSecondExtensionCableArticle()
        {
            return GetCableArticleInformation("FirstMachineEncoderConnection", ArticleAtConnectionType.SecondExtensionCable);
        }

        public CableArticleInformation GetDms1ConnectionThirdExtensionCableArticle()
        {
            return GetCableArticleInformation("FirstMachineEncoderConnection", ArticleAtConnectionType.ThirdExtensionCable);
        }

        /// <inheritdoc />
        public void SetDms1CableSegmentationType(CableSegmentationType? value)
        {
            // A null value removes the whole DMS1 container when it held a segmentation type.
            SetSpecifiedMachineEncoderSegmentationType(value, "FirstMachineEncoderConnection");
        }


        /********DMS2********/
        /// <summary>
        /// Checks whether DMS2 connection selection was already stored by user
        /// </summary>
        public bool IsDms2ConnectionSelectionStored()
        {
            // Presence test only.
            var containerAlreadyAvailable = Axis.GetContainers()
                .FirstOrDefault(x => x.ContainerType == "SecondMachineEncoderConnection") != null;

            return containerAlreadyAvailable;
        }

        public bool Dms2ConnectionUsesCabinetOptionSmc()
        {
            // The guard keeps GetDms2ConnectionType from throwing.
            var containerAlreadyAvailable = Axis.GetContainers()
                .FirstOrDefault(x => x.ContainerType == "SecondMachineEncoderConnection") != null;
            if (!containerAlreadyAvailable)
            {
                return false;
            }

            var currentSignalType = GetDms2ConnectionType();
            return currentSignalType.IsCabinetOption();
        }

        /// <summary>
        /// Gets currently stored encoder type (dq or sincos) for DMS connection.
        /// </summary>
        public EncoderType GetDms2EncoderType()
        {
            // EncoderType.None for missing container or property.
            var container = Axis.GetContainers().FirstOrDefault(x => x.ContainerType == "SecondMachineEncoderConnection");
            var currentEncoderType = container?.RestoreEnum<EncoderType>("EncoderType");
            return currentEncoderType ?? EncoderType.None;
        }

        /// <summary>
        /// Gets currently stored DMS connection type for DMS connection.
        /// </summary>
        public SignalConnectionType GetDms2ConnectionType()
        {
            // Throws without a DMS2 container.
            if (!IsDms2ConnectionSelectionStored())
            {
                throw new InvalidOperationException("no DMS connection stored");
            }

            var container = Axis.GetContainers().FirstOrDefault(x => x.ContainerType == "SecondMachineEncoderConnection");
            // SIG_SME120 is the fallback when the property is missing.
            var signalConnectionType = container?.RestoreEnum<SignalConnectionType>("SignalConnectionType") ?? SignalConnectionType.SIG_SME120;
            return signalConnectionType;
        }

        public CableSegmentationType? GetDms2CableSegmentationType()
        {
            // Null when the container or the property is missing.
            var container = Axis.GetContainers().FirstOrDefault(x => x.ContainerType == "SecondMachineEncoderConnection");
            if (container == null)
            {
                return null;
            }

            return container.RestoreEnum<CableSegmentationType>("CableSegmentationType");
        }

        /// <summary>
        /// Returns true, if 2nd slot for smx module was selected
        /// </summary>
        public bool GetDms2UseSecondSmxSlot()
        {
            // Missing container or property reads as false.
            var container = Axis.GetContainers().FirstOrDefault(x => x.ContainerType == "SecondMachineEncoderConnection");
            if (container == null)
            {
                return false;
            }

            var useSecondSmxSlot = container.RestoreBool("UseSecondSmxSlot");
            return useSecondSmxSlot ?? false;
        }

        /// <summary>
        /// Returns true, if encoder should be connected to DQ connection. Use is possible by using
        /// XPM_X120 add-on.
        /// </summary>
        public bool GetDms2UseAsSingleSafetyEncoder()
        {
            // Same storage key as DMS1; false when missing.
            var container = Axis.GetContainers().FirstOrDefault(x => x.ContainerType == "SecondMachineEncoderConnection");
            if (container == null)
            {
                return false;
            }

            return container.RestoreBool("UsableAsSingleSafetyEncoder") ?? false;
        }

        /// <summary>
        /// Returns true, if encoder should be connected to TEMP connection. Use is possible by using
        /// additional XPM_X140 and XPM_X141 add-ons.
        /// </summary>
        public bool GetDms2UseAsDualSafetyEncoder()
        {
            // Same storage key as DMS1; false when missing.
            var container = Axis.GetContainers().FirstOrDefault(x => x.ContainerType == "SecondMachineEncoderConnection");
            if (container == null)
            {
                return false;
            }

            return container.RestoreBool("UsableForDualEncoderSafety") ?? false;
        }

        /// <summary>
        /// Gets currently stored connector type for DMS connection.
        /// </summary>
        public ConnectorType GetDms2ConnectorType()
        {
            // Returns DefaultConnectorType for a missing container or missing property, with the
            // same result as the DMS1 getter.
            var container = Axis.GetContainers().FirstOrDefault(x => x.ContainerType == "SecondMachineEncoderConnection");
            if (container == null)
            {
                return DefaultConnectorType;
            }

            var storedConnectorType = container.RestoreEnum<ConnectorType>("DmsConnectorType");
            if (storedConnectorType == null)
            {
                return DefaultConnectorType;
            }

            return storedConnectorType.Value;
        }

        public bool? GetAddDms2MountingComponents()
        {
            // Null for a missing container or missing property.
            var container = Axis.GetContainers().FirstOrDefault(x => x.ContainerType == "SecondMachineEncoderConnection");
            if (container == null)
            {
                return null;
            }

            return container.RestoreBool("AddMountingComponents");
        }

        public NumericInputValue GetDms2BasicCableMinLength()
        {
            // As for DMS1, no adapter length is read or kept for DMS2.
            return GetCableMinLength("SecondMachineEncoderConnection", "BasicCableLength");
        }

        public NumericInputValue GetDms2FirstExtensionCableMinLength()
        {
            return GetCableMinLength("SecondMachineEncoderConnection", "FirstExtensionCableMinLength");
        }

        public NumericInputValue GetDms2SecondExtensionCableMinLength()
        {
            return GetCableMinLength("SecondMachineEncoderConnection", "SecondExtensionCableMinLength");
        }

        public NumericInputValue GetDms2ThirdExtensionCableMinLength()
        {
            return GetCableMinLength("SecondMachineEncoderConnection", "ThirdExtensionCableMinLength");
        }

        public IEnumerable<CableArticleInformation> GetDms2ConnectionArticles()
        {
            // Empty list when no DMS2 container exists.
            var articles = GetAllCableArticleInformations("SecondMachineEncoderConnection");
            return articles;
        }

        public CableArticleInformation GetDms2ConnectionBasicCableArticle()
        {
            return GetCableArticleInformation("SecondMachineEncoderConnection", ArticleAtConnectionType.BasicCable);
        }

        public CableArticleInformation GetDms2ConnectionFirstExtensionCableArticle()
        {
            return GetCableArticleInformation("SecondMachineEncoderConnection", ArticleAtConnectionType.FirstExtensionCable);
        }

        public CableArticleInformation GetDms2ConnectionSecondExtensionCableArticle()
        {
            return GetCableArticleInformation("SecondMachineEncoderConnection", ArticleAtConnectionType.SecondExtensionCable);
        }

        public CableArticleInformation GetDms2ConnectionThirdExtensionCableArticle()
        {
            return GetCableArticleInformation("SecondMachineEncoderConnection", ArticleAtConnectionType.ThirdExtensionCable);
        }

        /// <inheritdoc />
        public void SetDms2CableSegmentationType(CableSegmentationType? value)
        {
            // Same behaviour as the DMS1 variant, on the DMS2 container.
            SetSpecifiedMachineEncoderSegmentationType(value, "SecondMachineEncoderConnection");
        }

        /// <summary>
        /// Used for DMS1, DMS2 and temperature. A non-null value is stored, creating the container
        /// if needed; null removes the whole container when it held a segmentation type.
        /// </summary>
        private void SetSpecifiedMachineEncoderSegmentationType(CableSegmentationType? value, string machineEncoderContainerType)
        {
            var oldContainer = GetContainerOfType(machineEncoderContainerType);
            var isContainerCreationNeeded = oldContainer == null;

            // The stored value is null when there is no container. With no container and value
            // NoCable, the flag is true and a container is created holding only that value.
            var updateNeededCableSegmentationType = (oldContainer?.RestoreEnum<CableSegmentationType>("CableSegmentationType") != value);
            // No container and a null value: nothing to store or remove, so no command is run at
            // all.
            if (isContainerCreationNeeded && !updateNeededCableSegmentationType)
            {
                return;
            }

            var command = new SizerCommand("ID_CommandSetMachineEncoderSegmentationType", graphAccessor =>
            {
                var container = isContainerCreationNeeded
                    ? CreateCableContainerInTransaction(graphAccessor, machineEncoderContainerType)
                    : (IArticleContainer)graphAccessor.GetWriter((IReadOnlyArticleContainer)oldContainer);

                // When an existing container holds no segmentation type and null is requested, the
                // flag is false and the command runs without writing anything.
                if (updateNeededCableSegmentationType)
                {
                    if (value.HasValue)
                    {
                        container.StoreEnum("CableSegmentationType", value.Value);
                    }
                    else
                    {
                        // A null value on a container that held a segmentation type deletes the
                        // container with all its other properties and articles, not just the
                        // property.
                        RemoveCableContainer(graphAccessor, machineEncoderContainerType);
                    }
                }
            });

            command.Execute();
        }


        #endregion
    }
}
