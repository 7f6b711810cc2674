/*
 * Base for one row of a feeder master table, identified by a feeder number and a PMD product
 * group. Derived classes read each column through the abstract Get methods, and the public
 * properties call them lazily and cache the result in a private field. Value-type columns are
 * cached in nullable fields, so the first read fixes the value, while string columns stay cached
 * only once the getter returns non-null. Protected helpers anchor regex patterns, adjust certain
 * overload relay patterns, map numeric overload classes and start-class text to enums, and
 * classify overload protection and contactor type from the cached patterns. ToString, GetCsv and
 * GetCsvHeader render that data for diagnostics and CSV export.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;

using Cyravex.Plugin.Product.LoadFeeder;

using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.LoadFeederConfig;
using Siemens.Dalrilin.PmdDataLib.Common;

namespace Siemens.Dalrilin.CPD.DeviceSelection.DeviceData
{
    public abstract class BaseMasterTableElement : BaseDeviceData
    {
        /// <summary>
        /// Key passed with each named PMD lookup in GetStartClass and GetOverloadRelayRegexBase; it
        /// is set once in the constructor.
        /// </summary>
        private readonly string m_FeederNumber;

        /// <summary>
        /// Caches for the properties below: null means the matching abstract getter has not run
        /// yet, or, for strings, that it returned null.
        /// </summary>
        private CpdOverloadClass? m_OverloadClass;
        private string m_CircuitBreakerRegex;
        private string m_LimiterRegex;
        private string m_ContactorRegex;
        private string m_OverloadRelayRegex;
        private string m_LineDeltaContactorRegex; // 2179
        private string m_WyeContactorRegex;       // 2179
        private CpdCoordinationType? m_CoordinationType;
        private int? m_ShortCircuitCurrentRating;
        private string m_CommentDe;
        private string m_CommentEn;
        private string m_CommentEs;
        private string m_CommentFr;
        private string m_CommentIt;
        private string m_CommentRu;       // 2198
        private string m_CommentZh;       // 2198
        private CpdOverloadProtection? m_OverloadProtection;
        private ContactorType? m_ContactorType;
        private double? m_Power;
        private double? m_OverloadSettingLowerCurrent;
        private double? m_OverloadSettingUpperCurrent;
        private FuseOperatingClass? m_FuseOperatingClass;
        private double? m_FuseRatedCurrent;
        private int? m_FuseVoltage;
        private ProtectionType? m_ProtectionType;

        /// <summary>
        /// Column readers implemented per table type. Value-type readers run once per instance
        /// through their property; string readers run again on each read while they keep returning
        /// null.
        /// </summary>
        public abstract CpdOverloadClass GetOverlodClass();
        public abstract string GetCircuitBreakerRegex();
        public abstract string GetLimiterRegex();
        public abstract string GetContactorRegex();
        public abstract string GetOverloadRelayRegex();
        public abstract string GetLineDeltaContactorRegex();
        public abstract string GetWyeContactorRegex();
        public abstract CpdCoordinationType GetCoordinationType();
        public abstract int GetShortCircuitCurrentRating();
        public abstract string GetCommentDe();
        public abstract string GetCommentEn();
        public abstract string GetCommentEs();
        public abstract string GetCommentFr();
        public abstract string GetCommentIt();
        public abstract string GetCommentRu();
        public abstract string GetCommentZh();
        public abstract CpdOverloadProtection GetOverloadProtection();
        public abstract ContactorType GetContactorType();
        public abstract double GetPower();
        public abstract double GetOverloadSettingLowerCurrent();
        public abstract double GetOverloadSettingUpperCurrent();
        public abstract FuseOperatingClass GetFuseOperatingClass();
        public abstract double GetFuseRatedCurrent();
        public abstract int GetFuseVoltage();
        public abstract ProtectionType GetProtectionType();

        public string FeederNumber => m_FeederNumber;

        public CpdOverloadClass OverloadClass
        {
            get
            {
                // Takes the cached value or asks the derived getter, then stores it so later reads
                // skip GetOverlodClass; the discard only turns the assignment into a statement.
                CpdOverloadClass overloadClass = m_OverloadClass ?? GetOverlodClass();
                _ = m_OverloadClass = overloadClass;
                return overloadClass;
            }
        }

        public string CircuitBreakerRegex
        {
            get
            {
                // A null from GetCircuitBreakerRegex is stored as null, so the next read calls it
                // again; the other string properties follow this same pattern.
                return m_CircuitBreakerRegex ?? (m_CircuitBreakerRegex = GetCircuitBreakerRegex());
            }
        }

        public string LimiterRegex
        {
            get
            {
                return m_LimiterRegex ?? (m_LimiterRegex = GetLimiterRegex());
            }
        }

        public string ContactorRegex
        {
            get
            {
                return m_ContactorRegex ?? (m_ContactorRegex = GetContactorRegex());
            }
        }

        public string OverloadRelayRegex
        {
            get
            {
                return m_OverloadRelayRegex ?? (m_OverloadRelayRegex = GetOverloadRelayRegex());
            }
        }

        // 2179
        // Liniendreieckschütz für: Sonderanwendung Stern-Dreieck DOL Stern-Dreieck
        public string LineDeltaContactorRegex
        {
            get
            {
                return m_LineDeltaContactorRegex ?? (m_LineDeltaContactorRegex = GetLineDeltaContactorRegex());
            }
        }

        // 2179
        public string WyeContactorRegex
        {
            get
            {
                return m_WyeContactorRegex ?? (m_WyeContactorRegex = GetWyeContactorRegex());
            }
        }

        public CpdCoordinationType CoordinationType
        {
            get
            {
                // Same read-once caching as OverloadClass; the nullable field distinguishes "not
                // read yet" from the enum's default value.
                CpdCoordinationType coordinationType = m_CoordinationType ?? GetCoordinationType();
                _ = m_CoordinationType = coordinationType;
                return coordinationType;
            }
        }

        public int ShortCircuitCurrentRating
        {
            get
            {
                // Cached after the first read, so a rating of 0 from the getter is kept and not
                // fetched again.
                int shortCircuitCurrentRating = m_ShortCircuitCurrentRating ?? GetShortCircuitCurrentRating();
                _ = m_ShortCircuitCurrentRating = shortCircuitCurrentRating;
                return shortCircuitCurrentRating;
            }
        }


        public string CommentDe
        {
            get
            {
                return m_CommentDe ?? (m_CommentDe = GetCommentDe());
            }
        }

        public string CommentEn
        {
            get
            {
                return m_CommentEn ?? (m_CommentEn = GetCommentEn());
            }
        }

        public string CommentEs
        {
            get
            {
                return m_CommentEs ?? (m_CommentEs = GetCommentEs());
            }
        }

        public string CommentFr
        {
            get
            {
                return m_CommentFr ?? (m_CommentFr = GetCommentFr());
            }
        }

        public string CommentIt
        {
            get
            {
                return m_CommentIt ?? (m_CommentIt = GetCommentIt());
            }
        }

        // 2198 Add comment for Russian language
        public string CommentRu
        {
            get
            {
                return m_CommentRu ?? (m_CommentRu = GetCommentRu());
            }
        }

        // 2198 Add comment for Chinese language
        public string CommentZh
        {
            get
            {
                return m_CommentZh ?? (m_CommentZh = GetCommentZh());
            }
        }

        public CpdOverloadProtection OverloadProtection
        {
            get
            {
                // A derived GetOverloadProtection can delegate to GetOverloadProtectionBase, which
                // reads OverloadRelayRegex, so that pattern is fetched and cached first.
                CpdOverloadProtection overloadProtection = m_OverloadProtection ?? GetOverloadProtection();
                _ = m_OverloadProtection = overloadProtection;
                return overloadProtection;
            }
        }

        public ContactorType ContactorType
        {
            get
            {
                ContactorType contactorType = m_ContactorType ?? GetContactorType();
                _ = m_ContactorType = contactorType;
                return contactorType;
            }
        }

        public double Power
        {
            get
            {
                // Once read, the power is fixed for this instance even if the underlying table
                // data changes.
                double power = m_Power ?? GetPower();
                _ = m_Power = power;
                return power;
            }
        }

        public double OverloadSettingLowerCurrent
        {
            get
            {
                double overloadSettingLowerCurrent = m_OverloadSettingLowerCurrent ?? GetOverloadSettingLowerCurrent();
                _ = m_OverloadSettingLowerCurrent = overloadSettingLowerCurrent;
                return overloadSettingLowerCurrent;
            }
        }

        public double OverloadSettingUpperCurrent
        {
            get
            {
                double overloadSettingUpperCurrent = m_OverloadSettingUpperCurrent ?? GetOverloadSettingUpperCurrent();
                _ = m_OverloadSettingUpperCurrent = overloadSettingUpperCurrent;
                return overloadSettingUpperCurrent;
            }
        }

        public FuseOperatingClass FuseOperatingClass
        {
            get
            {
                FuseOperatingClass fuseOperatingClass = m_FuseOperatingClass ?? GetFuseOperatingClass();
                _ = m_FuseOperatingClass = fuseOperatingClass;
                return fuseOperatingClass;
            }
        }

        public double FuseRatedCurrent
        {
            get
            {
                double fuseRatedCurrent = m_FuseRatedCurrent ?? GetFuseRatedCurrent();
                _ = m_FuseRatedCurrent = fuseRatedCurrent;
                return fuseRatedCurrent;
            }
        }

        public int FuseVoltage
        {
            get
            {
                int fuseVoltage = m_FuseVoltage ?? GetFuseVoltage();
                _ = m_FuseVoltage = fuseVoltage;
                return fuseVoltage;
            }
        }

        public ProtectionType ProtectionType
        {
            get
            {
                ProtectionType protectionType = m_ProtectionType ?? GetProtectionType();
                _ = m_ProtectionType = protectionType;
                return protectionType;
            }
        }

        /// <summary>
        /// Only the feeder number is stored here. No column is read during construction, so derived
        /// getters first run when a property is read, after the derived constructor has finished.
        /// </summary>
        protected BaseMasterTableElement(string feederNumber, PmdProductGroup group)
            : base(group)
        {
            m_FeederNumber = feederNumber;
        }

        /// <summary>
        /// Maps a numeric trip class to the enum: 5, 10, 20, 30 and 40 map directly. Any other
        /// number, such as 15 or 0, yields CpdOverloadClass.None instead of an error.
        /// </summary>
        protected static CpdOverloadClass MapOverloadClassValue(int iClass)
        {
            CpdOverloadClass r;

            switch (iClass)
            {
                case 5:
                    r = CpdOverloadClass.Class5;
                    break;
                case 10:
                    r = CpdOverloadClass.Class10;
                    break;
                case 20:
                    r = CpdOverloadClass.Class20;
                    break;
                case 30:
                    r = CpdOverloadClass.Class30;
                    break;
                case 40:
                    r = CpdOverloadClass.Class40;
                    break;
                default:
                    r = CpdOverloadClass.None;
                    break;
            }
            return r;
        }

        /// <summary>
        /// Reads this feeder's start-class text from the PMD column given by name; "DOL/REV" and
        /// "DOL" both become DirectOnline. Any other text, including null, throws
        /// NotImplementedException whose message is the literal "startClassStr".
        /// </summary>
        protected StartClass GetStartClass(PmdName name)
        {
            string startClassStr = GetNamedStringFromPmd(FeederNumber, name);
            StartClass r;

            switch (startClassStr)
            {
                case "DOL/REV":
                case "DOL":
                    r = StartClass.DirectOnline;
                    break;
                case "SOFT":
                    r = StartClass.Soft;
                    break;
                case "StandAlone":
                    r = StartClass.StandAlone;
                    break;
                case "YD":
                    r = StartClass.StarDelta;
                    break;
                default:
                    throw new NotImplementedException(nameof(startClassStr));
            }
            return r;
        }

        /// <summary>
        /// Anchors a pattern so it must match the whole string: "AB.*" becomes "^AB.*$". An
        /// existing leading ^ or trailing $ is not doubled, and null or empty is returned
        /// unchanged.
        /// </summary>
        protected static string CheckWildcardRegex(string regex)
        {
            if (!string.IsNullOrEmpty(regex))
            {
                if (!regex.StartsWith("^", StringComparison.InvariantCultureIgnoreCase))
                {
                    regex = "^" + regex;
                }
                if (!regex.EndsWith("$", StringComparison.InvariantCultureIgnoreCase))
                {
                    regex += '$';
                }
            }
            return regex;
        }

        /// <summary>
        /// Patterns read from PMD pass through CheckAndFixOverloadRelayRegex, so callers always get
        /// them anchored.
        /// </summary>
        protected string GetOverloadRelayRegexBase(PmdName name)
        {
            string orig = GetNamedStringFromPmd(FeederNumber, name);
            return CheckAndFixOverloadRelayRegex(orig);
        }

        /// <summary>
        /// Classifies by the first test that accepts the cached OverloadRelayRegex, in the order
        /// thermal, electronic, then SimocodeProvider. An empty pattern gives None, and one no test
        /// accepts gives Unknown; reordering the tests changes the result for any pattern that
        /// several tests accept.
        /// </summary>
        protected CpdOverloadProtection GetOverloadProtectionBase()
        {
            CpdOverloadProtection r;

            if (string.IsNullOrEmpty(OverloadRelayRegex))
            {
                r = CpdOverloadProtection.None;
            }
            else if (OverloadRelayProvider.IsThermalOverloadRelay(OverloadRelayRegex))
            {
                r = CpdOverloadProtection.ThermalOverloadRelay;
            }
            else if (OverloadRelayProvider.IsElectronicOverloadRelay(OverloadRelayRegex))
            {
                r = CpdOverloadProtection.ElectronicalOverloadRelay;
            }
            else if (SimocodeProvider.IsSimocodePro(OverloadRelayRegex))
            {
                r = CpdOverloadProtection.SimocodePro;
            }
            else
            {
                r = CpdOverloadProtection.Unknown;
            }
            return r;
        }

        /// <summary>
        /// Checks the plain contactor pattern and the line-delta contactor pattern together for
        /// each kind. Standard is tried before Semiconductor and Vacuum, so a pair satisfying
        /// several tests takes the earliest kind; None results when neither pattern is recognised.
        /// </summary>
        protected ContactorType GetContactorTypeBase()
        {
            ContactorType r;
            if (ContactorProvider.IsContactor(ContactorRegex) ||
                ContactorProvider.IsContactor(LineDeltaContactorRegex)) // 2179
            {
                r = ContactorType.Standard;
            }
            else if (ContactorProvider.IsSemiconductorContactor(ContactorRegex) ||
                     ContactorProvider.IsSemiconductorContactor(LineDeltaContactorRegex)) // 2179
            {
                r = ContactorType.Semiconductor;
            }
            else if (ContactorProvider.IsVacuumContactor(ContactorRegex) ||
                     ContactorProvider.IsVacuumContactor(LineDeltaContactorRegex)) // 2179
            {
                r = ContactorType.Vacuum;
            }
            else
            {
                r = ContactorType.None;
            }
            return r;
        }

        /// <summary>
        /// For patterns containing "3UF7" in any case that are already anchored and exactly 15
        /// characters long, the closing $ becomes "-" and ".$" is appended. So ^ plus 13 characters
        /// plus $ turns into ^ plus the same 13 characters plus "-.$", 17 characters in all. orig
        /// must be non-null because Contains is called on it first.
        /// </summary>
        private static string CheckAndFixOverloadRelayRegex(string orig)
        {
            if (orig.Contains("3UF7", StringComparison.InvariantCultureIgnoreCase))
            {
                var newVal = new StringBuilder(orig);
                if (newVal.ToString().StartsWith('^') &&
                    newVal.ToString().EndsWith('$') &&
                    newVal.Length == 15)
                {
                    newVal[^1] = '-';
                    _ = newVal.Append(".$");
                    orig = newVal.ToString();
                }
            }
            // Every path ends in CheckWildcardRegex, so unmatched patterns are still anchored.
            return CheckWildcardRegex(orig);
        }

        /// <summary>
        /// Diagnostic text covering the overload range, patterns, coordination and power. It calls
        /// GetCircuitBreakerRegex directly, so the breaker pattern is not cached here. It shows
        /// line-delta/wye contactors when a wye pattern exists, and otherwise the single contactor
        /// pattern.
        /// </summary>
        public override string ToString()
        {
            return "range=" + OverloadSettingLowerCurrent + '-' + OverloadSettingUpperCurrent + ", CB=" + GetCircuitBreakerRegex() + ", Cont=" + (WyeContactorRegex.IsNullOrEmpty() ? ContactorRegex : LineDeltaContactorRegex + '/' + WyeContactorRegex) + ", OR=" + OverloadRelayRegex + ", Coord=" + CoordinationType + ", P=" + Power;
        }

        /// <summary>
        /// Emits ten quoted fields, each followed by csvSep, so the row ends with a separator and a
        /// derived class can append more columns. The order must match GetCsvHeader field for
        /// field, and numbers use their default ToString, leaving formatting to the caller.
        /// </summary>
        [SuppressMessage("Globalization", "CA1305:Specify IFormatProvider", Justification = "handled by upper level function")]
        public virtual StringBuilder GetCsv(string csvSep, string csvQuote)
        {
            var r = new StringBuilder();

            // The breaker column calls GetCircuitBreakerRegex directly, bypassing the cached
            // property used by the other pattern columns.
            r.Append(csvQuote + GetCircuitBreakerRegex() + csvQuote + csvSep);
            r.Append(csvQuote + LimiterRegex + csvQuote + csvSep);
            r.Append(csvQuote + ContactorRegex + csvQuote + csvSep);
            r.Append(csvQuote + LineDeltaContactorRegex + csvQuote + csvSep); // 2179
            r.Append(csvQuote + WyeContactorRegex + csvQuote + csvSep);       // 2179
            r.Append(csvQuote + OverloadRelayRegex + csvQuote + csvSep);
            r.Append(csvQuote + FuseOperatingClass.ToString() + csvQuote + csvSep);
            r.Append(csvQuote + FuseRatedCurrent.ToString() + csvQuote + csvSep);
            r.Append(csvQuote + CoordinationType.ToString() + csvQuote + csvSep);
            r.Append(csvQuote + ShortCircuitCurrentRating.ToString() + csvQuote + csvSep);

            return r;
        }

        /// <summary>
        /// Header row for GetCsv: the same ten columns in the same order, named with nameof, so
        /// renaming a property renames its column.
        /// </summary>
        public virtual StringBuilder GetCsvHeader(string csvSep, string csvQuote)
        {
            var r = new StringBuilder();

            r.Append(csvQuote + nameof(CircuitBreakerRegex) + csvQuote + csvSep);
            r.Append(csvQuote + nameof(LimiterRegex) + csvQuote + csvSep);
            r.Append(csvQuote + nameof(ContactorRegex) + csvQuote + csvSep);
            r.Append(csvQuote + nameof(LineDeltaContactorRegex) + csvQuote + csvSep); // 2179
            r.Append(csvQuote + nameof(WyeContactorRegex) + csvQuote + csvSep);       // 2179
            r.Append(csvQuote + nameof(OverloadRelayRegex) + csvQuote + csvSep);
            r.Append(csvQuote + nameof(FuseOperatingClass) + csvQuote + csvSep);
            r.Append(csvQuote + nameof(FuseRatedCurrent) + csvQuote + csvSep);
            r.Append(csvQuote + nameof(CoordinationType) + csvQuote + csvSep);
            r.Append(csvQuote + nameof(ShortCircuitCurrentRating) + csvQuote + csvSep);

            return r;
        }
    }
}
