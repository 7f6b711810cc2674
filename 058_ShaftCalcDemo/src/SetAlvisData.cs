/*
 * Translates gearbox, motor and load inputs, held as plain properties, into the fields of the drv
 * member of a data_all object, re-coding letter and integer codes into the values that object
 * expects. A caller sets the properties, then calls SetInterfaceDataToAlvisDataProp for the
 * gearbox and motor description and SetInterfaceDataToAlvisDataLoad for the operating load. Both
 * methods write into the passed object and read nothing back from it except values written earlier
 * in the same method. Inside the first method the step order matters, because later mappings read
 * drv fields that earlier steps set. The result lists start empty and neither method touches them.
 */
using System;
using System.Collections.Generic;
using HydraShaftCalcInterfaces;
using s_al = ShaftCalcDemo;

namespace ShaftCalcDemo
{
    /// <summary>
    /// Holds input values that a caller sets, plus result collections that start as empty lists and
    /// so are never null on a new instance. The two methods below copy the inputs into a passed
    /// data_all.
    /// </summary>
    public class SetAlvisData
    {
        // Data to be set -------------------------------------------

        // Gearbox and motor data -----------------------------------

        // Gearbox type
        public string GearboxType { get; set; }

        // Gearbox stage
        public string GearboxStage { get; set; }

        // Gearbox size
        public int GearboxSize { get; set; }

        // Gearbox transmission ratio numerator
        public long GearboxTransmissionNum { get; set; }

        // Gearbox transmission ratio denominator
        public long GearboxTransmissionDen { get; set; }

        // Gearbox transmission ratio
        public double GearboxTransmissionRatio { get; set; }

        // Output shaft sealing
        public int OutputShaftSealing { get; set; }

        // Gearbox output side
        public string GearboxOutputSide { get; set; }

        // Gearbox output shaft type
        public string GearboxOutputShaftType { get; set; }

        // Gearbox output shaft diameter
        public double GearboxOutputShaftDiameter { get; set; }

        // Gearbox output shaft length
        public double GearboxOutputShaftLength { get; set; }

        // Gearbox bearingtype
        public int GearboxBearingType { get; set; }

        // Gearbox adapter type
        public int GearboxAdapterType { get; set; }

        // Gearbox mounting type
        public string GearboxMountingType { get; set; }

        // Mounting position
        public int MountingPosition { get; set; }

        // Gearbox oil
        public string GearboxOil { get; set; }

        // Motor type
        public int MotorType { get; set; }

        // Motor frame size
        public double MotorFrameSize { get; set; }

        // Motor rated power
        public double MotorRatedPower { get; set; }

        // Motor rated speed
        public double MotorRatedSpeed { get; set; }

        // Motor ventilation
        public int MotorVentilation { get; set; }

        // Gearbox data ---------------------------------------------

        // Output torque
        public double OutputTorque { get; set; }

        // Maximum output torque
        public double OutputTorqueMax { get; set; }

        // Effective output torque
        public double OutputTorqueEff { get; set; }

        // Output speed
        public double OutputSpeed { get; set; }

        // Effective output speed
        public double OutputSpeedEff { get; set; }

        // Rotation direction #1
        public int RotationDirection1 { get; set; }

        // Backdriveability #1
        public int BackwardsDriven1 { get; set; }

        // Gearbox oil temperature 
        public double GearboxOilTemperature { get; set; }

        // Ambient temperature
        public double AmbientTemperature { get; set; }

        // Radial force #1
        public double RadialForce1 { get; set; }

        // Lever arm radial force #1
        public double LeverArmRadialForce1 { get; set; }

        // Angle of radial force #1
        public double AngleRadialForce1 { get; set; }

        // Circular radial force #1
        public int CircularRadialForce1 { get; set; }

        // Results --------------------------------------------------

        // Static safety values intermediate shaft
        public List<double> IntermediateShaftSafetySD { get; set; } = new List<double>();

        // Static safety values intermediate shaft
        public List<double> IntermediateShaftSafetySF { get; set; } = new List<double>();

        // Static safety values output shaft
        public List<double> OutputShaftSafetySD { get; set; } = new List<double>();

        // Static safety values output shaft
        public List<double> OutputShaftSafetySF { get; set; } = new List<double>();

        // Bearing strength intermediate shaft
        public List<double> IntermediateShaftBearingStrengthFS { get; set; } = new List<double>();

        // Bearing strength output shaft
        public List<double> OutputShaftBearingStrengthFS { get; set; } = new List<double>();

        // Elements utilization
        public List<double> ElementsUtilization { get; set; } = new List<double>();

        // Bearing lifetime intermediate shaft
        public List<double> IntermediateShaftBearingLifetime { get; set; } = new List<double>();

        // Bearing lifetime output shaft
        public List<double> OutputShaftBearingLifetime { get; set; } = new List<double>();

        // Bearing lifetime
        public double BearingLifetime { get; set; }

        // Bearing lifetime output shaft
        public double BearingLifetimeOutputShaft { get; set; }

        // Mechanical utilization output stage
        public double MechanicalUtilizationOutputStage { get; set; }

        // Mechanical utilization output shaft
        public double MechanicalUtilizationOutputShaft { get; set; }

        // Mechanical utilization
        public double MechanicalUtilization { get; set; }

        // Utilization values
        public List<double> IntermediateShaftSafetySDUtilization { get; set; } = new List<double>();

        // Utilization values
        public List<double> IntermediateShaftSafetySFUtilization { get; set; } = new List<double>();

        // Utilization values
        public List<double> OutputShaftSafetySDUtilization { get; set; } = new List<double>();

        // Utilization values
        public List<double> OutputShaftSafetySFUtilization { get; set; } = new List<double>();

        // Utilization values
        public List<double> IntermediateShaftBearingUtilization { get; set; } = new List<double>();

        // Utilization values
        public List<double> OutputShaftBearingUtilization { get; set; } = new List<double>();

        // Utilization values
        public List<double> GearboxHousingUtilization { get; set; } = new List<double>();

        // Utilization values
        public List<double> IntermediateShaftBearingStrengthFSUtilization { get; set; } = new List<double>();

        // Utilization values
        public List<double> OutputShaftBearingStrengthFSUtilization { get; set; } = new List<double>();


        // Sets data to be read from collecting class
        // from inteface to Alvis-Dataclass
        public void SetInterfaceDataToAlvisDataProp(s_al.data_all alldata)
        {
            // Project and comment text are reset to empty and the sprache field to zero on every
            // call, overwriting whatever the passed object already held.
            alldata.drv.projekt = "";
            alldata.drv.kommentar = "";
            alldata.drv.sprache = 0;

            // Type and stage are re-coded as a pair: "-"/"E" and "T"/"E" both become "E"/"E",
            // "T"/"Z" becomes "-"/"Z", and any other pair, including "T" with some other stage, is
            // copied unchanged. The comparisons are ordinal and case-sensitive, so lower-case
            // codes fall through to the copy branch.
            if (GearboxType == "-" && GearboxStage == "E")
            {
                alldata.drv.getriebetyp = "E";
                alldata.drv.stufenzahl = "E";
            }
            else if (GearboxType == "T" && GearboxStage == "E")
            {
                alldata.drv.getriebetyp = "E";
                alldata.drv.stufenzahl = "E";
            }
            else if (GearboxType == "T" && GearboxStage == "Z")
            {
                alldata.drv.getriebetyp = "-";
                alldata.drv.stufenzahl = "Z";
            }
            else
            {
                alldata.drv.getriebetyp = GearboxType;
                alldata.drv.stufenzahl = GearboxStage;
            }

            // Invariant culture keeps the number text independent of the current thread culture.
            alldata.drv.getriebebaugroesse = Convert.ToString(GearboxSize, System.Globalization.CultureInfo.InvariantCulture);

            alldata.drv.uebersetzung_z = GearboxTransmissionNum;
            alldata.drv.uebersetzung_n = GearboxTransmissionDen;
            // The ratio is recomputed from numerator and denominator, for example 35 and 2 give
            // 17.5. A zero denominator yields infinity or NaN from double division rather than an
            // exception.
            alldata.drv.uebersetzung = (double)GearboxTransmissionNum / (double)GearboxTransmissionDen;

            // Mounting type
            switch (GearboxMountingType)
            {
                // "P", "Z" and "D" map to "F", while "F", "B" and any other value, including null,
                // map to "-".
                case "F":
                    alldata.drv.getriebebefestigung = "-";
                    break;
                case "P":
                    alldata.drv.getriebebefestigung = "F";
                    break;
                case "B":
                    alldata.drv.getriebebefestigung = "-";
                    break;
                case "Z":
                    alldata.drv.getriebebefestigung = "F";
                    break;
                case "D":
                    alldata.drv.getriebebefestigung = "F";
                    break;
                default:
                    alldata.drv.getriebebefestigung = "-";
                    break;
            }

            // This must run after the type mapping above, because case "V" reads the already
            // mapped getriebetyp, not GearboxType. For example, mounting "P" with a mapped type of
            // "H" stays "V". "W" becomes "2", "H", "M", "U", "R" and "C" are copied, and anything
            // else, including null, becomes "V".
            switch (GearboxOutputShaftType)
            {
                case "V":
                    if (GearboxMountingType == "P" && alldata.drv.getriebetyp != "H")
                    {
                        alldata.drv.art_abtrieb = "P";
                    }
                    else
                    {
                        alldata.drv.art_abtrieb = "V";
                    }
                    break;
                case "W":
                    alldata.drv.art_abtrieb = "2";
                    break;
                case "H":
                    alldata.drv.art_abtrieb = "H";
                    break;
                case "M":
                    alldata.drv.art_abtrieb = "M";
                    break;
                case "U":
                    alldata.drv.art_abtrieb = "U";
                    break;
                case "R":
                    alldata.drv.art_abtrieb = "R";
                    break;
                case "C":
                    alldata.drv.art_abtrieb = "C";
                    break;
                default:
                    alldata.drv.art_abtrieb = "V";
                    break;
            }

            // This overrides the switch result for any "T" input. It tests the raw GearboxType, so
            // it applies even when the type mapping turned "T" into "E" or "-".
            if (GearboxType == "T")
            {
                alldata.drv.art_abtrieb = "C";
            }

            // Invariant culture always writes a decimal point. For example, 40.5 becomes "40.5"
            // and not "40,5" under a culture that uses comma decimals.
            alldata.drv.dmr_abtrieb = Convert.ToString(GearboxOutputShaftDiameter, System.Globalization.CultureInfo.InvariantCulture);
            alldata.drv.lwe_abtrieb = Convert.ToString(GearboxOutputShaftLength, System.Globalization.CultureInfo.InvariantCulture);

            if (GearboxAdapterType == 0)
            {
                alldata.drv.art_antrieb = null;
            }
            else
            {
                alldata.drv.art_antrieb = null;
            }

            // Code 1 depends on art_abtrieb from the previous steps, including the "T" override:
            // "M", "U" or "R" give "n", and everything else gives "v". For example, GearboxType
            // "T" forces "C", so code 1 yields "v". Code 0 and unknown codes give "n", and 2 gives
            // "a".
            switch (GearboxBearingType)
            {
                case 0:
                    alldata.drv.art_lagerung = "n";
                    break;
                case 1:
                    if (alldata.drv.art_abtrieb == "M" || alldata.drv.art_abtrieb == "U" || alldata.drv.art_abtrieb == "R")
                    {
                        alldata.drv.art_lagerung = "n";
                    }
                    else
                    {
                        alldata.drv.art_lagerung = "v";
                    }
                    break;
                case 2:
                    alldata.drv.art_lagerung = "a";
                    break;
                default:
                    alldata.drv.art_lagerung = "n";
                    break;
            }
          

            // A null side falls back to "A". An empty string is not null and is copied as is.
            if (GearboxOutputSide == null)
            {
                alldata.drv.seite_abtrieb = "A";
            }
            else
            {
                alldata.drv.seite_abtrieb = GearboxOutputSide;
            }

            // This is written with the same fixed value on every call, regardless of the inputs.
            alldata.drv.montagenorm = "N388.05";

            // Only 1 gives "S"; 0 and any unknown code give "B".
            switch (MotorType)
            {
                case 0:
                    alldata.drv.motor_art = "B";
                    break;
                case 1:
                    alldata.drv.motor_art = "S";
                    break;
                default:
                    alldata.drv.motor_art = "B";
                    break;
            }

            // Frame size is stored as invariant-culture text, and rated power is multiplied by
            // 1000, for example 1.5 becomes 1500.
            alldata.drv.motorbaugroesse_iec = Convert.ToString(MotorFrameSize, System.Globalization.CultureInfo.InvariantCulture);
            alldata.drv.motornennleistung = MotorRatedPower * 1000;
            // The oil name is copied unchanged, so a null property leaves a null field.
            alldata.drv.oelname_block = GearboxOil;
        }

        // Sets data to be read from collecting class
        // from inteface to Alvis-Dataclass
        public void SetInterfaceDataToAlvisDataLoad(s_al.data_all alldata)
        {
            // This true value is always overwritten by the BackwardsDriven1 branch below, so the
            // final value depends only on that input. Both eingabe flags are cleared on every
            // call.
            alldata.drv.antrieb_welle1 = true;
            alldata.drv.eingabe_t_an = false;
            alldata.drv.eingabe_n_an = false;

            // Torque is multiplied by 1000 before storing, for example 250 becomes 250000, while
            // speed is copied unscaled.
            alldata.drv.t_ab = OutputTorque * 1000;
            alldata.drv.n_ab = OutputSpeed;

            // Both factors are fixed at 1 on every call, and no property of this class changes
            // them.
            alldata.drv.c_b = 1;
            alldata.drv.c_s = 1;

            // The temperatures are copied without any conversion or range check.
            alldata.drv.umgebungstemperatur = AmbientTemperature;
            alldata.drv.oel_temperatur = GearboxOilTemperature;

            // Only 1 gives false; 0 and any other value give true.
            if (BackwardsDriven1 == 0)
            {
                alldata.drv.antrieb_welle1 = true;
            }
            else if (BackwardsDriven1 == 1)
            {
                alldata.drv.antrieb_welle1 = false;
            }
            else
            {
                alldata.drv.antrieb_welle1 = true;
            }

            // 0 maps to +1 and 1 maps to -1. Any other value falls back to +1, the same as 0.
            if (RotationDirection1 == 0)
            {
                alldata.drv.drehricht_abtrieb = 1;
            }
            else if (RotationDirection1 == 1)
            {
                alldata.drv.drehricht_abtrieb = -1;
            }
            else
            {
                alldata.drv.drehricht_abtrieb = 1;
            }

            // One entry is appended to each of the four lists instead of replacing their contents,
            // so the lists grow in step. Calling this method twice on the same object leaves two
            // entries in each. The lists must already exist on drv, because Add is called on them
            // directly.
            alldata.drv.fr1_ab.Add(RadialForce1);
            alldata.drv.hfr1_ab.Add(LeverArmRadialForce1);
            alldata.drv.phifr1_ab.Add(AngleRadialForce1);
            alldata.drv.frad_umlaufend.Add(CircularRadialForce1);

        }


    }
}
