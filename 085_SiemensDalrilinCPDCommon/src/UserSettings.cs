// Missing type of this part, written from its callers (089's CpdDesktopPlugin, the disclaimer service, cable dimensioning): the designer's user settings.
using System;
using Cyravex.Plugin;

namespace Siemens.Dalrilin.CPD.Common
{
    /// <summary>
    /// The designer's settings: per project in the project's storage, per session in the session storage.
    /// </summary>
    public class UserSettings : ICpdUserSettings
    {
        /// <summary>
        /// Identifies the designer's storage inside the project's storage container; a different id
        /// would give a different storage and not find settings already saved.
        /// </summary>
        private static readonly Guid s_StorageGuid = new("3F2B6C1E-8A47-4D59-B0C3-7E915D2A6F48");

        private readonly IPersistentStorageContainer m_StorageContainer;
        private readonly IPersistentStorage m_SessionStorage;

        /// <summary>
        /// The two stores are kept as given; both are required, since every property dereferences
        /// one of them.
        /// </summary>
        public UserSettings(IPersistentStorageContainer storageContainer, IPersistentStorage sessionStorage)
        {
            m_StorageContainer = storageContainer;
            m_SessionStorage = sessionStorage;
        }

        /// <summary>
        /// Fetched from the container on every access rather than cached at construction, so each
        /// read and write uses whatever storage the container returns then.
        /// </summary>
        private IPersistentStorage ProjectStorage => m_StorageContainer.GetStorage(s_StorageGuid);

        public bool WasDisclaimerShownForProject
        {
            get => Get(ProjectStorage, nameof(WasDisclaimerShownForProject));
            set => ProjectStorage.SetValue(nameof(WasDisclaimerShownForProject), value);
        }

        /// <summary>
        /// Session flags read and write the session storage instead of the project storage, so they
        /// do not travel with the project.
        /// </summary>
        public bool WasDisclaimerShownInSession
        {
            get => Get(m_SessionStorage, nameof(WasDisclaimerShownInSession));
            set => m_SessionStorage.SetValue(nameof(WasDisclaimerShownInSession), value);
        }

        public bool WasDisclaimerShownForProjectUl
        {
            get => Get(ProjectStorage, nameof(WasDisclaimerShownForProjectUl));
            set => ProjectStorage.SetValue(nameof(WasDisclaimerShownForProjectUl), value);
        }

        public bool WasDisclaimerShownInSessionUl
        {
            get => Get(m_SessionStorage, nameof(WasDisclaimerShownInSessionUl));
            set => m_SessionStorage.SetValue(nameof(WasDisclaimerShownInSessionUl), value);
        }

        public bool CalculationAllowStarDeltaReduction
        {
            get => Get(ProjectStorage, nameof(CalculationAllowStarDeltaReduction));
            set => ProjectStorage.SetValue(nameof(CalculationAllowStarDeltaReduction), value);
        }

        public bool CalculationAllowOutsideReduction
        {
            get => Get(ProjectStorage, nameof(CalculationAllowOutsideReduction));
            set => ProjectStorage.SetValue(nameof(CalculationAllowOutsideReduction), value);
        }

        /// <summary>
        /// Writes the default (false) of each project setting that the loaded project does not hold yet.
        /// </summary>
        public void InitValues()
        {
            // The storage is fetched once so all four defaults go to the same object; session keys
            // are left out because Get already reads an absent key as false.
            var storage = ProjectStorage;
            foreach (var key in new[] { nameof(WasDisclaimerShownForProject), nameof(WasDisclaimerShownForProjectUl),
                         nameof(CalculationAllowStarDeltaReduction), nameof(CalculationAllowOutsideReduction) })
            {
                // Existing values, true or false, are kept and only missing keys get false, so
                // calling it again changes nothing.
                if (!storage.HasValue(key))
                {
                    storage.SetValue(key, false);
                }
            }
        }

        /// <summary>
        /// An absent key reads as false, so an uninitialised project behaves like one with every
        /// flag cleared, and GetValue is never asked for a missing key.
        /// </summary>
        private static bool Get(IPersistentStorage storage, string key)
        {
            return storage.HasValue(key) && storage.GetValue<bool>(key);
        }
    }
}
