using HydraCalc.DataModel;
using System.Data.SQLite;
using System.Diagnostics.CodeAnalysis;

namespace HydraCalc.QuickMechCalc
{
    /// <summary>
    /// Aggregate of the per-gearbox input records. Every part is constructed up front, so none of
    /// them is null on a new instance.
    /// </summary>
    public class data_all
    {
        public DriveData drv = new DriveData();
        public data_mechutil mechutil = new data_mechutil();
        public data_worm worm_gear = new data_worm();
        public data_hworm hworm_gear = new data_hworm();
    }

    public class DriveData
    {
        
        public string getriebereihe { get; set; }

        public string getriebetyp { get; set; }

        public string getriebebaugroesse { get; set; }

        public string stufenzahl { get; set; }

        /// <summary>
        /// Numerator and denominator of the ratio, kept next to the decimal value in uebersetzung.
        /// </summary>
        public long uebersetzung_z { get; set; }

        public long uebersetzung_n { get; set; }

        public double uebersetzung { get; set; }

        //HYDRA Eingangsdaten
        public double t_ab { get; set; }

        public double n_ab { get; set; }

        public double n_an { get; set; }

        /// <summary>
        /// Signals whether a matching row was loaded. The other fields keep their defaults when it
        /// is false.
        /// </summary>
        public bool dataset_found { get; set; }
    }
    public class data_mechutil
    {

        /// <summary>
        /// zulässige Radialkraft (N)
        /// </summary>
        public double Frzul { get; set; }

        /// <summary>
        /// Permitted bending moment, the counterpart of Frzul.
        /// </summary>
        public double Mbzul { get; set; }

        /// <summary>
        /// gewünschte Lebensdauer (h)
        /// </summary>

        public double lh10_target { get; set; }

        /// <summary>
        /// min. Lebensdauer (h)
        /// </summary>

        public double lh10_min { get; set; }

        /// <summary>
        /// Lebensdauerexponent p
        /// </summary>

        public double lh10_exp { get; set; }


        /// <summary>
        /// Lebensdauer-Schwingfestigkeits-Diagramm Nennmoment T2n
        /// bei allen Bezugslebensdauerwerten im Abladeauf- und lang-Diagramm müssen diese angegeben werden.
        /// </summary>

        public double T2zul_Lh10 { get; set; }
        /// <summary>
        /// Permissible output torques, each matched to a Util_ value in calc_result_gearboxutil.
        /// </summary>
        public double T2zul_SDmin { get; set; }
        public double T2zul_SFmin { get; set; }
        public double T2zul_SHmin { get; set; }
        public double T2zul_Seqmin { get; set; }
        public bool dataset_found { get; set; }
    }


    public class data_worm
    {
        /// <summary>
        /// Effizienzterm 1,Stufe
        /// </summary>

        public double a1 { get; set; }

        /// <summary>
        /// Effizienzterm 1,Stufe
        /// </summary>

        public double b1 { get; set; }


        /// <summary>
        /// Further efficiency terms of the first stage, with no doc text of their own.
        /// </summary>
        public double c1 { get; set; }

        public double d1 { get; set; }

        /// <summary>
        /// Effizienzterm 2. Stufe
        /// </summary>

        public double a2 { get; set; }

        /// <summary>
        /// Effizienzterm 2. Stufe
        /// </summary>

        public double b2 { get; set; }


        /// <summary>
        /// Efficiency term of the second stage.
        /// </summary>
        public double c2 { get; set; }

        /// <summary>
        /// Planschverlust des Getriebes (bedingt Drehmomentanteil Umtrieb)
        /// </summary>

        public double pvld_etac { get; set; }

        /// <summary>
        /// Drehmomentanteil Antrieb für Planschverluste
        /// </summary>

        public double etac { get; set; }

        /// <summary>
        /// vorderes Zwischenwellenlager
        /// </summary>

        public double eta_sa1c { get; set; }

        /// <summary>
        /// hinteres Zwischenwellenlager
        /// </summary>

        public double eta_sb1c { get; set; }

        /// <summary>
        /// vorderes Ausgangswellenlager
        /// </summary>

        public double eta_sc1c { get; set; }

        /// <summary>
        /// hinteres Ausgangswellenlager
        /// </summary>

        public double eta_sd1c { get; set; }

        /// <summary>
        /// maximal zulässiges Ausgangsnennmoment (Drehfedersteifigkeit im worst case)
        /// </summary>

        public double T2S_zul { get; set; }

        /// <summary>
        /// Antiebsseite Cardan / ohne 
        /// 1 = mit / -1 = ohne
        /// Vorliegend Auslegung nach Blockdiagramm aus Excel
        /// </summary>

        public double T1Fest { get; set; }

        /// <summary>
        /// Abtriebsseite Cardan / ohne
        /// Vorliegend Auslegung nach Blockdiagramm aus Excel
        /// 1 = mit / -1 = ohme
        /// </summary>

        public double T2Fest { get; set; }

        /// <summary>
        /// False when no row matched. In that case the efficiency terms keep their default value of
        /// 0.
        /// </summary>
        public bool dataset_found { get; set; }
    }

    public class data_hworm
    {
        /// <summary>
        /// gibt die Übersetzung einer Schnecken/Hohlwellenstufe zurück
        /// </summary>
        public double i1 { get; set; }
        /// <summary>
        /// Schmiereinrichtung-abhängiger Parameter zur Berechnung des
        /// Systemwirkungsgrades
        /// </summary>

        public double i_s { get; set; }

        /// <summary>
        /// maximale Planschverlustleistung
        /// </summary>

        public double Pvmax { get; set; }

        /// <summary>
        /// Lagerungsfaktor zur Berechnung der Planschverlustleistung
        /// </summary>

        public double PvLD { get; set; }

        /// <summary>
        /// Kennlinienterm Getriebewirkungsgrad
        /// </summary>

        public double A1 { get; set; }

        /// <summary>
        /// Kennlinienterm Getriebewirkungsgrad
        /// </summary>

        public double B1 { get; set; }

        /// <summary>
        /// Kennlinienterm Getriebewirkungsgrad
        /// </summary>
        public double C1 { get; set; }
        /// <summary>
        /// Kennlinienterm Systemwirkungsgrad
        /// </summary>
        public double A2 { get; set; }
        /// <summary>
        /// Kennlinienterm Systemwirkungsgrad
        /// </summary>
        public double B2 { get; set; }
        /// <summary>
        /// Kennlinienterm Systemwirkungsgrad
        /// </summary>
        public double C2 { get; set; }
        /// <summary>
        /// Kennlinienterm Systemwirkungsgrad
        /// </summary>
        public double A3 { get; set; }
        /// <summary>
        /// Kennlinienterm Systemwirkungsgrad
        /// </summary>
        public double B3 { get; set; }
        /// <summary>
        /// Kennlinienterm Systemwirkungsgrad
        /// </summary>
        public double C3 { get; set; }
        /// <summary>
        /// Kennlinienterm Systemwirkungsgrad
        /// </summary>
        public double A4 { get; set; }
        /// <summary>
        /// Kennlinienterm Systemwirkungsgrad
        /// </summary>
        public double B4 { get; set; }
        /// <summary>
        /// Kennlinienterm Systemwirkungsgrad
        /// </summary>
        public double C4 { get; set; }

        /// <summary>
        /// Berechnungsfunktion Parameterfit Systemwirkungsgrad Basis 2
        /// </summary>
        public string Ansatz_funktion_A2_C2 { get; set; }
        /// <summary>
        /// Berechnungsfunktion Parameterfit Systemwirkungsgrad Basis 3
        /// </summary>
        public string Ansatz_funktion_A3_C3 { get; set; }
        /// <summary>
        /// Berechnungsfunktion Parameterfit Systemwirkungsgrad Basis 4
        /// </summary>
        public string Ansatz_funktion_A4_C4 { get; set; }

        /// <summary>
        /// Getriebe-Wirkungsgrad Basis-Wert, wird nicht benutzt.
        /// </summary>
        public double eta1 { get; set; }
        /// <summary>
        /// Schneckenstufen Systemwirkungsgrad
        /// </summary>
        public double eta_c { get; set; }
        /// <summary>
        /// Gewinnt über lastunabhängige Parameter T1_Fest T2_Fest Richtigkeit der berechnung.
        /// </summary>
        public double T1_Fest { get; set; }
        /// <summary>
        /// Counterpart of T1_Fest on the output side.
        /// </summary>
        public double T2_Fest { get; set; }

        /// <summary>
        /// Ausgangsnennmoment Schnecke nach Drehfeder- und Wälzlagerdauerhaltbarkeit
        /// </summary>
        public double T2max_a { get; set; }

        /// <summary>
        /// Ausgangsnennmoment Schnecke nach Drehfeder- und Wälzlagersteifigkeit
        /// </summary>
        public double T2max_b { get; set; }

        /// <summary>
        /// Ausgangsnennmoment Schnecke nach aktueller Temperatur
        /// </summary>
        public double T2max_c { get; set; }

        /// <summary>
        /// Ausgangsnennmoment Schnecke nach Maximalem Eingangsmoment
        /// </summary>
        public double T2max_d { get; set; }

        /// <summary>
        /// Maximal zulässige Eingangsnennleistung
        /// </summary>
        public double Pemax { get; set; }

        /// <summary>
        /// Ausgangsnennmoment Schnecke nach thermischer Bemessung
        /// </summary>
        public double T2max_e { get; set; }

        /// <summary>
        /// Maximal zulässiges Schneckenausgangsnennmoment
        /// </summary>
        public double T2C_zul { get; set; }

        /// <summary>
        /// False when no matching record was read.
        /// </summary>
        public bool dataset_found { get; set; }

    }

    /// <summary>
    /// Utilisation results. Each Util_ value pairs with a permissible value in data_mechutil.
    /// </summary>
    public class calc_result_gearboxutil
    {
        public double Lh10 { get; set; }

        public double Util_Fr { get; set; }

        public double Util_Mb { get; set; }

        public double Util_SD { get; set; }

        public double Util_Lh10 { get; set; }

        public double Util_SF { get; set; }

        public double Util_SH { get; set; }

        public double Util_Seqmin { get; set; }

        /// <summary>
        /// Utilisation split between the intermediate shaft and the output shaft.
        /// </summary>
        public double GearboxUtilIntermediateShaft { get; set; }

        public double GearboxUtilOutputShaft { get; set; }
    }
}
