/*
 * Holds the inputs and results of a gearbox shaft and bearing calculation as process-wide static
 * state. This covers gearbox and load data, two bearing records kept as parallel arrays,
 * bearing-seat values, gear-mesh parameters, and shaft notch, material, lubricant, load and result
 * arrays. Every data member is static and no member takes a lock, so all code in the process reads
 * and writes one shared set. DefaultData resets that set in place: lists and arrays keep their
 * objects and are emptied or zeroed, and most scalars go back to zero, null, false or true.
 * Calling DefaultData before filling in a new case clears what an earlier case left, except for
 * the members it does not touch.
 */
using System;
using System.Collections.Generic;

namespace ShaftCalcDemo
{
    /// <summary>
    /// The class declares no instance fields, so every instance sees the same values, and an
    /// instance is needed only to call DefaultData.
    /// </summary>
    public class AlvisData
    {
        #region Variables
        public static string GearboxType { get; set; }
        public static string GearboxStage { get; set; }
        public static int GearboxSize { get; set; }
        /// <summary>
        /// Backing field for GearboxTransmissionNum. The property has no checks, so any double,
        /// including zero or a negative value, is stored as given.
        /// </summary>
        private static double igesNum;
        private static double igesDen;
        /// <summary>
        /// GearboxTransmissionNum, GearboxTransmissionDen and GearboxTransmissionRatio are set
        /// independently, and nothing in this class derives one from the others. DefaultData resets
        /// the ratio but leaves igesNum and igesDen at their last values.
        /// </summary>
        public static double GearboxTransmissionNum
        {
            get { return igesNum; }
            set { igesNum = value; }
        }
        public static double GearboxTransmissionDen
        {
            get { return igesDen; }
            set { igesDen = value; }
        }
        /// <summary>
        /// Initialized to 0.0 when the type is first used and set back to 0.0 by DefaultData.
        /// </summary>
        public static double GearboxTransmissionRatio { get; set; } = 0.0;
        public static double OutputTorque { get; set; } = 0.0;
        public static double OutputSpeed { get; set; } = 0.0;
        public static string GearboxOutputSide { get; set; }
        public static int CircularRadialForce { get; set; }
        public static string GearboxOutputShaftType { get; set; }
        public static double GearboxOutputShaftDiameter { get; set; }
        public static double GearboxOutputShaftLength { get; set; }
        public static int GearboxOutputShaftrotation { get; set; }
        public static string GearboxBearingType { get; set; }
        /// <summary>
        /// i2Length is a string, not a number, and DefaultData sets it to null, so any code that
        /// parses it has to allow for null.
        /// </summary>
        public static string i2Length { get; set; }
        public static string GearboxMountingType { get; set; }
        private static double oilTemperature;
        /// <summary>
        /// Wraps oilTemperature with no validation, the same pattern as the transmission pair.
        /// DefaultData resets it through this property to 0.0.
        /// </summary>
        public static double GearboxOilTemperature
        {
            get { return oilTemperature; }
            set { oilTemperature = value; }
        }
        public static string GearboxOil { get; set; }
        /// <summary>
        /// The seven force lists are created once at type load and have public setters. No code
        /// here keeps their counts equal, so the radial and axial lists can hold different numbers
        /// of entries. DefaultData calls Clear on the current list objects rather than assigning
        /// new ones, so a reference kept elsewhere sees the emptied list. If a setter has stored
        /// null, that Clear call throws NullReferenceException.
        /// </summary>
        public static List<double> RadialForce { get; set; } = new List<double>();
        public static List<double> AxialForce { get; set; } = new List<double>();
        public static List<double> LeverArmRadialForce { get; set; } = new List<double>();
        public static List<double> LeverArmAxialForce { get; set; } = new List<double>();
        public static List<double> AngleRadialForce { get; set; } = new List<double>();
        public static List<double> AngleAxialForce { get; set; } = new List<double>();
        public static List<double> DistanceAxialForce { get; set; } = new List<double>();
        /// <summary>
        /// I3, A3 and the I1Z1 to I3Z2 ints start at zero and are reset to zero by DefaultData.
        /// This class computes nothing from them.
        /// </summary>
        public static double I3 { get; set; } = 0.0;
        public static int I3Z1 { get; set; } = 0;
        public static int I3Z2 { get; set; } = 0;
        public static int I2Z1 { get; set; } = 0;
        public static int I2Z2 { get; set; } = 0;
        public static int I1Z1 { get; set; } = 0;
        public static int I1Z2 { get; set; } = 0;
        public static double A3 { get; set; } = 0.0;
        #endregion

        #region Lager
        // Lagertypen
        public const char Lagertyp_RKL = 'R';
        /// <summary>
        /// These codes are compared as chars, so matching is case-sensitive. Lagertyp_PKL is
        /// lowercase 'p' while every other code is an uppercase letter, and all fifteen codes are
        /// distinct. A LgArt slot cleared by DefaultData holds '\0', which equals none of them.
        /// </summary>
        public const char Lagertyp_SKL = 'S';
        public const char Lagertyp_SKP = 'U';
        public const char Lagertyp_ZSL = 'Y';
        public const char Lagertyp_VPL = 'V';
        public const char Lagertyp_PKL = 'p';
        public const char Lagertyp_ZRL = 'Z';
        public const char Lagertyp_NHL = 'N';
        public const char Lagertyp_KRL = 'K';
        public const char Lagertyp_KRP = 'W';
        public const char Lagertyp_ToL = 'T';
        public const char Lagertyp_PRL = 'D';
        public const char Lagertyp_APL = 'A';
        public const char Lagertyp_SVL = 'X';
        public const char Lagertyp_AXN = 'B';
        // Konstanten
        public const int lgAnz = 2; // Anzahl Lager

        // Traglänge
        public static bool Ca23 { get; set; } = true;
        /// <summary>
        /// Ca23, CaMLC, CaGPhi, CaDIN and Cpv are true both at type load and after DefaultData, so
        /// a reset turns these switches on, not off.
        /// </summary>
        public static bool CaMLC { get; set; } = true;
        public static bool CaGPhi { get; set; } = true;
        public static bool CaDIN { get; set; } = true;
        public static bool Cpv { get; set; } = true;

        // Lager
        public static int[] LgNr { get; set; } = new int[lgAnz];                            // Lagernummer
        /// <summary>
        /// Each bearing array has lgAnz (2) slots, so valid indices are 0 and 1, and the same index
        /// across these arrays refers to one bearing. Index 2 or higher throws
        /// IndexOutOfRangeException. Changing lgAnz resizes every one of these arrays when the type
        /// initializes. Because lgAnz is const, assemblies compiled against it keep the old value
        /// until they are rebuilt.
        /// </summary>
        public static string[] LgKurzz { get; set; } = new string[lgAnz];                   // Bezeichnung 1 - Lager ohne Deckscheiben
        public static string[] LgNachs { get; set; } = new string[lgAnz];                   // Bezeichnung 2 - Deckscheiben
        public static string[] LgReihe { get; set; } = new string[lgAnz];                   // Reihe 0,2,3
        /// <summary>
        /// LgArt holds chars of the same type as the Lagertyp_ codes above, and both slots start as
        /// '\0'.
        /// </summary>
        public static char[] LgArt { get; set; } = new char[lgAnz];                        // Lagerart 
        /// <summary>
        /// LgLuft is one int shared by both bearings, unlike the per-bearing arrays around it.
        /// </summary>
        public static int LgLuft { get; set; } = 0;                                        // CN CN=0 C2=-1 C3=-2 C4=-3
        public static double[] LgD { get; set; } = new double[lgAnz];                       // Innendurchmesser
        public static double[] LgDa { get; set; } = new double[lgAnz];                      // Außendurchmesser
        public static double[] LgB { get; set; } = new double[lgAnz];                       // Breite
        public static double[] LgA { get; set; } = new double[lgAnz];                       // Lagerhöhe
        public static double[] LgR { get; set; } = new double[lgAnz];                       // Fasenabmessung (Nurbreite)
        public static double[] LgC { get; set; } = new double[lgAnz];                       // statische Tragzahl
        public static double[] LgE { get; set; } = new double[lgAnz];                       // dynamische Tragzahl
        public static double[] Lgx1 { get; set; } = new double[lgAnz];                      // Berechnungsfaktor
        public static double[] LgY1 { get; set; } = new double[lgAnz];                      // Berechnungsfaktor
        public static double[] LgY2 { get; set; } = new double[lgAnz];                      // Berechnungsfaktor
        public static double[] LgC0 { get; set; } = new double[lgAnz];                      // Tragzahlfaktor
        public static double[] LgY0 { get; set; } = new double[lgAnz];                      // Lagertyp Axiallager
        public static double[] LgNkin { get; set; } = new double[lgAnz];                    // Grenzdrehzahl
        public static double[] LgNtrm { get; set; } = new double[lgAnz];                    // Referenzdrehzahl
        public static double[] LgMass { get; set; } = new double[lgAnz];                    // Masse
        public static double[] LgSteifC { get; set; } = new double[lgAnz];                  // Steifigkeit
        public static double[] LgSteifD { get; set; } = new double[lgAnz];                  // Dämpfung
        public static double[] LgFv { get; set; } = new double[lgAnz];                      // Viskose Reibung
                                                                                            // Drehschwingungsrechnung
        public static double[] LgTw { get; set; } = new double[lgAnz];                      // Winkelsteifigkeit
                                                                                            // Geometrische Daten
        public static double[] LgMinCN { get; set; } = new double[lgAnz];                   // Mindestradialluft bei CN
        /// <summary>
        /// The minimum and maximum clearance arrays are filled independently, and nothing here
        /// checks that a minimum does not exceed its maximum.
        /// </summary>
        public static double[] LgMaxCN { get; set; } = new double[lgAnz];                   // Maximale Radialluft bei CN
        public static double[] LgMinC3 { get; set; } = new double[lgAnz];                   // Mindestradialluft bei C3
        public static double[] LgMaxC3 { get; set; } = new double[lgAnz];                   // Maximale Radialluft bei C3
        public static double[] LgF0 { get; set; } = new double[lgAnz];                      // Faktor
        public static double[] LgXGaGr { get; set; } = new double[lgAnz];                   // Faktor GPhi
        public static string[] LgKurzzWtp { get; set; } = new string[lgAnz];                // Bezeichnung Wälzlagertestprargamm
        public static int[] LgFunc { get; set; } = new int[lgAnz];                          // Art des Lagers 
        #endregion

        #region Lagerort
        // innerer Ring
        public static double LrWBL { get; set; }
        /// <summary>
        /// Unlike the bearing arrays, the seat values are single scalars, so only one set of seat
        /// data is held at a time. DefaultData sets the numbers to 0.0, the strings to null and the
        /// int directions to 0.
        /// </summary>
        public static double LrLLA { get; set; }
        public static double LrWBLZ { get; set; }
        public static double LrRabPos { get; set; }
        public static double LrFabPos { get; set; }
        public static double LrPhiab { get; set; }
        public static string LrArtAb { get; set; }
        public static int LrKRichtAb { get; set; }
        // äußerer Ring
        public static double LrRanPos { get; set; }
        public static double LrFanPos { get; set; }
        public static double LrPhiAn { get; set; }
        public static string LrArtAn { get; set; }
        public static int LrKRichtAn { get; set; }
        #endregion

        #region Verzahndaten
        // Konstanten
        public const char gearSpur = 'S'; // Spur, geradverzahnt
        /// <summary>
        /// VArt is a char of the same type as these gear codes. Its start and reset value '\0'
        /// equals none of the four codes.
        /// </summary>
        public const char gearBevel = 'K'; // Bevel, Kegelrad
        public const char gearWorm = 'C'; // Worm, Schnecke
        public const char gearWheel = 'R'; // Wheel, Schneckenrad

        // Grunddaten
        public static char VArt { get; set; } = '\0';
        public static int VZ1 { get; set; } = 0;
        public static int VZ2 { get; set; } = 0;
        public static double VX1 { get; set; } = 0.0;
        public static double VX2 { get; set; } = 0.0;
        public static double VkDf1 { get; set; } = 0.0;
        public static double VkDf2 { get; set; } = 0.0;
        public static double VDelta { get; set; } = 0.0;
        public static double VDM { get; set; } = 0.0;
        public static double VAlfa { get; set; } = 0.0;
        public static double VBeta { get; set; } = 0.0;
        public static double VkBeta1 { get; set; } = 0.0;
        public static double VkBeta2 { get; set; } = 0.0;
        public static double VcGamma { get; set; } = 0.0;
        public static double VcDm1 { get; set; } = 0.0;
        public static double VMn { get; set; } = 0.0;
        public static double Mue { get; set; } = 0.0;
        /// <summary>
        /// Driving and Beveltip have no initializer, so, like Helixdir below, they start at the int
        /// default 0. VReli starts as null, and Niemann starts as false. DefaultData restores
        /// exactly these values.
        /// </summary>
        public static int Driving { get; set; }
        public static int Beveltip { get; set; }
        public static string VReli { get; set; }

        // Richtung der Steigungswinkel
        // left/right
        public static int Helixdir { get; set; }
        // ISO/Niemann
        public static bool Niemann { get; set; }
        #endregion

        #region Wellenberechnung
        /// <summary>
        /// C# is case-sensitive, so the property name IF does not clash with the keyword if.
        /// DefaultData sets it to 0.
        /// </summary>
        public static int IF { get; set; }

        /// <summary>
        /// freistichInterpoliert, StandardWelle, KV, rohteilDmr, AnzPassfeder, CB, CS, Lastfall and
        /// Lasttyp are not touched by DefaultData. After a reset they keep whatever was last
        /// assigned, not their initial values of 1, 2000, 0, 0.0, 1, 1, 1, 1 and 1.
        /// </summary>
        public static int freistichInterpoliert { get; set; } = 1;
        public const int wlKAnzSp = 14; // Berechnung Kerbspannung
        public static int StandardWelle { get; set; } = 2000;
        public const int wlMAX = 240;
        /// <summary>
        /// maxPos (16) sizes the per-position shaft arrays below. Being const, it is fixed at
        /// compile time and cannot be changed while the program runs.
        /// </summary>
        public const int maxPos = 16;
        public const int maxWellen = 4;
        public const int maxLager = 3;
        public const int maxStufen = 3;
        public const int maxKraefte = 7;
        public const int maxZusKrafte = 2;
        public const int maxLh = 300000;
        public const int maxF = 999999;
        public const int maxS = 20;
        public const int maxWNV = 2;
        public const int maxSuchwert = 7;
        public const int maxTabSpalten = 250;
        public static int KV { get; set; } = 0;
        /// <summary>
        /// WlKAnz is a separate count, and the arrays do not grow with it. Example: with WlKAnz at
        /// 17, index 16 is past the end of every 16-slot array and throws IndexOutOfRangeException.
        /// </summary>
        public static int WlKAnz { get; set; } = 0;
        public static double Wellenlaenge { get; set; } = 0.0;
        public static double[] WlKPos { get; set; } = new double[maxPos];
        public static double[] WlAbDmr { get; set; } = new double[maxPos];
        public static int[] WlKTyp { get; set; } = new int[maxPos];
        public static double[] WlKD { get; set; } = new double[maxPos];
        public static double[] WlKM { get; set; } = new double[maxPos];
        /// <summary>
        /// Nutbreite is sized with a literal 16, which equals maxPos but would not follow a change
        /// to maxPos.
        /// </summary>
        public static double[] Nutbreite { get; set; } = new double[16];
        public static double[] WlKDa { get; set; } = new double[maxPos];
        public static double rohteilDmr { get; set; } = 0.0;
        public static double[] WlKDi { get; set; } = new double[maxPos];
        public static double[] WlKR { get; set; } = new double[maxPos];
        public static double[] Kerbtiefe { get; set; } = new double[maxPos];
        public static double[] WlKRz { get; set; } = new double[maxPos];
        public static int AnzPassfeder { get; set; } = 1;
        /// <summary>
        /// Materialname, Schmierstoffart and Graufleckentest start as null and return to null after
        /// DefaultData, so readers have to allow for null.
        /// </summary>
        public static string Materialname { get; set; } = null;
        public static int Waermebehandlung { get; set; } = 0;
        public static int Materialgruppe { get; set; } = 0;
        public static double SigmaB { get; set; } = 0.0;
        public static double SigmaS { get; set; } = 0.0;
        public static double SigmaZDw { get; set; } = 0.0;
        public static double SigmaBw { get; set; } = 0.0;
        public static double SigmaTw { get; set; } = 0.0;
        public static string Schmierstoffart { get; set; } = null;
        /// <summary>
        /// These are string constants of the same type as Schmierstoffart. Comparing strings with
        /// == in C# is ordinal and case-sensitive, so "pao" would not equal basePAO.
        /// </summary>
        public const string baseMIN = "MIN";
        public const string basePAO = "PAO";
        public const string basePG = "PG";
        public static double Nue40 { get; set; } = 0.0;
        public static double Nue100 { get; set; } = 0.0;
        public static double Rho15 { get; set; } = 0.0;
        public static int Fzgkraftstufe { get; set; } = 0;
        public static string Graufleckentest { get; set; } = null;
        public static int Graufleckenstufe { get; set; } = 0;
        public static double Eta { get; set; } = 0.0;
        public static double PvldEtaC { get; set; } = 0.0;
        public static double EtaC { get; set; } = 0.0;
        public static double EtaSa1 { get; set; } = 0.0;
        public static double EtaSb1 { get; set; } = 0.0;
        public static double EtaSc1 { get; set; } = 0.0;
        public static double EtaSd1 { get; set; } = 0.0;
        /// <summary>
        /// cB and cS are public fields and are also exposed through CB and CS, so writing through
        /// either name changes the same value. DefaultData resets neither of them.
        /// </summary>
        public static int cB = 1;
        public static int cS = 1;
        public static int CB
        {
            get { return cB; }
            set { cB = value; }
        }
        public static int CS
        {
            get { return cS; }
            set { cS = value; }
        }
        public static int Lastfall { get; set; } = 1;
        public static int Lasttyp { get; set; } = 1;
        /// <summary>
        /// The nine load arrays Mbm to Ttx each hold maxPos slots, one per shaft position index.
        /// </summary>
        public static double[] Mbm { get; set; } = new double[maxPos];
        public static double[] Mba { get; set; } = new double[maxPos];
        public static double[] Mbx { get; set; } = new double[maxPos];
        public static double[] Fzm { get; set; } = new double[maxPos];
        public static double[] Fza { get; set; } = new double[maxPos];
        public static double[] Fzx { get; set; } = new double[maxPos];
        public static double[] Ttm { get; set; } = new double[maxPos];
        public static double[] Tta { get; set; } = new double[maxPos];
        public static double[] Ttx { get; set; } = new double[maxPos];
        /// <summary>
        /// These bearing result arrays are sized with a literal 2, which equals lgAnz but would not
        /// follow a change to it.
        /// </summary>
        public static double[] LgFr { get; set; } = new double[2];
        public static double[] LgFa { get; set; } = new double[2];
        public static double[] LgFx { get; set; } = new double[2];
        public static double[] LgFy { get; set; } = new double[2];
        public static double[] LgPhi { get; set; } = new double[2];
        /// <summary>
        /// SD and SF use a literal 16 like Nutbreite, so their indices line up with the
        /// maxPos-sized arrays only while maxPos stays 16.
        /// </summary>
        public static double[] SD { get; set; } = new double[16];
        public static double[] SF { get; set; } = new double[16];
        /// <summary>
        /// SDmin and SFmin start at a large value rather than zero, and DefaultData also assigns a
        /// large value, not zero.
        /// </summary>
        public static double SDmin { get; set; } = 9.9999999E+06;
        public static double SFmin { get; set; } = 9.9999999E+06;
        public static double[] Lh10 { get; set; } = new double[2];
        public static double[] Lh10na { get; set; } = new double[2];
        public static double[] Lh10_FAG { get; set; } = new double[2];
        public static double[] Lh10_SKF { get; set; } = new double[2];
        public static double[] Lh10aDIN { get; set; } = new double[2];
        public static double[] PV { get; set; } = new double[2];
        public static double[] FS { get; set; } = new double[2];
        #endregion
        /// <summary>
        /// Resets the shared static data in place; since no step depends on another, the order of
        /// the assignments does not matter. Array.Clear(x, 0, x.Length) sets numeric slots to 0,
        /// char slots to '\0' and string slots to null, and keeps each array's object and length.
        /// If any array has been set to null, Array.Clear throws ArgumentNullException, and every
        /// member after it stays unreset. Calling this on any instance resets the values that every
        /// other user of the class sees.
        /// </summary>
        public void DefaultData()
        {
            GearboxType = null;
            GearboxStage = null;
            GearboxSize = 0;
            // The ratio is reset here, but GearboxTransmissionNum and GearboxTransmissionDen are
            // not.
            GearboxTransmissionRatio = 0.0;
            OutputTorque = 0.0;
            OutputSpeed = 0.0;
            GearboxOutputSide = null;
            CircularRadialForce = 0;
            GearboxOutputShaftType = null;
            GearboxOutputShaftDiameter = 0.0;
            GearboxOutputShaftLength = 0.0;
            GearboxOutputShaftrotation = 0;
            GearboxBearingType = null;
            i2Length = null;
            GearboxMountingType = null;
            GearboxOil = null;
            GearboxOilTemperature = 0.0;
            RadialForce.Clear();
            AxialForce.Clear();
            LeverArmRadialForce.Clear();
            LeverArmAxialForce.Clear();
            AngleRadialForce.Clear();
            AngleAxialForce.Clear();
            DistanceAxialForce.Clear();
            I3 = 0.0;
            A3 = 0.0;
            I1Z1 = 0;
            I1Z2 = 0;
            I2Z1 = 0;
            I2Z2 = 0;
            I3Z1 = 0;
            I3Z2 = 0;
            Ca23 = true;
            CaMLC = true;
            CaGPhi = true;
            CaDIN = true;
            Cpv = true;

            // Each call uses the array's current Length, so an array replaced through its setter
            // is cleared in full at whatever size it has. Example: LgArt with 2 slots becomes
            // {'\0', '\0'}, and LgKurzz becomes {null, null}.
            Array.Clear(LgNr, 0, LgNr.Length);
            Array.Clear(LgArt, 0, LgArt.Length);
            Array.Clear(LgB, 0, LgB.Length);
            Array.Clear(LgA, 0, LgA.Length);
            Array.Clear(LgC, 0, LgC.Length);
            Array.Clear(LgE, 0, LgE.Length);
            Array.Clear(LgY1, 0, LgY1.Length);
            Array.Clear(LgSteifC, 0, LgSteifC.Length);
            Array.Clear(LgSteifD, 0, LgSteifD.Length);
            Array.Clear(LgKurzz, 0, LgKurzz.Length);
            Array.Clear(LgNachs, 0, LgNachs.Length);
            Array.Clear(LgReihe, 0, LgReihe.Length);
            Array.Clear(LgD, 0, LgD.Length);
            Array.Clear(LgDa, 0, LgDa.Length);
            Array.Clear(LgR, 0, LgR.Length);
            Array.Clear(Lgx1, 0, Lgx1.Length);
            Array.Clear(LgY2, 0, LgY2.Length);
            Array.Clear(LgC0, 0, LgC0.Length);
            Array.Clear(LgY0, 0, LgY0.Length);
            Array.Clear(LgNkin, 0, LgNkin.Length);
            Array.Clear(LgNtrm, 0, LgNtrm.Length);
            Array.Clear(LgMass, 0, LgMass.Length);
            Array.Clear(LgFv, 0, LgFv.Length);
            Array.Clear(LgTw, 0, LgTw.Length);
            Array.Clear(LgMinCN, 0, LgMinCN.Length);
            Array.Clear(LgMaxCN, 0, LgMaxCN.Length);
            Array.Clear(LgMinC3, 0, LgMinC3.Length);
            Array.Clear(LgMaxC3, 0, LgMaxC3.Length);
            Array.Clear(LgF0, 0, LgF0.Length);
            Array.Clear(LgXGaGr, 0, LgXGaGr.Length);
            Array.Clear(LgKurzzWtp, 0, LgKurzzWtp.Length);
            Array.Clear(LgFunc, 0, LgFunc.Length);

            // Resets the bearing-seat scalars: numbers to 0.0, the LrArtAb and LrArtAn strings to
            // null, and the direction ints to 0.
            LrWBL = 0.0;
            LrLLA = 0.0;
            LrWBLZ = 0.0;
            LrRabPos = 0.0;
            LrFabPos = 0.0;
            LrPhiab = 0.0;
            LrArtAb = null;
            LrKRichtAb = 0;
            LrRanPos = 0.0;
            LrFanPos = 0.0;
            LrPhiAn = 0.0;
            LrArtAn = null;
            LrKRichtAn = 0;

            // After this block VArt matches no gear code, and Niemann is false.
            VArt = '\0';
            VZ1 = 0;
            VZ2 = 0;
            VX1 = 0.0;
            VX2 = 0.0;
            VkDf1 = 0.0;
            VkDf2 = 0.0;
            VDelta = 0.0;
            VDM = 0.0;
            VAlfa = 0.0;
            VBeta = 0.0;
            VkBeta1 = 0.0;
            VkBeta2 = 0.0;
            VcGamma = 0.0;
            VcDm1 = 0.0;
            VMn = 0.0;
            Mue = 0.0;
            Driving = 0;
            Beveltip = 0;
            VReli = null;
            Helixdir = 0;
            Niemann = false;

            IF = 0;

            // The count goes to 0 while the position arrays below are zeroed, so the count and the
            // array contents agree after a reset.
            WlKAnz = 0;
            Wellenlaenge = 0.0;
            Array.Clear(WlKPos, 0, WlKPos.Length);
            Array.Clear(WlAbDmr, 0, WlAbDmr.Length);
            Array.Clear(WlKTyp, 0, WlKTyp.Length);
            Array.Clear(WlKD, 0, WlKD.Length);
            Array.Clear(WlKM, 0, WlKM.Length);
            Array.Clear(Nutbreite, 0, Nutbreite.Length);
            Array.Clear(WlKDa, 0, WlKDa.Length);
            Array.Clear(WlKDi, 0, WlKDi.Length);
            Array.Clear(WlKR, 0, WlKR.Length);
            Array.Clear(Kerbtiefe, 0, Kerbtiefe.Length);
            Array.Clear(WlKRz, 0, WlKRz.Length);
            Materialname = null;
            Waermebehandlung = 0;
            Materialgruppe = 0;
            SigmaB = 0.0;
            SigmaS = 0.0;
            SigmaZDw = 0.0;
            SigmaBw = 0.0;
            SigmaTw = 0.0;
            Schmierstoffart = null;
            Nue40 = 0.0;
            Nue100 = 0.0;
            Rho15 = 0.0;
            Fzgkraftstufe = 0;
            Graufleckentest = null;
            Graufleckenstufe = 0;
            // LgLuft is reset here among the material and lubricant values even though it belongs
            // to the bearing data, and 0 is its CN setting.
            LgLuft = 0;

            // Zeroes every load and result array, including both bearing slots of LgFr to LgPhi.
            Array.Clear(Mbm, 0, Mbm.Length);
            Array.Clear(Mba, 0, Mba.Length);
            Array.Clear(Mbx, 0, Mbx.Length);
            Array.Clear(Fzm, 0, Fzm.Length);
            Array.Clear(Fza, 0, Fza.Length);
            Array.Clear(Fzx, 0, Fzx.Length);
            Array.Clear(Ttm, 0, Ttm.Length);
            Array.Clear(Tta, 0, Tta.Length);
            Array.Clear(Ttx, 0, Ttx.Length);
            Array.Clear(LgFr, 0, LgFr.Length);
            Array.Clear(LgFa, 0, LgFa.Length);
            Array.Clear(LgFx, 0, LgFx.Length);
            Array.Clear(LgFy, 0, LgFy.Length);
            Array.Clear(LgPhi, 0, LgPhi.Length);
            Array.Clear(SD, 0, SD.Length);
            Array.Clear(SF, 0, SF.Length);
            // Restores the large starting value for both minima instead of zeroing them like the
            // SD and SF arrays above.
            SDmin = 9.99999999E+07;
            SFmin = 9.99999999E+07;
            // All five life arrays and PV and FS go back to two zero slots, one per bearing.
            Array.Clear(Lh10, 0, Lh10.Length);
            Array.Clear(Lh10na, 0, Lh10na.Length);
            Array.Clear(Lh10_FAG, 0, Lh10_FAG.Length);
            Array.Clear(Lh10_SKF, 0, Lh10_SKF.Length);
            Array.Clear(Lh10aDIN, 0, Lh10aDIN.Length);
            Array.Clear(PV, 0, PV.Length);
            Array.Clear(FS, 0, FS.Length);
            // The efficiency scalars are the last members reset. Once this line is reached, every
            // earlier Clear call has succeeded.
            Eta = 0.0;
            PvldEtaC = 0.0;
            EtaC = 0.0;
            EtaSa1 = 0.0;
            EtaSb1 = 0.0;
            EtaSc1 = 0.0;
            EtaSd1 = 0.0;
        }
    }
}
