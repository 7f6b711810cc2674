namespace ShaftCalcDemo
{
    using System;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Single-letter codes for gearbox build variants. Several letters repeat across groups, such
    /// as "F", "H" and "K", so a code only means something together with its group.
    /// </summary>
    public static class ConstantGearboxProp
    {
        
        #region Konstanten ****
        
        #region Baureihe Getriebe
        
        /// <summary>
        /// Each series code is one letter except Getriebe_1Stuf, which is three. Code that reads
        /// the series from a fixed position must allow for that.
        /// </summary>
        public const string Getriebe_Stirn = "-";
        
        public const string Getriebe_Flach = "F";
        
        public const string Getriebe_Kegel = "K";
        
        public const string Getriebe_Schne = "C";
        
        public const string Getriebe_Haeng = "H";
        
        public const string Getriebe_Keg_Z = "B";
        
        public const string Getriebe_Einst = "E";
        
        /// <summary>
        /// This is the only series code longer than one character.
        /// </summary>
        public const string Getriebe_1Stuf = "VAR";
        
        public const string Getriebe_SC = "S";
        
        public const string Getriebe_Cavex = "A";
        
        public const string Getriebe_Solar = "T";
        #endregion
        
        #region Sonstiges
        
        /// <summary>
        /// Number-of-stages codes. Welle_Z, Welle_D and Welle_E use the same letters, so code may
        /// be comparing stage codes against shaft codes.
        /// </summary>
        public const string Stufenzahl_E = "E";
        
        public const string Stufenzahl_Z = "Z";
        
        public const string Stufenzahl_D = "D";
        
        /// <summary>
        /// "H" is used for the hollow output shaft and also for Getriebe_Haeng, so the field being
        /// checked has to be known.
        /// </summary>
        public const string Abtriebswelle_voll = "V";
        
        public const string Abtriebswelle_hohl = "H";
        
        /// <summary>
        /// The code for the two-shaft-end output is the digit "2", not a letter.
        /// </summary>
        public const string Abtriebswelle_2WE = "2";
        #endregion
        
        #region Anbaumöglichkeiten
        
        /// <summary>
        /// Foot mounting uses "-", the same character as Getriebe_Stirn.
        /// </summary>
        public const string Befestigung_Fuss = "-";
        
        public const string Befestigung_Flansch = "F";
        #endregion
        
        #region Wellen
        
        /// <summary>
        /// Shaft and side codes. Side A and side B share their letters with Laterne_K3O and
        /// Laterne_K3M.
        /// </summary>
        public const string Welle_Z = "Z";
        
        public const string Welle_D = "D";
        
        public const string Welle_E = "E";
        
        public const string Seite_A = "A";
        
        public const string Seite_B = "B";
        #endregion
        
        #region Motoranbau
        
        /// <summary>
        /// The short motor-mount codes "5" and "4" match the last digits of the .05 and .40 norm
        /// strings below.
        /// </summary>
        public const string N388_05 = "5";
        
        public const string N388_40 = "4";
        
        /// <summary>
        /// The full norm strings come in .05 and .40 pairs for each motor family.
        /// </summary>
        public const string MoN_N388_05 = "N388.05";
        
        public const string MoN_N388_40 = "N388.40";
        
        public const string CPL_N380_05 = "N380.05";
        
        public const string CPL_N380_40 = "N380.40";
        
        public const string Simo_N393_05 = "N393.05";
        
        public const string Simo_N393_40 = "N393.40";
        #endregion
        
        #region Laterne
        
        /// <summary>
        /// Single-character lantern codes. Welle_Motor sits in this group and uses "3", so it must
        /// stay different from every lantern code.
        /// </summary>
        public const string Laterne_K2M = "J";
        
        public const string Laterne_K2O = "I";
        
        public const string Laterne_K3M = "B";
        
        public const string Laterne_K3O = "A";
        
        public const string Laterne_K4 = "T";
        
        /// <summary>
        /// Laterne_K5 is the digit "1". It is not the letter "I" used by Laterne_K2O.
        /// </summary>
        public const string Laterne_K5 = "1";
        
        public const string Laterne_K8 = "8";
        
        public const string Laterne_APM = "L";
        
        public const string Laterne_APO = "K";
        
        public const string Laterne_AM = "O";
        
        public const string Laterne_AO = "N";
        
        public const string Laterne_KS = "G";
        
        public const string Laterne_ERI = "F";
        
        public const string Laterne_ERIC = "W";
        
        /// <summary>
        /// This motor-shaft code is in the lantern group, so it shares its character space with the
        /// lantern codes.
        /// </summary>
        public const string Welle_Motor = "3";
        #endregion
        
        #region Abtriebsart
        
        /// <summary>
        /// "ohne" is the only output-type code longer than one character, so a one-character
        /// comparison will never match it.
        /// </summary>
        public const string Abtrieb_ohne = "ohne";

        /// <summary>
        /// Output-type codes. Sonder2 to Sonder5 are the digits "4" to "7", and "4" and "5" also
        /// appear as motor-mount codes.
        /// </summary>
        public const string Abtrieb_MischerV = "M";
        
        public const string Abtrieb_MischerH = "U";
        
        public const string Abtrieb_Ruehrer = "R";
        
        public const string Abtrieb_Extruder = "X";
        
        public const string Abtrieb_Flansch = "Q";

        public const string Abtrieb_Flansch_I2L = "P";

        public const string Abtrieb_Kuehlturm = "C";
        
        public const string Abtrieb_Sonder1 = "S";
        
        public const string Abtrieb_Sonder2 = "4";
        
        public const string Abtrieb_Sonder3 = "5";
        
        public const string Abtrieb_Sonder4 = "6";
        
        public const string Abtrieb_Sonder5 = "7";
        #endregion
        
        #region Lager
        
        /// <summary>
        /// Upper limit on bearings. It is shown here next to the bearing type letters but is not
        /// used in any code shown.
        /// </summary>
        public const int max_bearings = 3;
        
        /// <summary>
        /// Bearing type letters. Lagertyp_RKL "R" differs from Lagerung_RKL "l", so bearing type
        /// and bearing arrangement must not be mixed up.
        /// </summary>
        public const string Lagertyp_RKL = "R";
        
        public const string Lagertyp_SKL = "S";
        
        public const string Lagertyp_SKP = "U";
        
        public const string Lagertyp_ZSL = "Y";
        
        public const string Lagertyp_VPL = "V";
        
        public const string Lagertyp_PKL = "P";
        
        public const string Lagertyp_ZRL = "Z";
        
        public const string Lagertyp_NHL = "N";
        
        public const string Lagertyp_KRL = "K";

        public const string Lagertyp_KRP = "W";
        
        public const string Lagertyp_ToL = "T";
        
        public const string Lagertyp_PRL = "D";
        
        public const string Lagertyp_APL = "A";
        
        public const string Lagertyp_SVL = "X";
        
        public const string Lagertyp_AXN = "B";
        #endregion
        
        #region Verzahnung
        
        /// <summary>
        /// Gear kind codes. Spur, bevel and worm use the same letters as Verzahnungsart_Stirn,
        /// Kegel and Schne.
        /// </summary>
        public const string gearkind_spur = "S";
        
        public const string gearkind_bevel = "K";
        
        public const string gearkind_worm = "C";
        
        public const string gearkind_cwheel = "R";

        /// <summary>
        /// The worm-profile codes all start with "Z" and are two characters. Schneckenrad is a
        /// single "R", the same as gearkind_cwheel.
        /// </summary>
        public const string Schnecke_Cavex = "ZC";

        public const string Schnecke_Form_A = "ZA";

        public const string Schnecke_Form_N = "ZN";

        public const string Schnecke_Form_I = "ZI";

        public const string Schnecke_Form_K = "ZK";
        
        public const string Schneckenrad = "R";
        #endregion

        #region Lagerung

        /// <summary>
        /// Bearing arrangement codes are lower-case. A comparison that ignores case would mix them
        /// up with the upper-case bearing types.
        /// </summary>
        public const string Lagerung_Normal = "n";

        public const string Lagerung_Verst = "v";

        public const string Lagerung_Axial = "a";

        public const string Lagerung_RKL = "l";

        public const string Lagerung_BS = "b";

        public const string Lagerung_1 = "s";

        public const string Lagerung_2 = "p";

        public const string Lagerung_vorgespannt = "u";

        public const string Lagerung_Test = "r";

        /// <summary>
        /// A text marker for a dummy bearing, written out in full rather than as a single-letter
        /// code.
        /// </summary>
        public const string dummy_lager = "DUMMY";
        #endregion

        #region Öle

        /// <summary>
        /// Base-oil type codes. They match the oilbase string the bearing library takes.
        /// </summary>
        public const string base_min = "MIN";

        public const string base_pao = "PAO";

        public const string base_pg = "PG";

        #endregion

        #region Positionen
        /// <summary>
        /// Maps mounting positions M1 to M6 to indices 0 to 5, but not in order. For example, M2 is
        /// 5 and M5 is 1, so loop order by index is not position order.
        /// </summary>
        public const int pos_m1 = 0;

        public const int pos_m2 = 5;

        public const int pos_m3 = 3;

        public const int pos_m4 = 4;

        public const int pos_m5 = 1;

        public const int pos_m6 = 2;
        #endregion

        #region Getriebeparameter
        /// <summary>
        /// These use the same letters as the gearkind codes for the same gear types.
        /// </summary>
        public const string Verzahnungsart_Stirn = "S";

        public const string Verzahnungsart_Kegel = "K";

        public const string Verzahnungsart_Schne = "C";

        #endregion

        #region Motorparameter
        public const string motor_Standart = "B";

        public const string motor_Servo = "S";

        public const string motor_IEC = "I";

        public const string motor_Nema = "N";

        #endregion

        #region Ausgabe
        /// <summary>
        /// Output-level switch: 0 for customer output, 1 for internal output.
        /// </summary>
        public const Int32 ausgabe_kunde = 0;

        public const Int32 ausgabe_intern = 1;
        #endregion

        #region Limits
        /// <summary>
        /// Limits on the count of pf, shafts and pv. With max_shaft at 4, valid shaft indices are 0
        /// to 3.
        /// </summary>
        public const int max_pf = 3;

        public const int max_shaft = 4;

        public const int max_pv = 2;

        #endregion

        #region Standart IDs für Methoden
        /// <summary>
        /// Numeric method IDs. They skip 8, 11 to 14, 18, 19 and 21, and id_pv (15) is listed after
        /// id_werkst (22), so values must not be inferred from their order.
        /// </summary>
        public const int id_str = 1;

        public const int id_sht = 2;

        public const int id_brs = 3;

        public const int id_brg = 4;

        public const int id_grh = 5;

        public const int id_grb = 6;

        public const int id_grw = 7;

        public const int id_mot = 9;

        public const int id_dzp = 10;

        public const int id_pf = 16;

        public const int id_wtp = 17;

        public const int id_ocl = 20;

        public const int id_werkst = 22;

        public const int id_pv = 15;

        #endregion

        #endregion


    }
    
    /// <summary>
    /// Notch-type numbers from 0 to 12. ShaftSafetyCalc only calculates notches whose kerbtyp is
    /// above 0, so lk_abschn is never sent to the library.
    /// </summary>
    public static class ConstantKerbfall
    {
        
        #region Konstanten ****
        
        #region Konstanten ASHIST - READ_SHAFTS
        
        /// <summary>
        /// A value of 0 means a plain section with no notch, and compute_all_shafts skips it.
        /// </summary>
        public const int lk_abschn = 0;
        
        public const int lk_pf_nut = 1;
        
        public const int lk_pv_sitz = 2;
        
        public const int lk_keilwelle = 3;
        
        public const int lk_spitzkerbe = 4;
        
        public const int lk_rechtecknut = 5;
        
        public const int lk_rundnut = 6;
        
        public const int lk_absatz = 7;
        
        public const int lk_freistich = 8;
        
        public const int lk_querbohrung = 9;
        
        public const int lk_kerbzahnwelle = 10;
        
        public const int lk_evolventenverz = 11;

        public const int lk_glatt = 12;

        #endregion
        
        #endregion

        
    }

    /// <summary>
    /// Funktionen aus der SGM_0167.dll
    /// DLL für ISO 281 und DIN 736 Rechnung
    /// Berechung der Lagerung für die digitale Datenbank
    /// </summary>
    public static class SGM0167Functions
    {

        /// <summary>
        /// Methode:	dll_init32
        /// mit dieser Funktion sind alle Rechten zu setzen ! Die DLL laeuft sonst im DEMO-Modus
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("SGM_0167.dll", EntryPoint = "#2")]
        public static extern int dll_init32(int key11, int key12, int key21, int key22);


        /// <summary>
        /// Methode:	dll_get_state
        /// Auslesen des Fehlerspeichers der DLL.
        /// MASK(E_WALZL, E_GEO):	1/2	 Datenfehler Lager
        /// MASK(E_SCHMIERUNG, E_WALZL):	9/1	 Lager vorhanden, aber Fehler bei Schmierdaten
        /// MASK(E_SCHMIERUNG):	8	Schmierfehler vorhanden, aber kein Lager fuer Schmierung zustaendig
        /// MASK(E_EXECUTE):	16	dll_execute: vor Betriebsstart Fehler vorhanden
        /// MASK(E_OEL_WF):	32	Oelwerkstoffdaten fehlerhaft
        /// MASK(E_DOKU):	64	Fehler in Doku-Datei
        /// MASK(E_SQL):	1024	SQL Fehler - i_errata ist gesetzt
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("SGM_0167.dll", EntryPoint = "#3")]
        public static extern int dll_get_state();


        /// <summary>
        /// Methode:	dll_data_clear
        /// Die Datenfelder der Lager werden zurueckgesetzt. An- und Abschaltung DIN742
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("SGM_0167.dll", EntryPoint = "#6")]
        public static extern int dll_data_clear();


        /// <summary>
        /// Methode:	dll_set_execute
        /// Parametersatz erzeugen. Damit werden alle Lager in der gebaute Datenstruktur geschrieben und bei protokoll=TRUE eine Dokudatei erzeugt. Naehere Angaben unten Zusammenstellung der zulaessigen Parameter
        /// param[in]	welle	int	Angabe der Wellennummer 0..max, -1 = Pruefvorspannung
        /// param[in]	lager	int	Angabe der Lagernummer 0..max, -1 = Schmierung
        /// param[in]	bear_opmode	int	Lagerbetriebszustand=0, Normalbetrieb=1, Dauerlauf=2
        /// param[in]	kurzz	string	Kurzzeichen z.B. GMN1
        /// param[in]	nachs	string	Nachsatzzeichen z. B. MA
        /// param[in]	reihe	string	Dimensionsreihe z B. 02
        /// param[in]	art	string	Lagerart nach Katalog
        /// param[in]	luft	double	vorhandene Luft (Rechnung Pruefvorspannung bzw. Dauerlauf, Voreinstellung)
        /// param[in]	d	double	Wellendurchmesser
        /// param[in]	da	double	Gehaeusedurchmesser
        /// param[in]	b	double	Breite
        /// param[in]	a	double	Abstand
        /// param[in]	alfa	double	Kontaktwinkel
        /// param[in]	c	double	dyn Tragzahl
        /// param[in]	e	double	Durchmesserverhaeltnis
        /// param[in]	x1	double	Lastfaktoren (falls nicht angegeben, 1)
        /// param[in]	y0	double	Lastfaktoren (falls nicht angegeben, 1)
        /// param[in]	y1	double	Lastfaktoren (falls nicht angegeben, 1)
        /// param[in]	y2	double	Lastfaktoren (falls nicht angegeben, 1)
        /// param[in]	c0	double	stat Tragzahl
        /// param[in]	nkin	double	Grenzdrehzahl Fett
        /// param[in]	ntrm	double	Grenzdrehzahl Oel
        /// param[in]	mass	double	Lagergewicht NUR FÜR KUGELLAGER
        /// param[in]	steif_c	double	Radialsteifigkeit bei Lagerluft 0 NUR FÜR KUGELLAGER
        /// param[in]	steif_d	double	Radialsteifigkeit bei doppelter Lagerluft (Lagerluft Mittelwert)NUR FÜR KUGELLAGER
        /// param[in]	Fv	double	Vorlast (Faktor 10N nach Alvis), nach Katalog GMN: Lager muss betriebsbereit mit Vorlast montiert werden oder muss voll vorgespannt sein
        /// param[in]	Tw	double	Wellentemperatur (nur Rechnung mit Lagerluft Null)
        /// param[in]	xGaGr	double	Faktor xGaGr fuer dynamische Belastung nach SFK15201
        /// param[in]	fo	double	Tragzahlrelationsfaktor fuer Drucklinie SFK15206
        /// param[in]	kurzz_wtp	string	Werkstoffkurzzeichen
        /// param[in]	fr	double	Radialkraft (mit Faktor 10N nach Alvis)
        /// param[in]	fa	double	Axialkraft (mit Faktor 10N nach Alvis)
        /// param[in]	fx	double	Querkraft im Abstand x (mit Faktor 10N nach Alvis)
        /// param[in]	fy	double	Querkraft im Abstand y (mit Faktor 10N nach Alvis)
        /// param[in]	n	double	Drehzahl (voreingestellt)
        /// param[in]	phi	double	Schraeglaufwinkel (voreingestellt)
        /// param[in]	cb	double	Steifigkeit
        /// param[in]	cs	double	Schmierfilmsteifigkeit
        /// param[in]	oilname	string	Name
        /// param[in]	oilbase	string	Basisoeltyp
        /// param[in]	nue40	double	Anforderung Viskositaet bei 40 Grad Celsius
        /// param[in]	nue100	double	Anforderung Viskositaet bei 100 Grad Celsius
        /// param[in]	oiltemp	double	Oeltemperatur
        /// param[in]	v	double	Sommer Winterbetrieb (voreingestellt)
        /// param[in]	ec	double	hydraulische Druckviskositaetsgleichung (voreingestellt)
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("SGM_0167.dll", EntryPoint = "#8")]
        public static extern IntPtr dll_set_execute(
      [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool c_a23,
      [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool c_aMLC,
      [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool c_aGPhi,
      [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool c_aDIN,
      [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool c_pv, int wellennummer, int lagernummer, int bear_opmode,
            [MarshalAs(UnmanagedType.BStr)] string kurzz, [MarshalAs(UnmanagedType.BStr)] string nachs, [MarshalAs(UnmanagedType.BStr)] string reihe, [MarshalAs(UnmanagedType.BStr)] string art, int lluft,
            Double d, Double da, Double b, Double a, Double r, Double c, Double e,
            Double x1, Double y0, Double y1, Double y2, Double c0,
            Double nkin, Double ntrm, Double mass, Double steif_c, Double steif_d,
            Double Fv, Double Tw, Double min_CN, Double max_CN, Double min_C3, Double max_C3,
            Double xGaGr, Double f0,
            [MarshalAs(UnmanagedType.BStr)] string kurzz_wtp,
            Double fr, Double fa, Double fx, Double fy, Double n, Double phi, Double cb, Double cs,
            [MarshalAs(UnmanagedType.BStr)] string oilname,
            [MarshalAs(UnmanagedType.BStr)] string oilbase, Double nue40, Double nue100, Double oiltemp, Double v, Double ec);


        /// <summary>
        /// Methode:	dll_release_memory
        /// Speicher freigeben
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("SGM_0167.dll", EntryPoint = "#9")]
        public static extern int dll_release_memory(IntPtr ptr);


        /// <summary>
        /// Methode:	dll_mod_write_protocol
        /// Funktion zum generieren eines Lagerprotokolls.
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("SGM_0167.dll", EntryPoint = "#10")]
        public static extern int dll_mod_write_protocol(
            [MarshalAs(UnmanagedType.BStr)] String progname,
            [MarshalAs(UnmanagedType.BStr)] String workingpath,
            int prt_lang,
            [MarshalAs(UnmanagedType.BStr)] String prt_name,
            [MarshalAs(UnmanagedType.BStr)] String txt_project,
            [MarshalAs(UnmanagedType.BStr)] String txt_comment,
            [MarshalAs(UnmanagedType.BStr)] String getriebetyp,
            [MarshalAs(UnmanagedType.BStr)] String getriebebaugroesse,
            [MarshalAs(UnmanagedType.BStr)] String uebersetzung,
            [MarshalAs(UnmanagedType.I1)] Boolean full);

    }

    /// <summary>
    /// Funktionen aus der SGM_0264.dll
    /// DLL für DIN743-2012 Welle
    /// Berechung der Welle nach DIN743-2012
    /// </summary>
    public static class SGM0264Functions
    {

        /// <summary>
        /// Methode:	dll_init32
        /// Naehere Angaben unten Zusammenstellung der zulaessigen Parameter
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("SGM_0264.dll", EntryPoint = "#2")]
        public static extern int dll_init32(int key11, int key12, int key21, int key22);


        /// <summary>
        /// Methode:	dll_set_din743_bool
        /// Naehere Angaben unten Zusammenstellung der zulaessigen Parameter
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("SGM_0264.dll", EntryPoint = "#4")]
        public static extern int dll_set_din743_bool(int l_tst, int l_set, int index1, int index2);


        /// <summary>
        /// Methode:	dll_set_din743_str
        /// Naehere Angaben unten Zusammenstellung der zulaessigen Parameter
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("SGM_0264.dll", EntryPoint = "#5")]
        public static extern int dll_set_din743_str(
            [MarshalAs(UnmanagedType.BStr)] String txt,
            int l_set, int index1, int index2);

        /// <summary>
        /// Methode:	dll_set_din743
        /// Naehere Angaben unten Zusammenstellung der zulaessigen Parameter
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("SGM_0264.dll", EntryPoint = "#6")]
        public static extern double dll_set_din743(double wert, int l_set, int l_vorgabe, int index1, int index2);

        /// <summary>
        /// Methode:	dll_execute
        /// Naehere Angaben unten Zusammenstellung der zulaessigen Parameter
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("SGM_0264.dll", EntryPoint = "#8")]
        public static extern int dll_execute();


        /// <summary>
        /// Methode:	dll_mod_write_protocol
        /// Funktion zum generieren eines Wellenprotokolls.
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("SGM_0264.dll", EntryPoint = "#15")]
        public static extern int dll_mod_write_protocol(int ishaft, int inotch,
            [MarshalAs(UnmanagedType.BStr)] String progname,
            [MarshalAs(UnmanagedType.BStr)] String workingpath,
            [MarshalAs(UnmanagedType.BStr)] String prt_name,
            [MarshalAs(UnmanagedType.BStr)] String txt_project,
            [MarshalAs(UnmanagedType.BStr)] String txt_comment,
            [MarshalAs(UnmanagedType.BStr)] String getriebetyp,
            [MarshalAs(UnmanagedType.BStr)] String getriebebaugroesse,
            [MarshalAs(UnmanagedType.BStr)] String uebersetzung,
            [MarshalAs(UnmanagedType.I1)] Boolean full);

    }


    /// <summary>
    /// Funktionen aus der SGM_0387.dll
    /// DLL für Alvis Berechnung
    /// Berechung der Belastung der einzelnen Stufen (Wellenbelastungen)
    /// </summary>
    public static class SGM0387Functions
    {

        /// <summary>
        /// Methode:	dll_init32
        /// Schlüssel für DLL
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("SGM_0387.dll", EntryPoint = "#2")]
        public static extern int dll_init32(int key11, int key12, int key21, int key22);


        /// <summary>
        /// Methode:	dll_get_state
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("SGM_0387.dll", EntryPoint = "#3")]
        public static extern int dll_get_state();

        /// <summary>
        /// Methode:	dll_execute
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("SGM_0387.dll", EntryPoint = "#4")]
        public static extern int dll_execute(int sections);


        /// <summary>
        /// Methode:	dll_set_section
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("SGM_0387.dll", EntryPoint = "#5")]
        public static extern int dll_set_section(int nra, Double ze, Double di, Double da, int i_a);


        /// <summary>
        /// Methode:	dll_set_load
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("SGM_0387.dll", EntryPoint = "#6")]
        public static extern int dll_set_load(int nrf, Double zf, Double w, Double phiw, Double lw, Double ft, Double fr, Double fa, Double rf, Double af, Double phif, Double fav, Double mb, Double phimb, int rad_uml, int i_f);

        /// <summary>
        /// Methode:	dll_set_torque
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("SGM_0387.dll", EntryPoint = "#7")]
        public static extern int dll_set_torque(int nrt, Double zt, Double t, int i_t);


        /// <summary>
        /// Methode:	dll_set_bearing
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("SGM_0387.dll", EntryPoint = "#8")]
        public static extern int dll_set_bearing(int nrl, Double zl, Double cl, Double dl, Double vl, Double yl, Double tcl, int fl, char tl, int i_l);

        /// <summary>
        /// Methode:	dll_set_material
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("SGM_0387.dll", EntryPoint = "#9")]
        public static extern int dll_set_material(Double e, Double nue);


        /// <summary>
        /// Methode:	dll_get_bearingforce
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("SGM_0387.dll", EntryPoint = "#12")]
        public static extern double dll_get_bearingforce(int ebene, int lagernr);


        /// <summary>
        /// Methode:	dll_get_bearingincline
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("SGM_0387.dll", EntryPoint = "#13")]
        public static extern double dll_get_bearingincline(int ebene, int lagernr);


        /// <summary>
        /// Methode:	dll_get_forces
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("SGM_0387.dll", EntryPoint = "#16")]
        public static extern int dll_get_forces(int nr_f, ref Double ft, ref Double fr, ref Double fa, ref Double rf);

        /// <summary>
        /// Methode:	dll_get_reaction
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("SGM_0387.dll", EntryPoint = "#15")]
        public static extern double dll_get_reaction(int ebene, int index, Double pos);


        /// <summary>
        /// Methode:	dll_data_clear
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("SGM_0387.dll", EntryPoint = "#17")]
        public static extern int dll_data_clear();


        /// <summary>
        /// Methode:	dll_alvis_bearing
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("SGM_0387.dll", EntryPoint = "#18")]
        public static extern int dll_alvis_bearing(int index, int func, Double wbl, Double b, Double a, Double c, Double d, Double v, Double y, Double tc, [MarshalAs(UnmanagedType.BStr)] String tl, int i_l);


        /// <summary>
        /// Methode:	dll_alvis_gear
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("SGM_0387.dll", EntryPoint = "#19")]
        public static extern int dll_alvis_gear(int index, Double zf, Double af, [MarshalAs(UnmanagedType.BStr)] String vart, int z1, int z2, Double x1, Double mn, Double alf, Double bet, Double del, Double dm, Double eta, Double mue, Double phi, Double t, int helixdir, int driving, int beveltip, int turndir, Boolean like_niemann, int rad_uml, int i_f);


        /// <summary>
        /// Methode:	dll_alvis_convert
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("SGM_0387.dll", EntryPoint = "#20")]
        public static extern int dll_alvis_convert();


        /// <summary>
        /// Methode:	dll_write_data
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("SGM_0387.dll", EntryPoint = "#21")]
        public static extern int dll_write_data([MarshalAs(UnmanagedType.BStr)] String file_name);


        /// <summary>
        /// Methode:	dll_mod_Gehaeusefestigkeit
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("SGM_0387.dll", EntryPoint = "#32")]
        public static extern IntPtr dll_mod_Gehaeusefestigkeit(int m, int n, [In, Out, MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8, SizeConst = 2)]
           Double[,] zl, [In, Out, MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8, SizeConst = 2)]
           Double[,] phi_f, [In, Out, MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8, SizeConst = 2)]
           Double[,] z_f, [In, Out, MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8, SizeConst = 2)]
           Double[,] ft, [In, Out, MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8, SizeConst = 2)]
           Double[,] fr, [In, Out, MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8, SizeConst = 2)]
           Double[,] r_f, [In, Out, MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8, SizeConst = 2)]
           Double[,] fa, [MarshalAs(UnmanagedType.I1)] Boolean rad_uml, Double vorh_fa, Double vorh_fr, Double vorh_mb,
              [MarshalAs(UnmanagedType.BStr)] String art_abtrieb,
              [MarshalAs(UnmanagedType.BStr)] String getr, Double Fa_Fu_Z, Double Fa_Fu_D, Double Fa_Fl_Z, Double Fa_Fl_D, Double Fa_Ex_D, Double Fr, Double Fr_E, Double Fr_M, Double Fr_R, Double Mb, Double Mb_E, Double Mb_M, Double Mb_R, Double fa_zul, Double fr_zul, Double mb_zul, Double umlFr_faktor);

        /// <summary>
        /// Methode:	dll_release_memory
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("SGM_0387.dll", EntryPoint = "#33")]
        public static extern int dll_release_memory(IntPtr ptr);


        /// <summary>
        /// Methode:	dll_mod_hole_fa
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("SGM_0387.dll", EntryPoint = "#34")]
        public static extern IntPtr dll_mod_hole_fa(ref int size);


        /// <summary>
        /// Methode:	dll_mod_hole_r_f
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("SGM_0387.dll", EntryPoint = "#35")]
        public static extern IntPtr dll_mod_hole_r_f(ref int size);


        /// <summary>
        /// Methode:	dll_mod_hole_fr
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("SGM_0387.dll", EntryPoint = "#36")]
        public static extern IntPtr dll_mod_hole_fr(ref int size);


        /// <summary>
        /// Methode:	dll_mod_hole_ft
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("SGM_0387.dll", EntryPoint = "#37")]
        public static extern IntPtr dll_mod_hole_ft(ref int size);


        /// <summary>
        /// Methode:	dll_mod_hole_phi_f
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("SGM_0387.dll", EntryPoint = "#38")]
        public static extern IntPtr dll_mod_hole_phi_f(ref int size);


        /// <summary>
        /// Methode:	dll_mod_hole_zl
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("SGM_0387.dll", EntryPoint = "#39")]
        public static extern IntPtr dll_mod_hole_zl(ref int size);


        /// <summary>
        /// Methode:	dll_mod_hole_zf
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("SGM_0387.dll", EntryPoint = "#40")]
        public static extern IntPtr dll_mod_hole_zf(ref int size);


        /// <summary>
        /// Methode:	dll_mod_hole_rad_uml
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("SGM_0387.dll", EntryPoint = "#41")]
        public static extern IntPtr dll_mod_hole_rad_uml(ref int size);


        /// <summary>
        /// Methode:	dll_mod_protocol
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("SGM_0387.dll", EntryPoint = "#42")]
        public static extern int dll_mod_protocol(
            [MarshalAs(UnmanagedType.BStr)] String txt,
            [MarshalAs(UnmanagedType.I1)] Boolean full);

    }
}
