/*
 * Abstract base view model for configuring a user-defined electrical load, generic over the load
 * model type. Each property setter writes straight into the load model (ElectricalLoad, or its
 * UserDefinedLoad cached in m_UserDefinedLoad) and raises change notifications. Where a class
 * offers hooks (OnKindOfLoadChanged, OnSelectedPolesChanged, OnLoadLocationChanged), derived
 * classes override them. Notifications raised as side effects of a change run inside a
 * m_SavingDisabler scope. The changed property's own notification is raised after that scope
 * closes, so code that checks the disabler, such as the IEC Save, skips saving during the side
 * effects.
 */
using System.Collections.Generic;
using System.Windows;
using Cyravex.Plugin;
using Cyravex.Plugin.Product.LoadFeeder;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.FeatureFlags;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Common.Validation;
using Siemens.Dalrilin.CPD.Product.Objects.Load.ViewModels;
using Siemens.Dalrilin.CPD.Common.Attributes;
using Siemens.Dalrilin.CPD.SLD.SLD.FactoryClasses;
using Siemens.Dalrilin.CPD.SLD.ViewModels;

namespace Siemens.Dalrilin.CPD.Product.Objects.Load.UserDefinedLoad.ViewModels
{
    public abstract class UserDefinedLoadConfigureBaseViewModel<TElectricalLoad> 
        : LoadConfigViewModelBase<TElectricalLoad>
    where TElectricalLoad : ICpdElectricalLoad
    {
        /// <summary>
        /// Taken from ElectricalLoad.UserDefinedLoad in the constructor, and SelectedKindOfLoad
        /// reads and writes through it; the IEC Save assigns it back to the load before saving.
        /// </summary>
        protected UserDefinedLoadModel m_UserDefinedLoad;

        protected ITextProvider m_TextProvider;

        internal readonly ICpdServiceContainer Services;

        public abstract IEnumerable<KindOfLoad> AvailableKindOfLoad { get; }

        /// <summary>
        /// Shared by every setter in this hierarchy: while a DisableScope is open the disabler
        /// reports not enabled, and the IEC Save then skips its save command. It is released in
        /// Dispose.
        /// </summary>
        protected readonly Disabler m_SavingDisabler = new Disabler();

        protected UserDefinedLoadConfigureBaseViewModel(TElectricalLoad electricalLoad,
            IReadOnlyDevice loadDevice, ICpdServiceContainer services,
            IParamterizedCpdPluginCommand saveCommand,
            IDisclaimerService disclaimerService, ICpdFeatureService featureService)
            : base(electricalLoad, loadDevice, services, disclaimerService, featureService)
        {
            Services = services;
            m_UserDefinedLoad = ElectricalLoad.UserDefinedLoad;
            SaveCommand = saveCommand;
        }

        protected override void Dispose(bool disposing)
        {
            // The disabler is released only on explicit disposal, but base disposal runs in both
            // cases.
            if (disposing)
            {
                m_SavingDisabler.Dispose();
            }

            base.Dispose(disposing);
        }

        public virtual SldConfigViewModel LoadTypeSymbol { get; private set; }
        public virtual bool ShowCurrentVfdHint => false;

        public IParamterizedCpdPluginCommand SaveCommand { get; }

        [OneOf(nameof(AvailableKindOfLoad), "SelectValueRequest")]
        public KindOfLoad SelectedKindOfLoad
        {
            get => m_UserDefinedLoad.KindOfLoad;
            set
            {
                // The old value is captured before the write so the hook at the end can compare
                // the previous and new kinds.
                var oldKindOfLoad = m_UserDefinedLoad.KindOfLoad;
                // Reselecting the current kind returns early, so no notifications, hook or save
                // side effects run.
                if (oldKindOfLoad == value)
                {
                    return;
                }

                m_UserDefinedLoad.KindOfLoad = value;
                // The symbol is refreshed with saving disabled. SelectedKindOfLoad and its hint
                // are notified afterwards, outside the scope.
                using (m_SavingDisabler.DisableScope())
                {
                    OnPropertyChanged(nameof(LoadTypeSymbol));
                }

                OnPropertyChanged(nameof(SelectedKindOfLoad));
                OnPropertyChanged(nameof(KindOfLoadHint));

                // The hook runs last, so overrides see the model already holding the new kind.
                OnKindOfLoadChanged(oldKindOfLoad, value, SaveCommand);
            }
        }

        public virtual string KindOfLoadHint { get; }

        /// <summary>
        /// The choices depend on the load type and are queried fresh on every read; derived classes
        /// re-notify this after changes that affect it.
        /// </summary>
        public IEnumerable<Poles> AvailablePoles => ElectricalLoad.LoadType.GetSupportedPhaseConnections();

        [ShouldTriggerSave]
        public Poles SelectedPoles
        {
            get => ElectricalLoad.Pole;
            set
            {
                // Unlike SelectedKindOfLoad and SelectedLocation, there is no equality check, so
                // assigning the same value still runs the hook and every notification.
                ElectricalLoad.Pole = value;
                using (m_SavingDisabler.DisableScope())
                {
                    // The hook runs before SelectedPhase is notified, so a phase the hook writes
                    // into the model is what bindings read back.
                    OnSelectedPolesChanged();
                    OnPropertyChanged(nameof(LoadTypeSymbol));
                    OnPropertyChanged(nameof(LineVisibility));
                    OnPropertyChanged(nameof(SelectedPhase));
                }

                OnPropertyChanged(nameof(SelectedPoles));
            }
        }

        public IEnumerable<Phase> AvailablePhase => new[]
        {
            Phase.L1, Phase.L2, Phase.L3
        };

        [ShouldTriggerSave]
        public Phase SelectedPhase
        {
            get => ElectricalLoad.Phase;
            set
            {
                ElectricalLoad.Phase = value;
                OnPropertyChanged(nameof(SelectedPhase));
            }
        }

        public IEnumerable<LoadLocation> AvailableLocation => new[]
        {
            LoadLocation.InsideCabinet, LoadLocation.OutsideCabinet
        };

        [ShouldTriggerSave]
        public LoadLocation SelectedLocation
        {
            get => ElectricalLoad.LoadLocation;
            set
            {
                // An unchanged location returns early, so the hook never overwrites cable data for
                // a no-op selection.
                if (value == ElectricalLoad.LoadLocation)
                {
                    return;
                }

                ElectricalLoad.LoadLocation = value;
                using (m_SavingDisabler.DisableScope())
                {
                    OnPropertyChanged(nameof(IsLocatedOutside));
                    OnPropertyChanged(nameof(ShowCableCharacteristics));
                    // The hook runs with saving disabled, so its model changes ride on the save
                    // triggered by the property itself.
                    OnLoadLocationChanged(value);
                }

                OnPropertyChanged(nameof(SelectedLocation));
            }
        }

        protected virtual void OnLoadLocationChanged(LoadLocation value)
        {
            // default implementation nothing to do
        }

        /// <summary>
        /// Shown only for IEC loads placed outside the cabinet; derived classes may narrow this
        /// further.
        /// </summary>
        public virtual bool ShowCableCharacteristics => IsIec && IsLocatedOutside;

        public bool IsIec => ElectricalLoad is IElectricalLoadIec;

        public bool IsUl => ElectricalLoad is IElectricalLoadUl;

        public bool IsLocatedOutside => SelectedLocation == LoadLocation.OutsideCabinet;

        /// <summary>
        /// Visible only when the load is single-phase.
        /// </summary>
        public Visibility LineVisibility => LoadHelpers.IsSinglePhaseLoad(ElectricalLoad)
            ? Visibility.Visible
            : Visibility.Collapsed;

        /// <summary>
        /// Default does nothing. The command passed in is the SaveCommand property, so overrides
        /// can save together with their own graph changes.
        /// </summary>
        protected virtual void OnKindOfLoadChanged(KindOfLoad oldKindOfLoad, KindOfLoad newKindOfLoad,
            IParamterizedCpdPluginCommand? saveCommand)
        {
            
        }

        protected virtual void OnSelectedPolesChanged()
        {
            
        }
    }
}
