/*
 * Holds one axis's safety settings (safety functions, actual value sensing and integrity level)
 * read from its portfolio settings, and writes new ones through an axis transform. Initialize
 * registers for notification 20110 and loads the values, and every Notify reloads them whatever
 * the batch holds. SetSafetyFunctions does not change the properties itself; they update only when
 * HandleChangeOrCreated runs again.
 */
using Desktop.Axis.UI.Backend.PortfolioControllers.Helpers;
using Desktop.Common.Infrastructure.Commons.Observer;
using static Shared.Axis.DomainModel.Transformation.Descriptors.PortfolioTransforms;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using System;
using System.Collections.Generic;

namespace Desktop.Axis.UI.Backend.PortfolioControllers
{
    public sealed class SafetyController : IChangeNotifiable
    {
        private readonly IAxis _axis;
        private readonly IAxisTransformController _transformController;
        private readonly IChangeObserver _changeObserver;
        /// <summary>
        /// Backing field for SafetyFunctions; it holds the enum default until the first load.
        /// </summary>
        private SafetyFunctions _safetyFunctions;

        private readonly HashSet<int> _notifications = new HashSet<int>
        {
            20110
        };

        public SafetyController(IAxis axis, IAxisTransformController transformController,
            IChangeObserver changeObserver)
        {
            _axis = axis;
            _transformController = transformController;
            _changeObserver = changeObserver;
        }

        public event EventHandler? DataChanged;

        public SafetyFunctions SafetyFunctions
        {
            get => _safetyFunctions;
            private set
            {
                _safetyFunctions = value;
                // Only SafetyFunctions raises DataChanged, so subscribers should read the other
                // two properties in the same handler; they are set just before it.
                DataChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public SafetyActualValueSensing SafetyActualValueSensing { get; private set; }
        public SILLevel SafetyIntegrityLevel { get; private set; }

        /// <summary>
        /// Builds a new list on each access, pairing each sensing value with its localization key,
        /// so callers may change the result without affecting later reads.
        /// </summary>
        public List<(SafetyActualValueSensing ssafetyActual, string localizationKey)> PossibleSafetyActualValueSensings
        {
            get =>
                new List<(SafetyActualValueSensing, string)>
                {
                    (SafetyActualValueSensing.None, "ID_SafetyActualValueSensing0"),
                    (SafetyActualValueSensing.WithoutEncoder, "ID_SafetyActualValueSensing1"),
                    (SafetyActualValueSensing.SingleEncoderSystem, "ID_SafetyActualValueSensing2"),
                    (SafetyActualValueSensing.DoubleEncoderSystem, "ID_SafetyActualValueSensing3")
                };
        }

        /// <summary>
        /// Shorter alternative holding only None and SingleEncoderSystem, with the same keys as the
        /// full list.
        /// </summary>
        public List<(SafetyActualValueSensing safetyActual, string localizationKey)>
            PossibleSafetyActualValueSensingsSil3
        {
            get =>
                new List<(SafetyActualValueSensing, string)>
                {
                    (SafetyActualValueSensing.None, "ID_SafetyActualValueSensing0"),
                    (SafetyActualValueSensing.SingleEncoderSystem, "ID_SafetyActualValueSensing2")
                };
        }

        public void Initialize()
        {
            _changeObserver.Register(this, _axis.Id, _notifications);
            HandleChangeOrCreated();
        }

        /// <summary>
        /// Skips unregistering when no axis is held.
        /// </summary>
        public void Deinitialize()
        {
            if (_axis != null)
            {
                _changeObserver.UnRegister(this, _axis.Id);
            }
        }

        /// <summary>
        /// Reloads on any batch without looking at which ids it holds.
        /// </summary>
        public void Notify(IReadOnlySet<OccurredNotifications> notifications)
        {
            HandleChangeOrCreated();
        }

        /// <summary>
        /// Builds one ChangeSafetyFunctions transform from all three values, applies it across the
        /// axis's scope and saves the result; the properties here keep their old values until the
        /// next reload.
        /// </summary>
        public void SetSafetyFunctions(SafetyFunctions safetyFunctions,
            SafetyActualValueSensing selectedLevel, SILLevel safetyIntegrityLevel)
        {
            var axisTransform =
                new ChangeSafetyFunctions(safetyFunctions, selectedLevel, safetyIntegrityLevel);

            _transformController.TransformAllInScope(_axis.Id, axisTransform)
                .Save();
        }

        public void HandleChangeOrCreated()
        {
            // Falls back to None, None and SIL3 when the axis or the stored value is null.
            SafetyActualValueSensing =
                _axis?.GetPortfolioSettings().GetSafetyActualValueSensing() ?? SafetyActualValueSensing.None;
            SafetyIntegrityLevel = (SILLevel?)_axis?.GetPortfolioSettings().GetSafetyIntegrityLevel() ??
                                   SILLevel.SIL3;
            SafetyFunctions =
                (SafetyFunctions?)_axis?.GetPortfolioSettings().GetSafetyFunctions() ?? SafetyFunctions.None;
        }
    }
}
