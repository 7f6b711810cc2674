/*
 * Holds a fixed catalogue of System.Version values as static readonly fields and exposes them
 * through GetList, which copies them into a fresh list in a hand-written order. The fields are
 * created once, when the type initializes, by parsing dotted strings into major, minor, build and
 * revision parts, and nothing in the class changes them afterwards. GetList names each field
 * explicitly, so the list and the set of fields stay in step only if both are edited together.
 */
using System;
using System.Collections.Generic;

namespace Shared.Common.Infrastructure.Commons.SizerVersionHelper
{
	public static class PublishedSizerVersions
	{
		/// <summary>
		/// Builds a new List on every call, so a caller may sort, filter or append to the result
		/// without affecting other callers or the fields, though the Version objects inside are the
		/// same shared instances. The list holds 63 entries, one per field below.
		/// </summary>
		public static List<Version> GetList()
		{
			return new List<Version>(new Version[] {
				VersionTag4UI_Version,
				VersionTag4HFUI_Version,
				VersionTag4CT_Version,
				VersionTag4HFCT_Version,
				VersionTag4Version4_0,
				VersionTag4HFVersion4_0,
				VersionTag4HF2Version4_0,
				VersionTag4Version4_05,
				VersionTag4Version4_06,
				VersionTag4Version2020_12,
				VersionTag4Version2021_02,
				VersionTag4Version2021_04,
				VersionTag4Version2021_05,
				VersionTag4Version2021_06,
				VersionTag4Version2021_07,
				VersionTag4Version2021_08,
				VersionTag4Version2021_09,
				VersionTag4Version2021_10,
				VersionTag4Version2021_11,
				VersionTag4Version2021_12,
                VersionTag4Version2022_02,
				VersionTag4Version2022_03,
				VersionTag4Version2022_04,
				VersionTag4Version2022_05,
				VersionTag4Version2022_06,
				VersionTag4Version2022_07,
				VersionTag4Version2022_08,
				VersionTag4Version2022_09,
				VersionTag4Version2022_10,
				VersionTag4Version2022_11,
				VersionTag4Version2022_12,
				VersionTag4Version2023_02,
				VersionTag4Version2023_03,
				VersionTag4Version2023_04,
				VersionTag4Version2023_05,
				VersionTag4Version2023_06,
				VersionTag4Version2023_07,
				VersionTag4Version2023_08,
				VersionTag4Version2023_09,
				VersionTag4Version2023_10,
				VersionTag4Version2023_11,
				VersionTag4Version2023_12,
				VersionTag4Version2024_02,
				VersionTag4Version2024_03,
				VersionTag4Version2024_04,
				VersionTag4Version2024_05,
				VersionTag4Version2024_06,
                VersionTag4HFVersion2024_06,
                VersionTag4Version2024_07,
                VersionTag4Version2024_08,
                VersionTag4Version2024_09,
                VersionTag4Version2024_10,
                VersionTag4Version2024_11,
                VersionTag4Version2024_12,
                VersionTag4Version2025_02,
				VersionTag4Version2025_03,
				VersionTag4Version2025_04,
				VersionTag4Version2025_05,
				VersionTag4Version2025_06,
				VersionTag4Version2025_07,
				VersionTag4Version2025_08,
				VersionTag4Version2025_09,
				VersionTag4Version2025_10
			});
		}

		public static readonly Version VersionTag4UI_Version  = new Version("3.81.194.28");
		public static readonly Version VersionTag4HFUI_Version  = new Version("3.81.202.1");
		public static readonly Version VersionTag4CT_Version  = new Version("3.82.210.47");
		public static readonly Version VersionTag4HFCT_Version  = new Version("3.81.202.7");

        // PRESTRATEGIC 4.0
        // Base version
		public static readonly Version VersionTag4Version4_0 = new Version("4.0.0.0");
		// HotFix version
		public static readonly Version VersionTag4HFVersion4_0 = new Version("4.0.0.1");
        public static readonly Version VersionTag4HF2Version4_0 = new Version("4.0.0.2");
		// Customer snapshot 1
		public static readonly Version VersionTag4Version4_05 = new Version("4.0.225.1");
		// Customer snapshot 2
		public static readonly Version VersionTag4Version4_06 = new Version("4.0.6.0");
        // CURRENT - 3.0 erstes release mit neuer versionsbezeichnung.
        public static readonly Version VersionTag4Version2020_12 = new Version("2020.11.0.24706");
        /// <summary>
        /// From here on, the suffix in a field name does not always equal the year and minor part
        /// of its value. This one is 2021.02, but the next field, ending 2021_04, holds 2021.03, so
        /// look values up by field rather than building a Version from the name.
        /// </summary>
        public static readonly Version VersionTag4Version2021_02 = new Version("2021.02.0.25106");
        public static readonly Version VersionTag4Version2021_04 = new Version("2021.03.0.25455");
        public static readonly Version VersionTag4Version2021_05 = new Version("2021.04.0.25647");
        public static readonly Version VersionTag4Version2021_06 = new Version("2021.05.0.25853");
		public static readonly Version VersionTag4Version2021_07 = new Version("2021.06.0.26042");
        public static readonly Version VersionTag4Version2021_08 = new Version("2021.07.0.26234");
        public static readonly Version VersionTag4Version2021_09 = new Version("2021.08.0.26535");
        public static readonly Version VersionTag4Version2021_10 = new Version("2021.09.0.26748");
        public static readonly Version VersionTag4Version2021_11 = new Version("2021.10.0.26943");
        public static readonly Version VersionTag4Version2021_12 = new Version("2021.11.0.27140");
        public static readonly Version VersionTag4Version2022_02 = new Version("2022.01.0.27601");
        public static readonly Version VersionTag4Version2022_03 = new Version("2022.02.0.27801");
        public static readonly Version VersionTag4Version2022_04 = new Version("2022.03.0.27929");
        public static readonly Version VersionTag4Version2022_05 = new Version("2022.04.0.28128");
        public static readonly Version VersionTag4Version2022_06 = new Version("2022.05.0.28423");
        public static readonly Version VersionTag4Version2022_07 = new Version("2022.06.0.28626");
        public static readonly Version VersionTag4Version2022_08 = new Version("2022.07.0.28835");
        public static readonly Version VersionTag4Version2022_09 = new Version("2022.09.0.29201");
        public static readonly Version VersionTag4Version2022_10 = new Version("2022.10.0.29401");
        /// <summary>
        /// Shares 2022.10 with the field above, and only the revision, 29563 against 29401, puts
        /// this one higher.
        /// </summary>
        public static readonly Version VersionTag4Version2022_11 = new Version("2022.10.0.29563");
        public static readonly Version VersionTag4Version2022_12 = new Version("2022.11.0.29733");
        public static readonly Version VersionTag4Version2023_02 = new Version("2023.01.0.30126");
        public static readonly Version VersionTag4Version2023_03 = new Version("2023.02.0.30341");
        public static readonly Version VersionTag4Version2023_04 = new Version("2023.03.0.30530");
        public static readonly Version VersionTag4Version2023_05 = new Version("2023.04.0.30801");
        public static readonly Version VersionTag4Version2023_06 = new Version("2023.05.0.31002");
        public static readonly Version VersionTag4Version2023_07 = new Version("2023.06.0.31204");
        public static readonly Version VersionTag4Version2023_08 = new Version("2023.07.0.31401");
        public static readonly Version VersionTag4Version2023_09 = new Version("2023.08.0.31641");
        public static readonly Version VersionTag4Version2023_10 = new Version("2023.09.0.31901");
        public static readonly Version VersionTag4Version2023_11 = new Version("2023.10.0.32102");
        public static readonly Version VersionTag4Version2023_12 = new Version("2023.11.0.32401");
        public static readonly Version VersionTag4Version2024_02 = new Version("2024.01.0.32802");
        public static readonly Version VersionTag4Version2024_03 = new Version("2024.02.0.33007");
        public static readonly Version VersionTag4Version2024_04 = new Version("2024.03.0.33202");
        public static readonly Version VersionTag4Version2024_05 = new Version("2024.04.0.33403");
        public static readonly Version VersionTag4Version2024_06 = new Version("2024.05.0.33601");
        /// <summary>
        /// This hotfix and the next field both carry 2024.06 with build 0, so revision alone orders
        /// them: 33702 is below 33912, which matches their list order.
        /// </summary>
        public static readonly Version VersionTag4HFVersion2024_06 = new Version("2024.06.0.33702");
        public static readonly Version VersionTag4Version2024_07 = new Version("2024.06.0.33912");
        public static readonly Version VersionTag4Version2024_08 = new Version("2024.07.0.34102");
        public static readonly Version VersionTag4Version2024_09 = new Version("2024.08.0.34230");
        public static readonly Version VersionTag4Version2024_10 = new Version("2024.09.0.34507");
        public static readonly Version VersionTag4Version2024_11 = new Version("2024.10.0.34706");
        public static readonly Version VersionTag4Version2024_12 = new Version("2024.11.0.34937");
        public static readonly Version VersionTag4Version2025_02 = new Version("2025.01.0.35404");
        public static readonly Version VersionTag4Version2025_03 = new Version("2025.02.0.35602");
		public static readonly Version VersionTag4Version2025_04 = new Version("2025.03.0.35808");
		public static readonly Version VersionTag4Version2025_05 = new Version("2025.04.0.35947");
		public static readonly Version VersionTag4Version2025_06 = new Version("2025.05.0.36201");
		public static readonly Version VersionTag4Version2025_07 = new Version("2025.06.0.36502");
		public static readonly Version VersionTag4Version2025_08 = new Version("2025.07.0.36701");
		public static readonly Version VersionTag4Version2025_09 = new Version("2025.08.0.36908");
		/// <summary>
		/// A new field must also be added to the array in GetList, which lists fields by name.
		/// Keeping the same order there keeps the list ascending, as it already is from
		/// VersionTag4Version4_06 onward.
		/// </summary>
		public static readonly Version VersionTag4Version2025_10 = new Version("2025.09.0.37109");
	}
}
