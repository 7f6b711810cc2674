/*
 * Pairs an article number, and optionally additional article numbers, with what was requested
 * (control voltage type, voltage, frequency, connection type) and what the article offers (control
 * voltage capability, main and control connection types, size). The two full constructors score
 * the article against the request in MatchCriterias. ArticleComparer uses that score to sort
 * candidates, highest first, with the article number breaking ties. The requested values must be
 * stored before scoring, because SetGenericMatchCriterias reads them from the instance. Instances
 * also render themselves as CSV rows that line up with GetCsvHeader and GetEmptyCsv, and as a
 * one-line text summary.
 */
using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CableDimensioning.Helpers;
using Siemens.Dalrilin.CPD.Common;
using Cyravex.Plugin;
using Cyravex.Plugin.Product.LoadFeeder;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Siemens.Dalrilin.CPD.DeviceSelection;
public class ComplementedMlfb
    {
        public DeviceType DeviceType { get; private set; }

        public string? ArticleMlfb { get; private set; }

        public IList<string>? AdditionalMlfbs { get; private set; }

        public ControlSupplyVoltageType RequestedControlCircuitVoltageType { get; private set; }

        public double RequestedControlCircuitVoltage { get; private set; }

        public int RequestedFrequency { get; private set; }

        public ConnectionType RequestedConnectionType { get; private set; }

        public string? WildcardMlfb { get; set; }

        /// <summary>
        /// Holds the match flags combined with an added size weight, so it is compared as a number
        /// as well as tested as flags. It is only computed by the two full constructors; the other
        /// constructors leave it at its default unless a caller sets it.
        /// </summary>
        public ArticleMatchCriterias MatchCriterias { get; set; }

        public ControlVoltageCapability? ControlVoltageCapability { get; private set; }

        public ConnectionType ConnectionTypeMainCircuit { get; private set; }

        public ConnectionType ConnectionTypeControlCircuit { get; private set; }

        public DalrilinDeviceSize DalrilinDeviceSize { get; private set; }

        public DeviceSize? DeviceSize { get; set; }

        /// <summary>
        /// Gets a value indicating whether connection type given for the electronics is equal to the one of the request.
        /// </summary>
        public bool HasRequestedConnectionTypeMain
        {
            // Uses the stored RequestedConnectionType, which only the two full constructors
            // assign.
            get
            {
                return this.HasConnectionTypeMain(this.RequestedConnectionType);
            }
        }

        /// <summary>
        /// Gets a value indicating whether connection type given for the control circuit is equal to the one of the request.
        /// </summary>
        public bool HasRequestedConnectionTypeControl
        {
            get
            {
                return this.HasConnectionTypeControl(this.RequestedConnectionType);
            }
        }

        /// <summary>
        /// Leaves every property at its default, including a null ArticleMlfb and an unscored
        /// MatchCriterias.
        /// </summary>
        public ComplementedMlfb()
        {
        }

        /// <summary>
        /// Passes the article number and each additional number through Mlfb.Format. No request
        /// data is stored and no match score is computed here.
        /// </summary>
        public ComplementedMlfb(string? wildcardMlfb, string? articleMlfb, DeviceType deviceType, IEnumerable<string>? additionalMlfbs = null)
        {
            this.ArticleMlfb = Mlfb.Format(articleMlfb);
            this.WildcardMlfb = wildcardMlfb;
            this.DeviceType = deviceType;
            this.AdditionalMlfbs = additionalMlfbs is not null ? additionalMlfbs.Select(m => Mlfb.Format(m)).ToList() : null;
        }

        /// <summary>
        /// Keeps both size representations in step by deriving DalrilinDeviceSize from the given
        /// DeviceSize. AdditionalMlfbs stays null.
        /// </summary>
        public ComplementedMlfb(string? wildcardMlfb, string? articleMlfb, DeviceType deviceType, DeviceSize deviceSize)
        {
            this.ArticleMlfb = Mlfb.Format(articleMlfb);
            this.WildcardMlfb = wildcardMlfb;
            this.DeviceType = deviceType;
            this.DeviceSize = deviceSize;
            // A null size leaves DalrilinDeviceSize at its enum default.
            this.DalrilinDeviceSize = deviceSize?.AsDalrilinDeviceSizeOrDefault() ?? default;
        }

        /// <summary>
        /// The article number is stored as given, while the additional numbers pass through
        /// Mlfb.Format.
        /// </summary>
        public ComplementedMlfb(string? wildcardMlfb, string? articleMlfb, IList<string>? additionalMlfbs, ControlSupplyVoltageType requestedControlCircuitVoltageType, double requestedControlCircuitVoltage, int requestedFrequency, ConnectionType requestedConnectionType, DeviceType deviceType, ControlVoltageCapability? controlVoltageCapability, ConnectionType connectionTypeMainCircuit, ConnectionType connectionTypeControlCircuit, DeviceSize deviceSize)
        {
            this.ArticleMlfb = articleMlfb;
            this.WildcardMlfb = wildcardMlfb;

            this.AdditionalMlfbs = null;

            this.AdditionalMlfbs = additionalMlfbs?.Select(m => Mlfb.Format(m)).ToList();

            this.RequestedControlCircuitVoltageType = requestedControlCircuitVoltageType;
            this.RequestedControlCircuitVoltage = requestedControlCircuitVoltage;
            this.RequestedFrequency = requestedFrequency;
            this.RequestedConnectionType = requestedConnectionType;
            this.DeviceType = deviceType;
            this.ControlVoltageCapability = controlVoltageCapability;
            this.ConnectionTypeMainCircuit = connectionTypeMainCircuit;
            this.ConnectionTypeControlCircuit = connectionTypeControlCircuit;
            this.DeviceSize = deviceSize;

            this.DalrilinDeviceSize = deviceSize?.AsDalrilinDeviceSizeOrDefault() ?? default;

            // Must stay after the requested-value assignments above, since scoring compares the
            // article against RequestedControlCircuitVoltageType, RequestedControlCircuitVoltage,
            // RequestedFrequency and RequestedConnectionType.
            this.SetGenericMatchCriterias(controlVoltageCapability, connectionTypeMainCircuit, connectionTypeControlCircuit, this.DalrilinDeviceSize);
        }

        public ComplementedMlfb(string? wildcardMlfb, string? articleMlfb, IList<string>? additionalMlfbs, ControlSupplyVoltageType requestedControlCircuitVoltageType, double requestedControlCircuitVoltage, int requestedFrequency, ConnectionType requestedConnectionType, DeviceType deviceType, ControlVoltageCapability? controlVoltageCapability, ConnectionType connectionTypeMainCircuit, ConnectionType connectionTypeControlCircuit, DalrilinDeviceSize deviceSize)
        {
            this.ArticleMlfb = articleMlfb;
            this.WildcardMlfb = wildcardMlfb;

            this.AdditionalMlfbs = null;

            this.AdditionalMlfbs = additionalMlfbs?.Select(m => Mlfb.Format(m)).ToList();

            this.RequestedControlCircuitVoltageType = requestedControlCircuitVoltageType;
            this.RequestedControlCircuitVoltage = requestedControlCircuitVoltage;
            this.RequestedFrequency = requestedFrequency;
            this.RequestedConnectionType = requestedConnectionType;
            this.DeviceType = deviceType;
            this.ControlVoltageCapability = controlVoltageCapability;
            this.ConnectionTypeMainCircuit = connectionTypeMainCircuit;
            this.ConnectionTypeControlCircuit = connectionTypeControlCircuit;
            this.DalrilinDeviceSize = deviceSize;
            // The DeviceSize is built from the Dalrilin size, which is the reverse of the sibling
            // constructor.
            this.DeviceSize = DeviceSize.ForDalrilinDevice(deviceSize);

            // Scores with the Dalrilin size as passed in, not one derived back from DeviceSize.
            this.SetGenericMatchCriterias(controlVoltageCapability, connectionTypeMainCircuit, connectionTypeControlCircuit, deviceSize);
        }

        /// <summary>
        /// Determine Whether Connection Type given for the electronics is equal to the specified one.
        /// </summary>
        /// <returns>True: if the connection types are equal.</returns>
        public bool HasConnectionTypeMain(ConnectionType connectionType)
        {
            // A main-circuit connection type of None counts as matching any requested type. For
            // example, None against a requested ScrewTerminal yields true.
            return this.ConnectionTypeMainCircuit == connectionType || this.ConnectionTypeMainCircuit == ConnectionType.None;
        }

        /// <summary>
        /// Determine Whether Connection Type given for the control circuit is equal to the specified one.
        /// </summary>
        /// <returns>True: if the connection types are equal.</returns>
        public bool HasConnectionTypeControl(ConnectionType connectionType)
        {
            return this.ConnectionTypeControlCircuit == connectionType || this.ConnectionTypeControlCircuit == ConnectionType.None;
        }

        /// <summary>
        /// Determine Whether all given connection types (main and control) are equal to the specified one.
        /// </summary>
        /// <returns>True: if the connection types are equal.</returns>
        public bool HasConnectionType(ConnectionType connectionType)
        {
            // True only when both the main and control circuits match, each also accepting None on
            // the article side.
            return this.HasConnectionTypeMain(connectionType) && this.HasConnectionTypeControl(connectionType);
        }

        /// <summary>
        /// Builds one row whose columns follow GetCsvHeader: article number, additional numbers,
        /// control voltage capability, connection types and size. Each field ends with the
        /// delimiter. With getAlternativeMlfbs false, the two connection types get separate
        /// long-form fields, giving six fields like the header. With it true, they are merged into
        /// one short field such as "Sc/Sp", giving five.
        /// </summary>
        public StringBuilder GetCsv(string delimiter, string quote, bool getAlternativeMlfbs)
        {
            var sb = new StringBuilder();
            sb.Append(quote + this.ArticleMlfb + quote + delimiter);
            sb.Append(quote);
            if (this.AdditionalMlfbs is not null)
            {
                foreach (string mlfb in this.AdditionalMlfbs)
                {
                    // Additional numbers share one quoted field, each followed by two spaces.
                    sb.Append(mlfb + "  ");
                }
            }

            sb.Append(quote + delimiter);

            // A null capability produces an empty quoted field, because concatenating null yields
            // an empty string.
            sb.Append(quote + this.ControlVoltageCapability?.ToString() + quote + delimiter);
            if (getAlternativeMlfbs)
            {
                sb.Append(quote + GetConnTypeShortString(this.ConnectionTypeMainCircuit) + "/" + GetConnTypeShortString(this.ConnectionTypeControlCircuit) + quote + delimiter);
            }
            else
            {
                sb.Append(quote + GetConnTypeString(this.ConnectionTypeMainCircuit) + quote + delimiter);
                sb.Append(quote + GetConnTypeString(this.ConnectionTypeControlCircuit) + quote + delimiter);
            }

            sb.Append(quote + this.DalrilinDeviceSize.ToString() + quote + delimiter);
            return sb;
        }

        /// <summary>
        /// Emits six empty quoted fields, the same count as GetCsvHeader and the non-merged GetCsv
        /// row, so a missing article keeps the following columns aligned.
        /// </summary>
        public static StringBuilder GetEmptyCsv(string delimiter, string quote)
        {
            var sb = new StringBuilder();

            for (int i = 0; i < 6; ++i)
            {
                sb.Append(quote + quote + delimiter);
            }

            return sb;
        }

        /// <summary>
        /// The role text becomes the heading of the article number column.
        /// </summary>
        public static StringBuilder GetCsvHeader(string role, string delimiter, string quote)
        {
            var sb = new StringBuilder();
            sb.Append(quote + role + quote + delimiter);
            sb.Append(quote + "Additional Mlfbs" + quote + delimiter);

            sb.Append(quote + "Control voltage capability" + quote + delimiter);
            sb.Append(quote + "Connection type Main circuit" + quote + delimiter);
            sb.Append(quote + "Connection type Control circuit" + quote + delimiter);
            sb.Append(quote + "Device Size" + quote + delimiter);
            return sb;
        }

        /// <summary>
        /// Returns an empty string when ArticleMlfb is null or empty. Otherwise it returns text
        /// such as "&lt;article&gt;: control voltage=..., conntype main=Screw, conntype
        /// ctrl=Spring, size=S0". The additional numbers are appended only when the list has
        /// entries.
        /// </summary>
        public override string ToString()
        {
            string sb = string.Empty;
            if (string.IsNullOrEmpty(this.ArticleMlfb) is false)
            {
                var rs = new StringBuilder(this.ArticleMlfb + ": ");
                rs.Append("control voltage=" + this.ControlVoltageCapability?.ToString());
                rs.Append(", conntype main=" + GetConnTypeString(this.ConnectionTypeMainCircuit));
                rs.Append(", conntype ctrl=" + GetConnTypeString(this.ConnectionTypeControlCircuit));
                rs.Append(", size=" + this.DalrilinDeviceSize.ToString());

                if (this.AdditionalMlfbs is not null && this.AdditionalMlfbs.Count > 0)
                {
                    rs.Append(", AdditionalMLFBs: ");
                    foreach (string mlfb in this.AdditionalMlfbs)
                    {
                        rs.Append(mlfb + " ");
                    }
                }

                sb = rs.ToString();
            }

            return sb;
        }

        /// <param name="controlVoltageCapability">The control voltage capability calculated from the control supply voltage type.</param>
        /// <param name="connectionTypeMainCircuit">Connection type of main circuit.</param>
        /// <param name="connectionTypeControlCircuit">Connection type of control circuit.</param>
        /// <param name="moduleSize">Size of device.</param>
        private void SetGenericMatchCriterias(ControlVoltageCapability? controlVoltageCapability, ConnectionType connectionTypeMainCircuit, ConnectionType connectionTypeControlCircuit, DalrilinDeviceSize moduleSize)
        {
            // Resets the score first, so the flags below are combined from a clean value.
            this.MatchCriterias = ArticleMatchCriterias.None;

            // The control voltage flag needs a capability with a type other than None that also
            // accepts the requested voltage type, voltage and frequency.
            if (controlVoltageCapability is not null
                && controlVoltageCapability.ControlSupplyVoltageType != ControlSupplyVoltageType.None
                && controlVoltageCapability.IsCapable(this.RequestedControlCircuitVoltageType, this.RequestedControlCircuitVoltage, this.RequestedFrequency))
            {
                this.MatchCriterias |= ArticleMatchCriterias.HasControlVoltage;
            }

            // Exact equality is used here, so an article whose connection type is None does not
            // earn this flag, unlike in HasConnectionTypeControl.
            if (connectionTypeControlCircuit == this.RequestedConnectionType)
            {
                this.MatchCriterias |= ArticleMatchCriterias.HasConnTypeControl;
            }

            if (connectionTypeMainCircuit == this.RequestedConnectionType)
            {
                this.MatchCriterias |= ArticleMatchCriterias.HasConnTypeMain;
            }

            // The size weight is added arithmetically with position 256. For example, S00 adds 7 *
            // 256 = 1792 and S10 adds 256. With equal flags, a smaller size therefore produces a
            // larger value and sorts ahead in ArticleComparer.
            this.MatchCriterias += ConvertDevizeSizeToCriteria(moduleSize, 256);
        }

        /// <summary>
        /// Ranks sizes from S00 as 7 down to S10 as 1, then multiplies by position. Any size not
        /// listed, including the default, yields 0.
        /// </summary>
        private static int ConvertDevizeSizeToCriteria(DalrilinDeviceSize size, int position)
        {
            int result = 0;
            switch (size)
            {
                case DalrilinDeviceSize.S00:
                    result = 7;
                    break;
                case DalrilinDeviceSize.S0:
                    result = 6;
                    break;
                case DalrilinDeviceSize.S12:
                    result = 5;
                    break;
                case DalrilinDeviceSize.S2:
                    result = 4;
                    break;
                case DalrilinDeviceSize.S3:
                    result = 3;
                    break;
                case DalrilinDeviceSize.S6:
                    result = 2;
                    break;
                case DalrilinDeviceSize.S10:
                    result = 1;
                    break;
            }

            result *= position;
            return result;
        }

        /// <summary>
        /// Any enum value not listed is rendered as "Strange".
        /// </summary>
        private static string GetConnTypeString(ConnectionType connType)
        {
            return connType switch
            {
                ConnectionType.None => "None",
                ConnectionType.ScrewTerminal => "Screw",
                ConnectionType.SpringTypeTerminal => "Spring",
                _ => "Strange",
            };
        }

        /// <summary>
        /// Short forms are used in the merged CSV column, and unlisted values again give "Strange".
        /// </summary>
        private static string GetConnTypeShortString(ConnectionType connType)
        {
            return connType switch
            {
                ConnectionType.None => "-",
                ConnectionType.ScrewTerminal => "Sc",
                ConnectionType.SpringTypeTerminal => "Sp",
                _ => "Strange",
            };
        }
    }
