/*
 * Builds per-axis lists of 24V consumers from the consumer adapter and creates auxiliary-current
 * providers backed by the cable database adapter. The adapter entries for sensor modules and
 * terminal modules become one of several result types: plain inputs with an external flag, CE
 * cabinet entries, or external entries for CE and motor-module use. The single-id lookups first
 * find the owning axis through the project, then search that axis's list by id. All three Create
 * methods build one auxiliary-current provider and return it through the requested interface.
 */
using CableDomainServicesInterfaceImplementation = Shared.Cable.DomainServices.CableDomainServicesInterfaceImplementation;
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Cable.DomainModel;
using Shared.Cable.DomainServices;
using Shared.CE.DomainServices.Interfaces;
using Shared.CE.Infrastructure.Interfaces;
using Shared.Cable.Infrastructure.Adapter.Interfaces;
using Shared.Cable.Infrastructure.Factories.Interfaces;
using Shared.Common.DomainModel.Commons.PowerSupply24V;
using Shared.Converter.DomainServices.Interfaces.FrequencyConverter;
using Shared.Converter.DomainServices.Interfaces.MotorModule;
using Shared.Converter.Infrastructure.Adapter.Interfaces.MotorModule;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.Cable.DomainServices.Interfaces.Database;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Cable.Infrastructure.Factories
{
    public sealed class CableAuxCurrentProviderFactory : ICableAuxCurrentProviderFactory, ICable24VForCeDataFactory,
        ICable24VForMomoDataFactory
    {
        private readonly IReadOnlyProject _project;
        private readonly IDBAdapterForCables _dbAdapterForCables;
        private readonly ICable24ConsumerAdapter _cable24VAdapter;

        public CableAuxCurrentProviderFactory(IReadOnlyProject project, IDBAdapterForCables dbAdapterForCables,
            ICable24ConsumerAdapter cable24vAdapter)
        {
            _project = project;
            _dbAdapterForCables = dbAdapterForCables;
            _cable24VAdapter = cable24vAdapter;
        }

        /// <summary>
        /// Each adapter entry becomes one tuple, in adapter order. The flag is true only when the
        /// cable connection type is TwistedPairExternalSmx. No signal-type filter is applied here.
        /// </summary>
        public IReadOnlyList<(SmcFor24VInput, bool isExternal)> GetSensorModules(string axisId)
        {
            var smcInputList = new List<(SmcFor24VInput, bool)>();
            var cable24VConsumerInfos = _cable24VAdapter.GetSensorModules(axisId);
            foreach (var consumerInfo in cable24VConsumerInfos)
            {
                var smcInput = new SmcFor24VInput() {Name = consumerInfo.Name, OrderNumber = consumerInfo.OrderNumber};
                smcInputList.Add((smcInput,
                    (consumerInfo.CableConnectionType == CableConnectionType.TwistedPairExternalSmx)));
            }

            return smcInputList;
        }

        /// <summary>
        /// Copies every terminal module without checking its signal type, so unlike
        /// GetTerminalModulesForCe it never throws NotSupportedException.
        /// </summary>
        public IReadOnlyList<Simple24VConsumer> GetTerminalModules(string axisId)
        {
            var terminalModules = new List<Simple24VConsumer>();
            var cable24VConsumerInfos = _cable24VAdapter.GetTerminalModules(axisId);
            foreach (var consumerInfo in cable24VConsumerInfos)
            {
                var simple24VConsumer = new Simple24VConsumer(consumerInfo.Name, consumerInfo.OrderNumber);
                terminalModules.Add(simple24VConsumer);
            }

            return terminalModules;
        }

        /// <summary>
        /// Returns null in three cases: a null or empty id, no axis id from the project, or no
        /// entry on that axis whose Id matches. Only the first axis id the project returns is
        /// searched.
        /// </summary>
        public Cable24VSmxForCe GetSensorModuleCabinetForCe(string smcId)
        {
            if (String.IsNullOrEmpty(smcId))
            {
                return null;
            }

            string axisId = _project.GetAxisIdByArticleContainer(smcId).FirstOrDefault();
            if (String.IsNullOrEmpty(axisId))
            {
                return null;
            }

            return GetSensorModuleCabinetsForCe(axisId).ToArray().FirstOrDefault(smc => smc.Id == smcId);
        }

        /// <summary>
        /// This is a lazy iterator, so the adapter is called only when the result is enumerated,
        /// and again on each enumeration. It keeps only entries that pass IsSmcWith24vConsumption.
        /// </summary>
        public IEnumerable<Cable24VSmxForCe> GetSensorModuleCabinetsForCe(string axisId)
        {
            IReadOnlyList<Cable24VConsumerInfo> consumerInfos = _cable24VAdapter.GetSensorModules(axisId);
            foreach (var info in consumerInfos)
            {
                if (info.SignalConnectionType.IsSmcWith24vConsumption())
                {
                    yield return new Cable24VSmxForCe(info.Id, info.Name, info.OrderNumber, axisId);
                }
            }
        }

        public IEnumerable<Cable24VSmxForCe> GetSensorModuleExternalsForCe(string axisId)
        {
            return GetSensorModuleExternals<Cable24VSmxForCe>(axisId, (info, axId) =>
                new Cable24VSmxForCe(info.Id, info.Name, info.OrderNumber, axId));
        }

        public IEnumerable<Cable24VSmxForMomo> GetSensorModuleExternalsForMomo(string axisId)
        {
            return GetSensorModuleExternals<Cable24VSmxForMomo>(axisId, (info, axId) =>
                new Cable24VSmxForMomo(info.Id, info.Name, info.OrderNumber, axId));
        }

        /// <summary>
        /// Works lazily like GetSensorModuleCabinetsForCe, but keeps entries that pass
        /// IsSmeWith24vConsumption. The factory receives each entry and the axis id, so the CE and
        /// motor-module variants share this loop.
        /// </summary>
        private IEnumerable<T> GetSensorModuleExternals<T>(string axisId,
            Func<Cable24VConsumerInfo, string, T> factory)
        {
            IReadOnlyList<Cable24VConsumerInfo> consumerInfos = _cable24VAdapter.GetSensorModules(axisId);

            foreach (var info in consumerInfos)
            {
                if (info.SignalConnectionType.IsSmeWith24vConsumption())
                {
                    yield return factory(info, axisId);
                }
            }
        }

        /// <summary>
        /// Follows the same null rules as GetSensorModuleCabinetForCe. ToArray enumerates the whole
        /// axis list, so any unsupported terminal module on that axis throws, even when the
        /// requested one is valid.
        /// </summary>
        public Cable24VTerminalModuleForCe GetTerminalModuleForCe(string terminalModuleId)
        {
            if (String.IsNullOrEmpty(terminalModuleId))
            {
                return null;
            }

            string axisId = _project.GetAxisIdByArticleContainer(terminalModuleId).FirstOrDefault();
            if (String.IsNullOrEmpty(axisId))
            {
                return null;
            }

            return GetTerminalModulesForCe(axisId).ToArray().FirstOrDefault(tm => tm.Id == terminalModuleId);
        }

        public IEnumerable<Cable24VTerminalModuleForCe> GetTerminalModulesForCe(string axisId)
        {
            IReadOnlyList<Cable24VConsumerInfo> consumerInfos = _cable24VAdapter.GetTerminalModules(axisId);
            foreach (var info in consumerInfos)
            {
                // Only SIG_TEMPERATURE_TM120 is accepted. The exception is raised during
                // enumeration, after earlier entries may already have been yielded.
                if (info.SignalConnectionType != SignalConnectionType.SIG_TEMPERATURE_TM120)
                {
                    throw new NotSupportedException($"{info.SignalConnectionType} is not supported");
                }

                // Every yielded entry gets TM41, whatever the entry's data.
                var terminalModule = Shared.Common.DomainModel.Commons.Enums.TerminalModule.TM41;
                yield return new Cable24VTerminalModuleForCe(info.Id, info.Name, info.OrderNumber, terminalModule, axisId);
            }
        }


        /// <summary>
        /// Creates a new provider on every call and caches nothing.
        /// </summary>
        public IAuxiliaryCurrentDataProvider CreateAuxCurrentProvider()
        {
            return new CableDomainServicesInterfaceImplementation.AuxiliaryCurrentDataProvider(_dbAdapterForCables);
        }

        /// <summary>
        /// The as cast gives null, rather than throwing, when the provider does not implement this
        /// interface.
        /// </summary>
        public ICable24VConsumptionProviderForCe CreateConsumptionProviderForCe()
        {
            return CreateAuxCurrentProvider() as ICable24VConsumptionProviderForCe;
        }


        public ICable24VConsumptionProviderForMomo CreateConsumptionProviderForMomo()
        {
            return CreateAuxCurrentProvider() as ICable24VConsumptionProviderForMomo;
        }
    }
}
