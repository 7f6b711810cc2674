using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Shared.Cable.DomainModel;
using Shared.Cable.DomainServices.CableGeneralDataProvider;
using Shared.Common.DomainModel.Commons.Enums;
using Siemens.Sizer.Significance;

namespace Shared.Cable.DomainServices
{
    /// <summary>Helper class encapsulating the logic for summing up the lengths of all selected connections.</summary>
    public class SelectedLengthsAccumulator
    {
        /// <remarks>
        /// Should only be passed <see cref="ICableGeneralDataProvider"/> instances which implement a cache mechanism for reducing 
        /// the number of database calls, otherwise getting the general cable data may take long, especially so if there are many (10+)
        /// extensions present.<br /><br />
        /// Therefore we always recommend to use an instance of type <see cref="CableGeneralDataProviderWithAwesomeCache"/>.
        /// </remarks>
        public SelectedLengthsAccumulator(ICableGeneralDataProvider generalDataProvider,
                                          double offsetPerCableExtension)
        {
            // The provider is stored without a null check, so a null provider fails only when a
            // length is first looked up.
            GeneralDataProvider = generalDataProvider;
            OffsetPerCableExtension = offsetPerCableExtension;
        }

        public ICableGeneralDataProvider GeneralDataProvider { get; }

        public double OffsetPerCableExtension { get; }

        /// <summary>
        /// Determines all the connection parts (base cable, extensions, adapters) which have a selection and sums up their respective lengths.
        /// <para/>
        /// Adds the offsets of extensions and adapter to the cable lengths details, only if those extensions and adapter are really selected.<br />
        /// (This offset is to add extra length, regardless of the extension length, like cable to put away in the conversion cabinet).
        /// </summary>
        /// <param name="connectionLengthInfos">The connection length infos aggregating the connection part length infos.</param>
        /// <param name="cableLengthsDetails">Gets the details of the cable lengths, the extensions are only included if selected.
        /// Also includes the adapter cable length, if selected.</param>
        /// <returns>Sum of lengths (of base and selected extensions and adapter) and number of selected extensions and adapter.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="cableLengthsDetails"/> is null.</exception>
        public (double sumUpLength, int numberOfSelectedCables) SumUpSelectedLengths(ConnectionLengthInfos connectionLengthInfos, 
                                                                                     [DisallowNull] List<(CableVariant cableVariant, SZDouble length)> cableLengthsDetails)
        {
            // Entries are appended to the caller's list and never cleared, so calling this twice
            // with the same list duplicates the details.
            if (cableLengthsDetails == null) { throw new ArgumentNullException(nameof(cableLengthsDetails)); }
            double lengthSum = 0.0;
            int selectedCables = 0;

            // The base cable adds its length but is not counted in numberOfSelectedCables; only
            // extensions and the adapter are counted.
            if (connectionLengthInfos.BasicCable.IsConnectionSelected)
            {
                SZDouble baseCableLength = GetBaseCableLength(connectionLengthInfos.BasicCable);
                cableLengthsDetails.Add((CableVariant.BasicCable, baseCableLength));
                // Assignment rather than +=, which is safe only because this is the first
                // contribution to the sum.
                lengthSum = baseCableLength.Value;
            }

            // Each extension counts only if the segmentation type allows that many extensions; a
            // selected third extension is skipped when ExtensionCount() is 2.
            if (connectionLengthInfos.SegmentationType.ExtensionCount() >= 1 &&
                connectionLengthInfos.FirstExtension.IsConnectionSelected)
            {
                selectedCables++;
                // The safety offset is written into the details list but not added to lengthSum,
                // so the returned sum holds cable lengths only. For example, a base of 10 m plus
                // one 5 m extension with an offset of 1 gives a sum of 15 and four detail entries.
                lengthSum += AddSelectedExtensionLength(connectionLengthInfos.FirstExtension, 
                                                        CableVariant.FirstExtensionCable, cableLengthsDetails, OffsetPerCableExtension);
            }

            if (connectionLengthInfos.SegmentationType.ExtensionCount() >= 2 && 
                connectionLengthInfos.SecondExtension.IsConnectionSelected)
            {
                selectedCables++;
                lengthSum += AddSelectedExtensionLength(connectionLengthInfos.SecondExtension, 
                                                        CableVariant.SecondExtensionCable, cableLengthsDetails, OffsetPerCableExtension);
            }

            if (connectionLengthInfos.SegmentationType.ExtensionCount() >= 3 &&
                connectionLengthInfos.ThirdExtension.IsConnectionSelected)
            {
                selectedCables++;
                lengthSum += AddSelectedExtensionLength(connectionLengthInfos.ThirdExtension, 
                                                        CableVariant.ThirdExtensionCable, cableLengthsDetails, OffsetPerCableExtension);
            }

            // The adapter uses the same per-extension offset as the extensions.
            if (connectionLengthInfos.SegmentationType.HasAdapterCable() &&
                connectionLengthInfos.AdapterCable.IsConnectionSelected)
            {
                selectedCables++;
                lengthSum += AddSelectedAdapterLength(connectionLengthInfos.AdapterCable, cableLengthsDetails, OffsetPerCableExtension);
            }

            return (lengthSum, selectedCables);
        }

        /// <summary>Add the length of an adapter (which is a type of extension) to the list of cables included in a lengths sum up.</summary>
        private double AddSelectedAdapterLength(ConnectionPartLengthInfo connectionPartLengthInfo, 
                                                [DisallowNull] List<(CableVariant cableVariant, SZDouble length)> cableLengthsDetails, 
                                                double offsetPerCableExtension)
        {
            if (cableLengthsDetails == null) { throw new ArgumentNullException(nameof(cableLengthsDetails)); }
            // The offset entry is recorded only when it is strictly positive, so zero or negative
            // offsets add no SafetyOffset row.
            if (Compare.Double.IsGreater(offsetPerCableExtension, 0.0))
            {
                // The offset row is added before the adapter row, which keeps each offset directly
                // ahead of the cable it belongs to.
                cableLengthsDetails.Add((CableVariant.ConnectionPointCompensation, new SZDouble(offsetPerCableExtension)));
            }
            SZDouble adapterLength = GetAdapterCableLength(connectionPartLengthInfo);
            cableLengthsDetails.Add((CableVariant.AdapterCable, adapterLength));
            return adapterLength.Value;
        }

        /// <summary>Add the length of an extension to the list of cables included in a lengths sum up.</summary>
        private double AddSelectedExtensionLength(ConnectionPartLengthInfo connectionPartLengthInfo, 
                                                  CableVariant cableVariant, 
                                                  [DisallowNull] List<(CableVariant cableVariant, SZDouble length)> cableLengthsDetails, 
                                                  double offsetPerCableExtension)
        {
            if (cableLengthsDetails == null) { throw new ArgumentNullException(nameof(cableLengthsDetails)); }
            // Same rule as for the adapter: a strictly positive offset goes in before the
            // extension entry and is not included in the returned length.
            if (Compare.Double.IsGreater(offsetPerCableExtension, 0.0))
            {
                cableLengthsDetails.Add((CableVariant.ConnectionPointCompensation, new SZDouble(offsetPerCableExtension)));
            }
            SZDouble extensionLength = GetExtensionCableLength(connectionPartLengthInfo);
            cableLengthsDetails.Add((cableVariant, extensionLength));
            return extensionLength.Value;
        }

        /// <summary>Gets the adapter cable length for a particular connection part length info. <br />
        /// Take the length from the encoded length at the end of the cable order number. This ensures that the adapter cable length is (at least)
        /// equal to the required distance between 2 connectors, where the adapter cable is in-between.</summary>
        internal SZDouble GetAdapterCableLength(ConnectionPartLengthInfo info)
        {
            CableGeneralData adapterCableGeneralData = GeneralDataProvider.GetAdapterCableGeneralData(info.CableOrderNumber);
            return GetCableLengthFromData(info, adapterCableGeneralData);
        }

        /// <summary>Gets the base cable length for a particular connection part length info. <br />
        /// Take the length from the encoded length at the end of the cable order number. This ensures that the base cable length matches exactly
        /// the required distance in the overall connection (matching from motor to converter), without unit of measure conversions.</summary>
        internal SZDouble GetBaseCableLength(ConnectionPartLengthInfo info)
        {
            CableGeneralData baseCableGeneralData = GeneralDataProvider.GetBaseCableGeneralData(info.CableOrderNumber);
            return GetCableLengthFromData(info, baseCableGeneralData);
        }

        /// <summary>Gets the extension length for a particular connection part length info. <br />
        /// Take the length from the encoded length at the end of the cable order number. This ensures that adding extension cables to the base 
        /// cable length exactly corresponds with the required distance in the overall connection (matching from motor to converter), without unit 
        /// of measure conversions.</summary>
        internal SZDouble GetExtensionCableLength(ConnectionPartLengthInfo info)
        {
            CableGeneralData extensionCableGeneralData = GeneralDataProvider.GetExtensionCableGeneralData(info.CableOrderNumber);
            return GetCableLengthFromData(info, extensionCableGeneralData);
        }

        /// <summary>Gets the cable length of a cable.</summary>
        /// <param name="info">The length info of the connection (where also the order number string is contained).</param>
        /// <param name="cable">The general data of the cable (adapter, base or extension), which can be null (then is handled).</param>
        internal SZDouble GetCableLengthFromData(ConnectionPartLengthInfo info, CableGeneralData cable)
        {
            // Length priority: missing data, then drum, then fixed length, then decoded order
            // number, then required minimum; missing values resolve to 0.0.
            if (cable == null) 
            {
                // handle unlikely situation where there is a connection in the data, but no general cable data, this shouldn't be the case on the database, 
                // but if it does happen, then take the value from "RequiredMinimumLength" or zero if null
                return info.RequiredMinimumLength ?? new SZDouble(0.0);
            }
            // The drum check has to come before the fixed-length and decode steps, because
            // decoding a drum order number would give 0.
            if (cable.IsCableDrum)
            {
                // take required minimum length, as for drums the length in the encoded code ("-KZ66s66stFIx") is always 0
                return info.RequiredMinimumLength ?? new SZDouble(0.0);
            }
            if (cable.FixLength != null)
            {
                // take the length as set in the data
                return cable.FixLength.Value;
            }

            // there is no length in the data for this cable, so it has the length from the "MinimumLength=0xxxxm" encoding
            if (!string.IsNullOrEmpty(info.CableOrderNumber) &&
                CableLengthCoder.TryDecodeLength(info.CableOrderNumber, out double lengthFromEncoding))
            {
                // A decoded length is built with the extra byte argument 4, while the other
                // branches use the single-argument SZDouble constructor.
                return new SZDouble(lengthFromEncoding, (byte)4);
            }

            // handle fallback length if the min length cannot be decoded
            return info.RequiredMinimumLength ?? new SZDouble(0.0);
        }
    }
}
