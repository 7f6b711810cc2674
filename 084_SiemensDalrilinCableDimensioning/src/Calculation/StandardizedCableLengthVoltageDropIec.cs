/*
 * Looks up a standardized cable length for IEC voltage-drop checks from tables keyed by
 * cross-section, conductor material, insulation material and cable arrangement. GetCableLength
 * turns the cross-section into a table index, rounding a non-standard size down to the next
 * smaller standard size. It then rejects unresolved or None inputs and hands the index to
 * GetResult. GetResult picks the PVC or VPE dictionary and reads the entry. Both dictionaries are
 * built once during type initialization from the static arrays and are only read afterwards. A
 * negative entry or an unusable size ends in VoltageDropException.
 */
using System.Globalization;
using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CableDimensioning.Common.Exceptions;
using Siemens.Dalrilin.CableDimensioning.Logger;

namespace Siemens.Dalrilin.CableDimensioning.Calculation
{
	// ReSharper disable once InconsistentNaming
	/// <summary>
	/// Helper class to calculate the standardized cable length
	/// </summary>
	public static class StandardizedCableLengthVoltageDropIec
	{
		#region private member variables

		/// <summary>
		/// Standard cross-sections in ascending order, which the round-down search in
		/// GetCableLength relies on. Every length array below is read at the same index as this
		/// list, so adding a size means inserting a value at the matching position in each array.
		/// </summary>
		private static readonly List<double> m_CableCrossSections = new List<double> { 1.5, 2.5, 4, 6, 10, 16, 25, 35, 50, 70, 95, 120, 150, 185, 240, 300, 400, 500 };

		#region PVC

		/// <summary>
		/// Copper tables for PVC insulation. The multi-conductor array serves both
		/// MultiConductorCableTypeA and MultiConductorCableTypeB. Its last entry, for 500, is -1.0,
		/// which GetResult rejects with VoltageDropException.
		/// </summary>
		private static readonly double[] m_MultiConductor_TypeAB_Copper_PVC = { 0.4, 0.6, 1.0, 1.5, 2.6, 4.1, 6.6, 9.1, 12.2, 17.4, 23.6, 28.9, 34.3, 40.4, 48.1, 53.9, 60.2, -1.0 };
		private static readonly double[] m_Bundled_TypeA_Copper_PVC = { 0.4, 0.6, 1.0, 1.5, 2.6, 4.1, 6.5, 9, 12.1, 17.2, 23.3, 28.4, 33.3, 39.1, 46.3, 52.6, 57.7, 62.2 };
		private static readonly double[] m_Bundled_TypeB_Copper_PVC = { 0.4, 0.6, 1.0, 1.5, 2.6, 4.1, 6.5, 9, 12.1, 17.1, 23.0, 27.9, 32.6, 38.0, 44.5, 50.1, 54.4, 58.1 };
		private static readonly double[] m_InRowWithoutSpace_Copper_PVC = { 0.4, 0.6, 1.0, 1.5, 2.6, 4.1, 6.5, 9, 12.1, 17.0, 22.7, 27.5, 31.9, 36.9, 42.8, 47.7, 51.3, 54.5 };
		private static readonly double[] m_InRowWithSpace_Copper_PVC = { 0.4, 0.6, 1.0, 1.5, 2.6, 4.1, 6.5, 8.9, 11.8, 16.3, 21.0, 24.6, 27.6, 30.7, 33.9, 36.4, 38.0, 39.3 };

		#endregion

		#region VPE

		/// <summary>
		/// Copper tables for the VPE dictionary, which GetResult uses for XLPE and EPR insulation;
		/// same layout and the same -1.0 last multi-conductor entry as the PVC set.
		/// </summary>
		private static readonly double[] m_MultiConductor_TypeAB_Copper_VPE = { 0.3, 0.6, 0.9, 1.4, 2.4, 3.9, 6.2, 8.5, 11.5, 16.4, 22.3, 27.4, 32.7, 38.8, 46.5, 52.5, 59.0, -1.0 };
		private static readonly double[] m_Bundled_TypeA_Copper_VPE = { 0.3, 0.6, 0.9, 1.4, 2.4, 3.9, 6.1, 8.5, 11.4, 16.3, 22.0, 27.0, 31.9, 37.7, 44.9, 51.3, 56.6, 61.4 };
		private static readonly double[] m_Bundled_TypeB_Copper_VPE = { 0.3, 0.6, 0.9, 1.4, 2.4, 3.9, 6.1, 8.5, 11.4, 16.2, 21.8, 26.6, 31.2, 36.6, 43.3, 48.9, 53.5, 57.5 };
		private static readonly double[] m_InRowWithoutSpace_Copper_VPE = { 0.3, 0.6, 0.9, 1.4, 2.4, 3.9, 6.1, 8.5, 11.4, 16.1, 21.6, 26.2, 30.6, 35.6, 41.7, 46.7, 50.6, 54.0 };
		private static readonly double[] m_InRowWithSpace_Copper_VPE = { 0.3, 0.6, 0.9, 1.4, 2.4, 3.9, 6.1, 8.4, 11.1, 15.5, 20.1, 23.7, 26.8, 30.0, 33.4, 36.0, 37.7, 39.1 };

		#endregion

		#region PVC

		/// <summary>
		/// Aluminium tables for PVC insulation, indexed like m_CableCrossSections.
		/// </summary>
		private static readonly double[] m_MultiConductor_TypeAB_Alu_PVC = { 0.2, 0.4, 0.6, 0.9, 1.5, 2.5, 4.0, 5.5, 7.4, 10.7, 14.7, 18.3, 22.2, 27.1, 33.9, 40.1, 47.2, -1.0 };
		private static readonly double[] m_Bundled_TypeA_Alu_PVC = { 0.2, 0.4, 0.6, 0.9, 1.5, 2.5, 3.9, 5.5, 7.4, 10.6, 14.6, 18.2, 21.9, 26.8, 33.4, 39.6, 46.3, 52.8 };
		private static readonly double[] m_Bundled_TypeB_Alu_PVC = { 0.2, 0.4, 0.6, 0.9, 1.5, 2.5, 3.9, 5.5, 7.4, 10.6, 14.5, 18.1, 21.7, 26.4, 32.7, 38.5, 44.5, 50.3 };
		private static readonly double[] m_InRowWithoutSpace_Alu_PVC = { 0.2, 0.4, 0.6, 0.9, 1.5, 2.5, 3.9, 5.5, 7.4, 10.6, 14.5, 18, 21.5, 26, 32, 37.4, 42.8, 47.9 };
		private static readonly double[] m_InRowWithSpace_Alu_PVC = { 0.2, 0.4, 0.6, 0.9, 1.5, 2.5, 3.9, 5.4, 7.3, 10.4, 14.0, 17.1, 20.0, 23.6, 27.8, 31.2, 34.2, 36.6 };

		#endregion

		#region VPE

		/// <summary>
		/// Aluminium tables for the VPE dictionary, indexed like m_CableCrossSections.
		/// </summary>
		private static readonly double[] m_MultiConductor_TypeAB_Alu_VPE = { 0.2, 0.4, 0.6, 0.9, 1.4, 2.3, 3.7, 5.1, 6.9, 10.0, 13.8, 17.3, 20.9, 25.7, 32.3, 38.4, 45.6, -1.0 };
		private static readonly double[] m_Bundled_TypeA_Alu_VPE = { 0.2, 0.4, 0.6, 0.9, 1.4, 2.3, 3.7, 5.1, 6.9, 10.0, 13.7, 17.2, 20.7, 25.4, 31.9, 38.0, 44.8, 51.5 };
		private static readonly double[] m_Bundled_TypeB_Alu_VPE = { 0.2, 0.4, 0.6, 0.9, 1.4, 2.3, 3.7, 5.1, 6.9, 10.0, 13.7, 17.1, 20.5, 25.1, 31.3, 37.0, 43.2, 49.1 };
		private static readonly double[] m_InRowWithoutSpace_Alu_VPE = { 0.2, 0.4, 0.6, 0.9, 1.4, 2.3, 3.7, 5.1, 6.9, 10.0, 13.6, 17.0, 20.4, 24.8, 30.6, 36.0, 41.6, 46.9 };
		private static readonly double[] m_InRowWithSpace_Alu_VPE = { 0.2, 0.4, 0.6, 0.9, 1.4, 2.3, 3.7, 5.1, 6.9, 9.8, 13.2, 16.2, 19.1, 22.6, 26.9, 30.4, 33.6, 36.2 };

		#endregion

		/// <summary>
		/// Static field initializers run in textual order, so these two fields must stay below the
		/// arrays they reference; placed above them, the dictionaries would capture null arrays.
		/// </summary>
		private static readonly Dictionary<ConductorMaterial, Dictionary<CableTypeForVoltageDrop, double[]>> m_CableLengthsDictionaryPVC = InitializePvcDictionary();

		private static readonly Dictionary<ConductorMaterial, Dictionary<CableTypeForVoltageDrop, double[]>> m_CableLengthsDictionaryVPE = InitializeVpeDictionary();

		#endregion

		#region Public method

		/// <summary>
		/// Gets the standardized cable length
		/// </summary>
		/// <param name="crossSection">Cross section</param>
		/// <param name="logger">The <see cref="ICableDimensioningLogger"/></param>
		/// <param name="conductorMaterial">Conductor material</param>
		/// <param name="isolationMat">Isolation Material</param>
		/// <param name="cableTypeForVoltageDrop">Cable type</param>
		/// <returns>cable length in m</returns>
		/// <exception cref="VoltageDropException">
		/// Thrown when an voltage drop exception occurs. <see cref="VoltageDropException"/>
		/// </exception>
		public static double GetCableLength(double crossSection, ICableDimensioningLogger logger = null, ConductorMaterial conductorMaterial = ConductorMaterial.Copper, IsolationMaterial isolationMat = IsolationMaterial.PVC,
			CableTypeForVoltageDrop cableTypeForVoltageDrop = CableTypeForVoltageDrop.MultiConductorCableTypeA)
		{
			// The cross-section is formatted with InvariantCulture so the logged decimal separator
			// does not depend on the current culture.
			CableDimHelper.CreateLogEntry(logger, new LogMessageArgs(LogMessageType.Info, typeof(StandardizedCableLengthVoltageDropIec),
				"GetCableLength: " + crossSection.ToString(CultureInfo.InvariantCulture) + " " + conductorMaterial.ToString() + " " + isolationMat.ToString() + " " + cableTypeForVoltageDrop));

			// Exact match first; List.IndexOf compares doubles by equality, so 2.5 finds index 1
			// but a value such as 2.4999 does not.
			var responsibleIndex = m_CableCrossSections.IndexOf(crossSection);
			if (responsibleIndex < 0)
			{
				CableDimHelper.CreateLogEntry(logger, new LogMessageArgs(LogMessageType.Info, typeof(StandardizedCableLengthVoltageDropIec), "no standard crosssection found for: " + crossSection.ToString()));
				// Rounds down to the next smaller standard size: FindIndex returns the first size
				// not smaller than the input, and one step back is the size below it. Example: 3.0
				// gives 4 at index 2, so index 1 (2.5) is used. Below 1.5 this yields 0 - 1 = -1;
				// above 500 FindIndex returns -1 and the result is -2; both fail the next check.
				responsibleIndex = m_CableCrossSections.FindIndex(value => crossSection <= value) - 1;
			}

			// Rejects an unresolved index and any None value before any dictionary access, so all
			// these cases raise the same VoltageDropException after an error log entry.
			if (responsibleIndex < 0 || conductorMaterial == ConductorMaterial.None || isolationMat == IsolationMaterial.None || cableTypeForVoltageDrop == CableTypeForVoltageDrop.None)
			{
				CableDimHelper.CreateLogEntry(logger, new LogMessageArgs(LogMessageType.Error, typeof(StandardizedCableLengthVoltageDropIec), "Input Parameters are null/none"));
				throw new VoltageDropException("Input Parameters are null/none");
			}

			var result = GetResult(logger, conductorMaterial, isolationMat, cableTypeForVoltageDrop, responsibleIndex);

			return result;
		}

		#endregion

		#region Privat method

		/// <summary>
		/// Reads the value by insulation, then conductor material, then cable type, then index.
		/// Only Copper and Alu are keys at the material level. An insulation value other than PVC,
		/// XLPE or EPR yields -1.0 and therefore the exception below.
		/// </summary>
		private static double GetResult(ICableDimensioningLogger logger, ConductorMaterial conductorMaterial, IsolationMaterial isolationMat, CableTypeForVoltageDrop cableTypeForVoltageDrop, int index)
		{
			var iadmTmp =
				isolationMat switch
				{
					IsolationMaterial.PVC => m_CableLengthsDictionaryPVC[conductorMaterial][cableTypeForVoltageDrop][index],
					IsolationMaterial.XLPE or IsolationMaterial.EPR => m_CableLengthsDictionaryVPE[conductorMaterial][cableTypeForVoltageDrop][index],
					_ => -1.0,
				};

			CableDimHelper.CreateLogEntry(logger, new LogMessageArgs(LogMessageType.Info, typeof(StandardizedCableLengthVoltageDropIec), "Iadm: " + iadmTmp.ToString(CultureInfo.InvariantCulture)));

			// A negative value, whether from a -1.0 table entry or the default switch arm, means
			// no length exists for this combination.
			if (Math.Sign(iadmTmp) < 0)
			{
				throw new VoltageDropException("No Iadm could be found for this combination of parameters");
			}

			return iadmTmp;
		}

		/// <summary>
		/// Maps material and cable type to the PVC arrays. MultiConductorCableTypeA and
		/// MultiConductorCableTypeB share one array. None has no key because GetCableLength rejects
		/// it before any lookup.
		/// </summary>
		private static Dictionary<ConductorMaterial, Dictionary<CableTypeForVoltageDrop, double[]>> InitializePvcDictionary()
		{
			var copper = new Dictionary<CableTypeForVoltageDrop, double[]>
			{
				[CableTypeForVoltageDrop.MultiConductorCableTypeA] = m_MultiConductor_TypeAB_Copper_PVC,
				[CableTypeForVoltageDrop.MultiConductorCableTypeB] = m_MultiConductor_TypeAB_Copper_PVC,
				[CableTypeForVoltageDrop.BundledTypeA] = m_Bundled_TypeA_Copper_PVC,
				[CableTypeForVoltageDrop.BundledTypeB] = m_Bundled_TypeB_Copper_PVC,
				[CableTypeForVoltageDrop.InRowWithoutSpace] = m_InRowWithoutSpace_Copper_PVC,
				[CableTypeForVoltageDrop.InRowWithSpace] = m_InRowWithSpace_Copper_PVC
			};

			var alu = new Dictionary<CableTypeForVoltageDrop, double[]>
			{
				[CableTypeForVoltageDrop.MultiConductorCableTypeA] = m_MultiConductor_TypeAB_Alu_PVC,
				[CableTypeForVoltageDrop.MultiConductorCableTypeB] = m_MultiConductor_TypeAB_Alu_PVC,
				[CableTypeForVoltageDrop.BundledTypeA] = m_Bundled_TypeA_Alu_PVC,
				[CableTypeForVoltageDrop.BundledTypeB] = m_Bundled_TypeB_Alu_PVC,
				[CableTypeForVoltageDrop.InRowWithoutSpace] = m_InRowWithoutSpace_Alu_PVC,
				[CableTypeForVoltageDrop.InRowWithSpace] = m_InRowWithSpace_Alu_PVC
			};

			return new Dictionary<ConductorMaterial, Dictionary<CableTypeForVoltageDrop, double[]>>
			{
				[ConductorMaterial.Copper] = copper,
				[ConductorMaterial.Alu] = alu
			};
		}

		/// <summary>
		/// Same shape as InitializePvcDictionary, but over the VPE arrays that GetResult uses for
		/// XLPE and EPR.
		/// </summary>
		private static Dictionary<ConductorMaterial, Dictionary<CableTypeForVoltageDrop, double[]>> InitializeVpeDictionary()
		{
			var copper = new Dictionary<CableTypeForVoltageDrop, double[]>
			{
				[CableTypeForVoltageDrop.MultiConductorCableTypeA] = m_MultiConductor_TypeAB_Copper_VPE,
				[CableTypeForVoltageDrop.MultiConductorCableTypeB] = m_MultiConductor_TypeAB_Copper_VPE,
				[CableTypeForVoltageDrop.BundledTypeA] = m_Bundled_TypeA_Copper_VPE,
				[CableTypeForVoltageDrop.BundledTypeB] = m_Bundled_TypeB_Copper_VPE,
				[CableTypeForVoltageDrop.InRowWithoutSpace] = m_InRowWithoutSpace_Copper_VPE,
				[CableTypeForVoltageDrop.InRowWithSpace] = m_InRowWithSpace_Copper_VPE
			};

			var alu = new Dictionary<CableTypeForVoltageDrop, double[]>
			{
				[CableTypeForVoltageDrop.MultiConductorCableTypeA] = m_MultiConductor_TypeAB_Alu_VPE,
				[CableTypeForVoltageDrop.MultiConductorCableTypeB] = m_MultiConductor_TypeAB_Alu_VPE,
				[CableTypeForVoltageDrop.BundledTypeA] = m_Bundled_TypeA_Alu_VPE,
				[CableTypeForVoltageDrop.BundledTypeB] = m_Bundled_TypeB_Alu_VPE,
				[CableTypeForVoltageDrop.InRowWithoutSpace] = m_InRowWithoutSpace_Alu_VPE,
				[CableTypeForVoltageDrop.InRowWithSpace] = m_InRowWithSpace_Alu_VPE
			};

			return new Dictionary<ConductorMaterial, Dictionary<CableTypeForVoltageDrop, double[]>>
			{
				[ConductorMaterial.Copper] = copper,
				[ConductorMaterial.Alu] = alu
			};
		}

		#endregion
	}
}
