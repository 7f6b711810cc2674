/*
 * Checks whether a cable run stays within the admissible voltage drop by computing a maximum
 * admissible length and comparing it with the actual cable length. Both Calculate overloads route
 * into CalculateInternal; the one without a logger passes null. CalculateInternal chooses a cable
 * type from the installation method and fetches a standardized length from
 * StandardizedCableLengthVoltageDropIec. It scales that length by the arguments and returns it in
 * a VoltageDropResultIec together with a validity flag.
 */
using System.Globalization;
using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CableDimensioning.Logger;

namespace Siemens.Dalrilin.CableDimensioning.Calculation
{
	/// <summary>
	/// Calculation class for Iec voltage drops
	/// </summary>
	public static class VoltageDropIec
	{
		#region Definitions

		/// <summary>
		/// Namespace of for VoltageDropIec
		/// </summary>
		private const string m_Namespace = "Siemens.Dalrilin.CableDimensioning.Calculation.VoltageDropIec";

		#endregion

		#region Public methods

		/// <summary>
		/// Calculates max cable length
		/// </summary>
		/// <param name="args">Arguments required to calculate max cable length</param>
		/// <param name="logger">Reference to <see cref="ICableDimensioningLogger"/> object.</param>
		/// <returns>VoltageDropResultIec</returns>
		public static VoltageDropResultIec Calculate(VoltageDropArgsIec args, ICableDimensioningLogger logger)
		{
			return CalculateInternal(args, logger);
		}

		/// <summary>
		/// Calculates max cable length
		/// </summary>
		/// <param name="args">Arguments required to calculate max cable length</param>
		/// <returns>VoltageDropResultIec</returns>
		public static VoltageDropResultIec Calculate(VoltageDropArgsIec args)
		{
			return CalculateInternal(args, null);
		}

		#endregion

		#region Private methods

		private static VoltageDropResultIec CalculateInternal(VoltageDropArgsIec args, ICableDimensioningLogger logger)
		{
			if (args is null)
			{
				CableDimHelper.CreateLogEntry(logger, new LogMessageArgs(LogMessageType.Error, m_Namespace, "args == NULL"));
				throw new ArgumentNullException(nameof(args));
			}

			CableDimHelper.CreateLogEntry(logger, new LogMessageArgs(LogMessageType.Info, m_Namespace, "VoltageDropsArgs: " + args.GetDebugString()));

			var output = new VoltageDropResultIec();
			// B1 maps to BundledTypeB; every other installation method is looked up as
			// MultiConductorCableTypeA.
			var cableTypeForVoltageDrop = CableTypeForVoltageDrop.MultiConductorCableTypeA;
			if (args.InstallationMethod == IECInstallationMethod.B1)
			{
				cableTypeForVoltageDrop = CableTypeForVoltageDrop.BundledTypeB;
			}

			// A VoltageDropException from the table lookup (unusable size, None values, missing
			// entry) is not caught here and reaches the caller.
			var lenAdm_Standard = StandardizedCableLengthVoltageDropIec.GetCableLength(args.CrossSection, logger, args.ConductorMaterial,
				args.IsolationMaterial, cableTypeForVoltageDrop);
			// Scales the standardized length in proportion to DeltaU and Vn and in inverse
			// proportion to In. Example: copper, PVC, 2.5 gives 0.6; with DeltaU 3, Vn 400 and In
			// 10 this is 0.6 * 3 * 400 / 10 = 72, halved to 36 for a single-pole load.
			var lenAdm = lenAdm_Standard * args.DeltaU * args.Vn / args.In;
			if (args.PoleCountOfLoad == PoleCount.One)
			{
				lenAdm = lenAdm / 2;
			}

			CableDimHelper.CreateLogEntry(logger, new LogMessageArgs(LogMessageType.Info, m_Namespace, "lenAdm = lenStd * args.DeltaU * args.Vn / args.In: "
				+ lenAdm.ToString(CultureInfo.InvariantCulture) + " = "
				+ lenAdm_Standard.ToString(CultureInfo.InvariantCulture) + " * "
				+ args.DeltaU.ToString(CultureInfo.InvariantCulture) + " * "
				+ args.Vn.ToString(CultureInfo.InvariantCulture) + " / "
				+ args.In.ToString(CultureInfo.InvariantCulture)));

			// Clamps a negative result, for example from negative inputs, to 0 before it is
			// compared and stored.
			if (lenAdm < 0)
			{
				lenAdm = 0;
			}

			// A cable exactly as long as the admissible length still counts as valid.
			output.Valid = lenAdm >= args.CableLength;
			output.MaxCableLength = lenAdm;

			if (output.Valid)
			{
				CableDimHelper.CreateLogEntry(logger, new LogMessageArgs(LogMessageType.Info, m_Namespace, "SUCCESS specific MaxCableLength > args.CableLength: "
					+ lenAdm.ToString(CultureInfo.InvariantCulture) + " > " + args.CableLength.ToString(CultureInfo.InvariantCulture)));
			}
			else
			{
				CableDimHelper.CreateLogEntry(logger, new LogMessageArgs(LogMessageType.Error, m_Namespace, "ERROR specific MaxCableLength < args.CableLength: "
					+ lenAdm.ToString(CultureInfo.InvariantCulture) + " < " + args.CableLength.ToString(CultureInfo.InvariantCulture)));
			}

			return output;
		}

		#endregion
	}
}
