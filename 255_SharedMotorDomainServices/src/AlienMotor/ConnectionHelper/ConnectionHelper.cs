using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Motor.DomainModel.AlienMotor.Data;
using Shared.Motor.DomainModel.Enums.AlienMotor;
using Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainServices.AlienMotor.ConnectionHelper
{
    /// <summary>
    /// Offers the allowed values for each connection field, checks persisted values and substitutes
    /// the first allowed value when one no longer fits. Each level narrows the datasets by motor
    /// technology and by the values chosen at the levels above.
    /// </summary>
    public sealed class ConnectionHelper : IConnectionHelper
    {
        /// <summary>
        /// The adapter is required; the constructor throws ArgumentNullException when it is null.
        /// </summary>
        readonly IDBAdapterForOtherMotors _dbAdapter;


        /// <summary>
        /// Null means not loaded yet. The datasets are read once on first access and then reused
        /// for the lifetime of this instance.
        /// </summary>
        List<OrderNumbers4PowerConn>? _powerConnDatasets = null;

        List<OrderNumbers4PowerConn> PowerConnDatasets
        {
            get
            {
                if (this._powerConnDatasets == null)
                {
                    // If the adapter returns null, the field stays null and the adapter is asked
                    // again on the next access; callers check for null and for an empty list.
                    this._powerConnDatasets = this._dbAdapter.GetAllDatasets4PowerConn();
                }
                return this._powerConnDatasets;
            }
        }


        List<OrderNumbers4SignalConn>? _signalConnDatasets = null;

        List<OrderNumbers4SignalConn> SignalConnDatasets
        {
            get
            {
                if (this._signalConnDatasets == null)
                {
                    // Same lazy load as the power datasets; the signal datasets are cached
                    // independently.
                    this._signalConnDatasets = this._dbAdapter.GetAllDatasets4SignalConn();
                }
                return this._signalConnDatasets;
            }
        }


        public ConnectionHelper(IDBAdapterForOtherMotors dbAdapter)
        {
            this._dbAdapter = dbAdapter ?? throw new ArgumentNullException(nameof(dbAdapter));
        }


        #region Power Connection

        /// <summary>
        /// Gets all valid CableVariant for the given context:
        /// - If isSiemes = true, CableVariant.NONE (0) is added as item in list.
        /// - From the DB datasets, the CableVariant depending on motor technology
        /// </summary>
        public IEnumerable<PowerCableVariant> GetValueList4PowerCableVariant(bool isSiemens, Technology? technology)
        {
            //0. Empty list, which can not be null !!
            var powerCableVariants = new List<PowerCableVariant>();

            //1. Add None if isSiemens
            if (isSiemens)
            {
                // NONE is added before the database values, so with isSiemens it is always first
                // and becomes the default pick of GetPersistedOrFirstPowerCableVariant.
                powerCableVariants.Add(PowerCableVariant.NONE);
            }

            //2. Check if there are valid DBDatasets
            if (this.PowerConnDatasets == null || this.PowerConnDatasets.Count <= 0)
            {
                // With no datasets, the list holds only NONE for a Siemens motor and is empty
                // otherwise.
                return powerCableVariants;
            }

            // A null technology applies no filter, so every dataset counts.
            var filteredDataset = ApplyConditionMotorTechnology(this.PowerConnDatasets, technology);

            // Distinct keeps the order in which variants first appear in the datasets; no sorting
            // is applied. NONE is not removed, so it can appear twice if the datasets also contain
            // it.
            powerCableVariants.AddRange(
                filteredDataset.Select(ds => ds.ConnectionVariant).Distinct().ToList());

            return powerCableVariants;
        }

        /// <summary>
        ///  // Validates the Power.VariantPowerCable to a given Technology and if it is detected by a siemens motor
        /// </summary>
        /// <param name="persistedValue">Value to validate</param>
        /// <param name="isSiemens">isSiemensMotor-Information</param>
        /// <param name="technology">Technology</param>
        /// <returns>True if is valid, False if if no matching value is found.</returns>
        public bool IsValueValid4PowerCableVariant(PowerCableVariant? persistedValue, bool isSiemens, Technology? technology)
        {
            //No value - no valid value available
            if (!persistedValue.HasValue) return false;

            // A NONE value is only valid when isSiemens is true or when the filtered datasets
            // contain NONE.
            return this.GetValueList4PowerCableVariant(isSiemens, technology).Contains(persistedValue.Value);
        }

        /// <summary>
        /// Returns the persisted value if it exists in the list, (otherwise) the first valid value, otherwise null.
        /// </summary>
        public PowerCableVariant? GetPersistedOrFirstPowerCableVariant(PowerCableVariant? persistedValue, bool isSiemens, Technology? technology)
        {
            // Get valid list
            var validValues = this.GetValueList4PowerCableVariant(isSiemens, technology);

            // No valid value list
            if (!validValues.Any()) return null;

            // No persisted value
            if (!persistedValue.HasValue) return validValues.First();

            // Persisted value does not exist in valid list
            if (!validValues.Contains(persistedValue.Value)) return validValues.First();

            // The persisted value is returned unchanged only when it is in the list. Otherwise, or
            // when it is null, the first list entry is returned, and null only for an empty list.
            return persistedValue;
        }

        /// <summary>
        /// Gets all valid PowerCableConnector for the given context:
        /// - If selectedVariant isn't valid (e.g. null), the empty list is returned.
        /// - From the DB datasets, the PowerCableConnector depending on motor technology
        /// - From the DB datas, the PowerCableConnector matching to the selectedVariant
        /// </summary>
        public IEnumerable<PowerCableConnector> GetValueList4PowerCableConnector(PowerCableVariant? selectedVariant, Technology? technology)
        {
            // Create empty list, which can not be null !!
            var powerCableConnectors = new List<PowerCableConnector>();

            // No selectedVariant available
            if (!selectedVariant.HasValue) return powerCableConnectors;

            //2. Check if there are valid DBDatasets
            if (this.PowerConnDatasets == null || this.PowerConnDatasets.Count <= 0)
            {
                // An empty list here makes GetPersistedOrFirstPowerCableConnector return null.
                return powerCableConnectors;
            }

            // A NONE variant skips the variant filter, so connectors from all variants for the
            // technology are offered. Order follows the first appearance in the datasets.
            powerCableConnectors = ApplyConditionPowerCableVariant(ApplyConditionMotorTechnology(this.PowerConnDatasets, technology), selectedVariant)
                .Select(ds => ds.ConnectorType).Distinct().ToList();

            // The result depends on the selected variant; after the variant changes, persisted
            // connectors must be checked again.
            return powerCableConnectors;
        }

        /// <summary>
        /// Validates the persisted PowerCableConnector, based on the selected PowerCableVariant and the motorTechnology.
        /// </summary>
        public bool IsValueValid4PowerCableConnector(PowerCableConnector? persistedValue, PowerCableVariant? selectedVariant, Technology? technology)
        {
            // No persisted value
            if (!persistedValue.HasValue) return false;

            // Compare with valid list
            return this.GetValueList4PowerCableConnector(selectedVariant, technology).Contains(persistedValue.Value);
        }

        /// <summary>
        /// Returns the persisted PowerCableConnector value if it exists in the list, (otherwise) the first valid PowerCableConnector value, otherwise null.
        /// </summary>
        public PowerCableConnector? GetPersistedOrFirstPowerCableConnector(PowerCableConnector? persistedValue, PowerCableVariant? selectedVariant, Technology? technology)
        {
            // compute the valid list
            var validValues = this.GetValueList4PowerCableConnector(selectedVariant, technology);

            // No valid value list
            if (!validValues.Any()) return null;

            // No persisted value
            if (!persistedValue.HasValue) return validValues.First();

            // Persisted value does not exist in the valid list
            if (!validValues.Contains(persistedValue.Value)) return validValues.First();

            // Persisted value is within the valid list
            return persistedValue;
        }

        /// <summary>
        /// Gets all valid PowerCableCrossSection for the given context:
        /// - If selectedConnector isn't valid (e.g. null), the empty list is returned.
        /// - From the DB datasets, the PowerCableCrossSection (coresdescription) depending on motor technology
        /// - From the DB datas, the PowerCableCrossSection (coresdescription) matching to the selectedVariant and selectedConnector
        /// </summary>
        public IEnumerable<string> GetValueList4PowerCableCrossSection(PowerCableVariant? selectedVariant, PowerCableConnector? selectedConnector, Technology? technology)
        {
            //0. Empty list, which can not be null !!
            var powerCableCrossSection = new List<string>();

            // 1. No selectedConnector available
            if (!selectedConnector.HasValue) return powerCableCrossSection;

            //2. Check if there are valid DBDatasets
            if (this.PowerConnDatasets == null || this.PowerConnDatasets.Count <= 0)
            {
                // Only the connector is checked for null here; a null variant skips the variant
                // filter in ApplyConditionPowerCableVariant.
                return powerCableCrossSection;
            }

            // Filter order is technology, then variant, then connector. Entries are sorted with
            // CrossSectionComparer, so the first entry, which is also the default pick, is the
            // smallest core count and size. Example: "4x2.5" comes before "4x10" because the sizes
            // are compared as numbers.
            powerCableCrossSection = ApplyConditionPowerCableConnector(
                    ApplyConditionPowerCableVariant(
                        ApplyConditionMotorTechnology(this.PowerConnDatasets, technology), selectedVariant), selectedConnector)
                .Select(ds => ds.CoresDescription).Distinct().OrderBy(x => x, new CrossSectionComparer()).ToList();

            return powerCableCrossSection;
        }

        /// <summary>
        /// Validates the persisted PowerCableCrossSection, based on the context (selectedVariant, selectedConnector, motorTechnology).
        /// </summary>
        public bool IsValueValid4PowerCableCrossSection(string? persistedValue, PowerCableVariant? selectedVariant, PowerCableConnector? selectedConnector, Technology? technology)
        {
            // No persisted value?
            if (string.IsNullOrEmpty(persistedValue)) return false;

            // An empty string is rejected before the lookup, even if the datasets contain an empty
            // CoresDescription. The match is exact and case-sensitive, so "4x2,5" does not match
            // "4x2.5".
            return this.GetValueList4PowerCableCrossSection(selectedVariant, selectedConnector, technology).Contains(persistedValue);
        }

        /// <summary>
        /// Returns the persisted PowerCableCrossSection value if it exists in the list, otherwise the first valid value, otherwise null.
        /// </summary>
        public string? GetPersistedOrFirstPowerCableCrossSection(string? persistedValue, PowerCableVariant? selectedVariant, PowerCableConnector? selectedConnector, Technology? technology)
        {
            // compute the valid list
            var validValues = this.GetValueList4PowerCableCrossSection(selectedVariant, selectedConnector, technology);

            // No valid value list
            if (!validValues.Any()) return null;

            // No persisted value
            if (string.IsNullOrEmpty(persistedValue)) return validValues.First();

            // Persisted value does not exist in the valid list
            if (!validValues.Contains(persistedValue)) return validValues.First();

            // Persisted value is within the valid list
            return persistedValue;
        }

        #endregion Power Connection


        #region Signal Connection

        /// <summary>
        /// Gets all valid SignalType(=EncoderType) for the given context:
        /// - If isSiemes = true, SignalType.OWN (0) is added as item in list.
        /// - From the DB datasets, the SignalType (=EncoderType) depending on motor technology
        /// </summary>
        public IEnumerable<SignalType> GetValueList4SignalType(bool isSiemens, Technology? technology)
        {
            //0. Empty list, which can not be null !!
            var signalTypes = new List<SignalType>();

            //1. Add OWN if isSiemens
            if (isSiemens)
            {
                // OWN is added before the database values, so with isSiemens it is always first
                // and becomes the default pick of GetPersistedOrFirstSignalType.
                signalTypes.Add(SignalType.UseOrderNumber);
            }

            //2. Check if there are valid DBDatasets
            if (this.SignalConnDatasets == null || this.SignalConnDatasets.Count <= 0)
            {
                // With no datasets, the list holds only OWN for a Siemens motor and is empty
                // otherwise.
                return signalTypes;
            }

            // A null technology applies no filter.
            var filteredDataset = ApplyConditionMotorTechnology(this.SignalConnDatasets, technology);

            // Order follows the first appearance in the datasets. An OWN entry in the data would
            // give a duplicate after the added OWN.
            signalTypes.AddRange(
                filteredDataset.Select(ds => ds.EncoderType).Distinct().ToList());

            return signalTypes;
        }

        /// <summary>
        ///  // Validates the Signal.SignalType to a given Technology and if it is detected by a siemens motor
        /// </summary>
        /// <param name="persistedValue">Value to validate</param>
        /// <param name="isSiemens">isSiemensMotor-Information</param>
        /// <param name="technology">Technology</param>
        /// <returns>True if is valid, False if if no matching value is found.</returns>
        public bool IsValueValid4SignalType(SignalType? persistedValue, bool isSiemens, Technology? technology)
        {
            //No value - no valid value available
            if (!persistedValue.HasValue) return false;

            // OWN is only valid when isSiemens is true or when the filtered datasets contain it.
            return this.GetValueList4SignalType(isSiemens, technology).Contains(persistedValue.Value);
        }

        /// <summary>
        /// Returns the persisted value if it exists in the list, (otherwise) the first valid value, otherwise null.
        /// </summary>
        public SignalType? GetPersistedOrFirstSignalType(SignalType? persistedValue, bool isSiemens, Technology? technology)
        {
            // Get valid list
            var validValues = this.GetValueList4SignalType(isSiemens, technology);

            // No valid value list
            if (!validValues.Any()) return null;

            // No persisted value
            if (!persistedValue.HasValue) return validValues.First();

            // Persisted value does not exist in valid list
            if (!validValues.Contains(persistedValue.Value)) return validValues.First();

            // Returns the persisted value when it is in the list, otherwise the first entry;
            // returns null only for an empty list.
            return persistedValue;
        }


        /// <summary>
        /// Gets all valid SignalConnector for the given context:
        /// - If selectedVariant isn't valid (e.g. null), the empty list is returned.
        /// - From the DB datasets, the SignalConnector depending on motor technology
        /// - From the DB datas, the SignalConnector matching to the selectedType (=EncoderType)
        /// </summary>
        public IEnumerable<SignalConnector> GetValueList4SignalConnector(SignalType? selectedType, Technology? technology)
        {
            // Create empty list, which can not be null !!
            var signalConnectors = new List<SignalConnector>();

            // No selectedVariant available
            if (!selectedType.HasValue) return signalConnectors;

            //2. Check if there are valid DBDatasets
            if (this.SignalConnDatasets == null || this.SignalConnDatasets.Count <= 0)
            {
                // Only a null signal type returns an empty list; OWN still yields connectors.
                return signalConnectors;
            }

            // An OWN type skips the encoder filter, so connectors of all encoder types for the
            // technology are offered.
            signalConnectors = ApplyConditionSignalType(ApplyConditionMotorTechnology(this.SignalConnDatasets, technology), selectedType)
                .Select(ds => ds.ConnectorType).Distinct().ToList();

            // Unsorted; the order follows the datasets.
            return signalConnectors;
        }

        /// <summary>
        /// Validates the persisted SignalConnector, based on the selected SignalType (=EncoderType) and the motorTechnology.
        /// </summary>
        public bool IsValueValid4SignalConnector(SignalConnector? persistedValue, SignalType? selectedType, Technology? technology)
        {
            // No persisted value
            if (!persistedValue.HasValue) return false;

            // Compare with valid list
            return this.GetValueList4SignalConnector(selectedType, technology).Contains(persistedValue.Value);
        }

        /// <summary>
        /// Returns the persisted SignalConnector value if it exists in the list, (otherwise) the first valid SignalConnector value, otherwise null.
        /// </summary>
        public SignalConnector? GetPersistedOrFirstSignalConnector(SignalConnector? persistedValue, SignalType? selectedType, Technology? technology)
        {
            // compute the valid list
            var validValues = this.GetValueList4SignalConnector(selectedType, technology);

            // No valid value list
            if (!validValues.Any()) return null;

            // No persisted value
            if (!persistedValue.HasValue) return validValues.First();

            // Persisted value does not exist in the valid list
            if (!validValues.Contains(persistedValue.Value)) return validValues.First();

            // Persisted value is within the valid list
            return persistedValue;
        }

        #endregion Signal Connection


        #region Apply conditions in Dataseries

        /// <summary>
        /// Filters the given dataset based on the selected technology from the database.
        /// </summary>
        /// <param name="inputDataset">Dataset to filter</param>
        /// <param name="technology">Selected motor technology</param>
        /// <returns>Filtered dataset based on technology from database</returns>
        private static IEnumerable<OrderNumbers4PowerConn> ApplyConditionMotorTechnology(IEnumerable<OrderNumbers4PowerConn> inputDataset, Technology? technology)
        {
            // Null means no technology was selected, and the input is returned unfiltered rather
            // than empty.
            if (technology.HasValue)
            {
                // This is a lifted nullable comparison. The Where is deferred, so it runs each
                // time the result is enumerated.
                return inputDataset.Where(ds => ds.MotorType == technology);
            }

            return inputDataset;
        }

        /// <summary>
        /// Filters the given dataset based on the selected technology from the database.
        /// </summary>
        /// <param name="inputDataset">Dataset to filter</param>
        /// <param name="selectedTechnology">Selected motor selectedTechnology</param>
        /// <returns>Filtered dataset based on selectedTechnology from database</returns>
        private static IEnumerable<OrderNumbers4SignalConn> ApplyConditionMotorTechnology(IEnumerable<OrderNumbers4SignalConn> inputDataset, Technology? selectedTechnology)
        {
            // Same rule as the power overload: null technology applies no filter.
            if (selectedTechnology.HasValue)
            {
                return inputDataset.Where(ds => ds.MotorType == selectedTechnology);
            }

            return inputDataset;
        }


        /// <summary>
        /// Filters the given dataset based on the selected variant from the database.
        /// </summary>
        /// <param name="inputDataset">Dataset to filter</param>
        /// <param name="selectedVariant">Selected variant</param>
        /// <returns>Filtered dataset based on selected variant from database</returns>
        private static IEnumerable<OrderNumbers4PowerConn> ApplyConditionPowerCableVariant(IEnumerable<OrderNumbers4PowerConn> inputDataset, PowerCableVariant? selectedVariant)
        {
            // Both null and NONE disable the filter, because no dataset is meant to be keyed by
            // NONE.
            if (selectedVariant.HasValue && selectedVariant != PowerCableVariant.NONE)
            {
                // as no valid variant is NONE
                return inputDataset.Where(ds => ds.ConnectionVariant == selectedVariant);
            }

            return inputDataset;
        }

        /// <summary>
        /// Filters the given dataset based on the selected connector from the database.
        /// </summary>
        /// <param name="inputDataset">Dataset to filter</param>
        /// <param name="selectedConnector">Selected connector</param>
        /// <returns>Filtered dataset based on selected connector from database</returns>
        private static IEnumerable<OrderNumbers4PowerConn> ApplyConditionPowerCableConnector(IEnumerable<OrderNumbers4PowerConn> inputDataset, PowerCableConnector? selectedConnector)
        {
            // A null connector applies no filter.
            if (selectedConnector.HasValue)
            {
                return inputDataset.Where(ds => ds.ConnectorType == selectedConnector);
            }

            return inputDataset;
        }

        /// <summary>
        /// Filters the given dataset based on the selected SignalType (=EncoderType) from the database.
        /// </summary>
        /// <param name="inputDataset">Dataset to filter</param>
        /// <param name="selectedSignalType">Selected selectedSignalType</param>
        /// <returns>Filtered dataset based on selectedSignalType from database</returns>
        private static IEnumerable<OrderNumbers4SignalConn> ApplyConditionSignalType(IEnumerable<OrderNumbers4SignalConn> inputDataset, SignalType? selectedSignalType)
        {
            // Both null and OWN disable the encoder filter.
            if (selectedSignalType.HasValue && selectedSignalType != SignalType.UseOrderNumber)
            {
                // as no valid variant is OWN
                return inputDataset.Where(ds => ds.EncoderType == selectedSignalType);
            }

            return inputDataset;
        }

        #endregion Apply conditions in Dataseries


        #region Validate complete connection

        /// <summary>
        /// Checks if all values (power and signal) are in their own valid value-lists/range
        /// </summary>
        /// <param name="featureInfo">ActiveFeatureinfo. Not supporting a feature means, that there is no need to check valid list</param>
        public bool AreAllValuesValid(ActiveFeatureInfo? featureInfo, AlienMotorConnectionData? connectionData, bool isSiemens, Technology? technology)
        {
            // 1. Check power connection values
            if (featureInfo?.IsPowerConnFeatureActive() == true)
            {
                // a) Check PowerCableVariant
                if (!this.IsValueValid4PowerCableVariant(connectionData?.PowerCableVariant, isSiemens, technology))
                {
                    // Returns at the first invalid field. A null featureInfo or a null
                    // connectionData with the feature active fails here, because a null value is
                    // never valid.
                    return false;
                }

                // b) Check PowerCableConnector
                if (connectionData?.PowerCableVariant != PowerCableVariant.NONE)
                {
                    // This runs for every value except NONE, including null, though a null variant
                    // has already failed above. With NONE, the connector and the cross-section are
                    // not checked at all.
                    if (!this.IsValueValid4PowerCableConnector(
                        connectionData?.PowerCableConnector, connectionData?.PowerCableVariant, technology))
                    {
                        // The connector is validated against the persisted variant, not against a
                        // corrected one.
                        return false;
                    }


                    // c) Check PowerCableCrossSection
                    if (!this.IsValueValid4PowerCableCrossSection(connectionData?.PowerCableCrossSection,
                        connectionData?.PowerCableVariant, connectionData?.PowerCableConnector, technology))
                    {
                        // The cross-section depends on both the persisted variant and the
                        // persisted connector.
                        return false;
                    }
                }
            }


            // 2. Check signal connection values
            if (featureInfo?.IsSignalConnFeatureActive() == true)
            {

                // d) Check SignalType
                if (!this.IsValueValid4SignalType(connectionData?.SignalType, isSiemens, technology))
                {
                    // A null featureInfo counts as inactive, so the signal checks are skipped.
                    return false;
                }

                // e) Check SignalConnector
                if (connectionData?.SignalType != SignalType.UseOrderNumber)
                {
                    // With OWN, the persisted signal connector is not checked.
                    if (!this.IsValueValid4SignalConnector(
                        connectionData?.SignalConnector, connectionData?.SignalType, technology))
                    {
                        // Reaching this line means the signal type was valid and was not OWN.
                        return false;
                    }
                }
            }

            // ... finally
            return true;
        }
        #endregion

    }
}
