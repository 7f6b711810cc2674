/*
 * Holds the selection-result data of one 3LD switch, identified by its order number string, and
 * turns it into CSV columns and a debug string. The constructor fills the switch attributes by
 * decoding the order number through the Switch3LD lookups. The fuse-related values stay at 0 or
 * null until a caller sets them through the properties: conditional short-circuit current, fuse
 * specification, fuse rating, and let-through energy and current. GetCsv and GetCsvHeader each
 * extend the base class output with twelve columns in the same order, so a row lines up with its
 * header only while both lists change together.
 */
using System.Text;
using Siemens.Dalrilin.PmdDataLib.Common;
using Siemens.Dalrilin.CPD.Common;
using static Siemens.Dalrilin.PmdDataLib.Common.Pmds;
using Siemens.Dalrilin.CableDimensioning.Common;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    public class Base3LDFilterResult : BaseDeviceFilterResult
    {
        #region fields
        /// <summary>
        /// Static and readonly, so a single DeviceData3LD instance is created once for the class
        /// and shared by every 3LD result.
        /// </summary>
        protected static readonly DeviceData3LD m_DeviceData3LD = new DeviceData3LD();

        /// <summary>
        /// Not filled by the constructor; it stays 0 until ConditionalShortCircuitCurrentWithFuse
        /// is set, and that 0 is then written to the CSV as is.
        /// </summary>
        protected double m_ConditionalShortCircuitCurrentWithFuse;
        protected SwitchType3LD m_SwitchType;
        protected Color3LD m_Color;
        protected MountingOfHandle3LD m_MountingOfHandle;
        protected DesignOfHandle3LD m_DesignOfHandle;
        protected int m_Size;
        protected Application3LD m_Application;
        protected bool m_SuitableForMainSwitch;
        protected MountingType3LD m_MountingType;
        protected string m_SpecialProductFeatures;
        /// <summary>
        /// This and the three fuse fields after it are also never filled by the constructor, so
        /// FuseSpec is null and the numbers are 0 until set; a null FuseSpec shows as empty text in
        /// ToString, because string concatenation treats null as empty.
        /// </summary>
        protected string m_FuseSpec;
        protected int m_RatedCurrentOfFuse;
        /// <summary>
        /// The two let-through values appear only in ToString and are not added to the CSV columns
        /// by this class.
        /// </summary>
        protected double m_LetThroughEnergyWithFuse;
        protected double m_LetThroughCurrentWithFuse;
        #endregion

        #region properties
        public double ConditionalShortCircuitCurrentWithFuse
        {
            get { return m_ConditionalShortCircuitCurrentWithFuse; }
            set { m_ConditionalShortCircuitCurrentWithFuse = value; }
        }
        public SwitchType3LD SwitchType
        {
            get { return m_SwitchType; }
            set { m_SwitchType = value; }
        }
        public Color3LD Color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }
        public MountingOfHandle3LD MountingOfHandle
        {
            get { return m_MountingOfHandle; }
            set { m_MountingOfHandle = value; }
        }
        public DesignOfHandle3LD DesignOfHandle
        {
            get { return m_DesignOfHandle; }
            set { m_DesignOfHandle = value; }
        }
        public int Size
        {
            get { return m_Size; }
            set { m_Size = value; }
        }
        public Application3LD Application
        {
            get { return m_Application; }
            set { m_Application = value; }
        }
        public bool SuitableForMainSwitch
        {
            get { return m_SuitableForMainSwitch; }
            set { m_SuitableForMainSwitch = value; }
        }
        public MountingType3LD MountingType
        {
            get { return m_MountingType; }
            set { m_MountingType = value; }
        }
        public string SpecialProductFeatures
        {
            get { return m_SpecialProductFeatures; }
            set { m_SpecialProductFeatures = value; }
        }
        public string FuseSpec
        {
            get { return m_FuseSpec; }
            set { m_FuseSpec = value; }
        }
        public int RatedCurrentOfFuse
        {
            get { return m_RatedCurrentOfFuse; }
            set { m_RatedCurrentOfFuse = value; }
        }
        public double LetThroughEnergyWithFuse
        {
            get { return m_LetThroughEnergyWithFuse; }
            set { m_LetThroughEnergyWithFuse = value; }
        }
        public double LetThroughCurrentWithFuse
        {
            get { return m_LetThroughCurrentWithFuse; }
            set { m_LetThroughCurrentWithFuse = value; }
        }
        #endregion

        #region constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public Base3LDFilterResult(string mlfb)
            : base(PmdProductGroup.Pmd3LD, mlfb, 1)
        {
            // The base constructor has already run, so base state exists before these lookups.
            // Each call decodes one attribute from the order number and writes it straight into
            // the field through an out argument, bypassing the property setters. m_NumberOfPoles
            // is inherited, so the pole count lands in the base class field.
            Switch3LD.NumberOfPoles.GetValueFromCpd(mlfb, out m_NumberOfPoles);
            Switch3LD.TypeOfSwitch.GetValueFromCpd(mlfb, out m_SwitchType);
            Switch3LD.ColorOfOperator.GetValueFromCpd(mlfb, out m_Color);
            Switch3LD.MountingOfHandle.GetValueFromCpd(mlfb, out m_MountingOfHandle);
            Switch3LD.DesignOfHandle.GetValueFromCpd(mlfb, out m_DesignOfHandle);
            Switch3LD.Size.GetValueFromCpd(mlfb, out m_Size);
            Switch3LD.Application.GetValueFromCpd(mlfb, out m_Application);
            Switch3LD.SuitableAsMainswitch.GetValueFromCpd(mlfb, out m_SuitableForMainSwitch);
            Switch3LD.MountingType.GetValueFromCpd(mlfb, out m_MountingType);
            // An out argument is always assigned by the callee, so every field listed here is
            // replaced even when the order number does not carry that feature; the field then
            // holds whatever GetValueFromCpd assigns.
            Switch3LD.SpecialProductFeatures.GetValueFromCpd(mlfb, out m_SpecialProductFeatures);
        }
        #endregion

        #region public methods
        /// <summary>
        /// Starts from the base row and appends twelve values. Only the conditional short-circuit
        /// current is formatted by hand, with the invariant culture, so its decimal separator is a
        /// dot on any machine; the other values go through the AddSeperatedItem overload for their
        /// type.
        /// </summary>
        public override StringBuilder GetCsv()
        {
            StringBuilder w_CSV = base.GetCsv();

            DeviceFilterUtilities.AddSeperatedItem(ConditionalShortCircuitCurrentWithFuse.ToString(System.Globalization.CultureInfo.InvariantCulture), ref w_CSV);
            DeviceFilterUtilities.AddSeperatedItem(SwitchType, ref w_CSV);
            DeviceFilterUtilities.AddSeperatedItem(Color, ref w_CSV);
            DeviceFilterUtilities.AddSeperatedItem(MountingOfHandle, ref w_CSV);
            DeviceFilterUtilities.AddSeperatedItem(DesignOfHandle, ref w_CSV);
            DeviceFilterUtilities.AddSeperatedItem(Size, ref w_CSV);
            DeviceFilterUtilities.AddSeperatedItem(Application, ref w_CSV);
            DeviceFilterUtilities.AddSeperatedItem(SuitableForMainSwitch, ref w_CSV);
            DeviceFilterUtilities.AddSeperatedItem(MountingType, ref w_CSV);
            DeviceFilterUtilities.AddSeperatedItem(SpecialProductFeatures, ref w_CSV);
            // FuseSpec is passed as is and is null when never set.
            DeviceFilterUtilities.AddSeperatedItem(FuseSpec, ref w_CSV);
            DeviceFilterUtilities.AddSeperatedItem(RatedCurrentOfFuse, ref w_CSV);

            return w_CSV;
        }

        /// <summary>
        /// Must list the same twelve labels in the same order in which GetCsv appends values;
        /// adding a column to one method without the other shifts every later value under the wrong
        /// header.
        /// </summary>
        public override StringBuilder GetCsvHeader()
        {
            StringBuilder w_CSVHeader = base.GetCsvHeader();

            DeviceFilterUtilities.AddSeperatedItem("Conditional short circuit current with fuse (device property)", ref w_CSVHeader);
            DeviceFilterUtilities.AddSeperatedItem("Switch type (device property)", ref w_CSVHeader);
            DeviceFilterUtilities.AddSeperatedItem("Color of handle (device property)", ref w_CSVHeader);
            DeviceFilterUtilities.AddSeperatedItem("Mounting Of handle (device property)", ref w_CSVHeader);
            DeviceFilterUtilities.AddSeperatedItem("Design of handle (device property)", ref w_CSVHeader);
            DeviceFilterUtilities.AddSeperatedItem("Size (device property)", ref w_CSVHeader);
            DeviceFilterUtilities.AddSeperatedItem("Application (device property)", ref w_CSVHeader);
            DeviceFilterUtilities.AddSeperatedItem("Suitable for main switch (device property)", ref w_CSVHeader);
            DeviceFilterUtilities.AddSeperatedItem("Mounting type (device property)", ref w_CSVHeader);
            DeviceFilterUtilities.AddSeperatedItem("Special product features (device property)", ref w_CSVHeader);
            DeviceFilterUtilities.AddSeperatedItem("Line side fuse specification (device property)", ref w_CSVHeader);
            DeviceFilterUtilities.AddSeperatedItem("Rated current of fuse (device property)", ref w_CSVHeader);

            return w_CSVHeader;
        }

        /// <summary>
        /// Builds a one-line diagnostic text. Numbers here use the current culture, unlike the
        /// invariant formatting in GetCsv, and the two let-through values are included although the
        /// CSV leaves them out.
        /// </summary>
        public override string ToString()
        {
            return "Debug 3LD: "
                   + Mlfb + ", "
                   + "U=" + Voltage.ToString() + ", "
                   + "In=" + RatedCurrent.ToString() + ", "
                   + "Poles=" + NumberOfPoles.ToString() + ", "
                   + "FusedIcu=" + ConditionalShortCircuitCurrentWithFuse.ToString() + ", "
                   + "In=" + RatedCurrent.ToString() + ", "
                   + "FuseSpec=" + FuseSpec + ", "
                   + "FuseIn=" + RatedCurrentOfFuse.ToString() + ", "
                   + "App=" + Application.ToString() + ", "
                   + "Color=" + Color.ToString() + ", "
                   + "Size=" + Size.ToString() + ", "
                   + "handleMount=" + MountingOfHandle.ToString() + ", "
                   + "handleDesign=" + DesignOfHandle.ToString() + ", "
                   + "specials=" + SpecialProductFeatures + ", "
                   + "I2t(iec)=" + LetThroughEnergyWithFuse.ToString() + ", "
                   + "Ic(iec)=" + LetThroughCurrentWithFuse.ToString();
        }

        #endregion

    }
}
