/*
 * Runs the shaft data-set search and the shaft calculations against an in-memory SQLite database
 * built from the schema script plus test rows. Reader creates a ReadData without running its
 * constructor and plants a Database on that connection into its private db field, so the search
 * methods read only the given rows. Drive turns a SetAlvisData description into a data_all. The
 * tests pass that data_all through the search and, for the safety check, through the basic, load
 * and safety calculations in that order. A separate test queries the special-shaft map directly.
 */
using System.Data.SQLite;
using System.Reflection;
using System.Runtime.CompilerServices;
using ShaftCalcDemo;
using ShaftCalcStandard;
using Xunit;

namespace Hydra.Tests;

public class ShaftDataSetTests
{
    // ALVISDB.db and Sonderwellen.db are encrypted, so the reads run on a plain database made from the shipped schema.
    private static SQLiteConnection PlainDb(params string[] rows)
    {
        // An in-memory database lives only as long as its connection, so the connection is
        // returned open and is not disposed here.
        var conn = new SQLiteConnection("Data Source=:memory:");
        conn.Open();
        using var cmd = conn.CreateCommand();
        // The schema and the rows run as one batch, with the rows joined by semicolons. This
        // relies on the schema script ending with a statement separator.
        cmd.CommandText = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", "ALVISDB.schema.sql")) + string.Join(";", rows);
        cmd.ExecuteNonQuery();
        return conn;
    }

    private static ReadData Reader(params string[] rows)
    {
        // Skips ReadData's constructor, so nothing it would normally set up runs. If no private
        // instance field named db exists, the lookup yields null and SetValue throws a
        // NullReferenceException.
        var rd = (ReadData)RuntimeHelpers.GetUninitializedObject(typeof(ReadData));
        typeof(ReadData).GetField("db", BindingFlags.Instance | BindingFlags.NonPublic)!.SetValue(rd, new Database { myConnection = PlainDb(rows) });
        return rd;
    }

    /// <summary>
    /// One output shaft row with notch slots 1 and 2 filled and the remaining slots left unset.
    /// </summary>
    private const string OutputShaft = "INSERT INTO Wellen (wl_gtyp, wl_stufen, wl_bgr, wl_montage, wl_frei, wl_AZE, wl_dwe, wl_lwe, wl_wb, wl_ws, " +
        "wl_k_pos1, wl_ab_dmr1, wl_k_typ1, wl_k_d1, wl_k_da1, wl_k_rz1, wl_k_pos2, wl_ab_dmr2, wl_k_typ2, wl_k_d2, wl_k_da2, wl_k_r2, wl_k_rz2) " +
        "VALUES ('E','E','50','A','true','V','40','80',1,'42CrMo4', -20,40,1,40,40,6.3, 30,50,7,50,60,2,6.3)";

    // single-stage unit "E" size 50, i = 3, output shaft V 40x80 on two 6210, input shaft on two 6206 (as in ShaftCalcTests)
    private static readonly string[] Rows =
    {
        "INSERT INTO Struktur (st_v1, st_standardoil, st_Mb, st_Fr, st_Fa_Fu_Z, st_Fa_Fu_D, st_gtyp, st_stufen, st_bgr, st_vertriebsfreigabe) VALUES ('S','CLP220',400,8000,2000,2000,'E','E','50','x')",
        "INSERT INTO DZP (dz_gtyp, dz_stufen, dz_bgr, dz_i, dz_i1_z1, dz_i1_z2, dz_i1, dz_a1, dz_Tfb1, dz_RKL, dz_fbmin, dz_fbBS, dz_i_z, dz_i_n) VALUES ('E','E','50',3,20,60,3,80,1,0,0,0,'3','1')",
        "INSERT INTO Lagerung (lr_gtyp, lr_stufen, lr_bgr, lr_nrm, lr_frei, lr_AZE, lr_richtung, lr_WBL, lr_A_bez, lr_A_art, lr_B_bez, lr_B_art, lr_Rab_pos, lr_Phi_ab, lr_art_ab, lr_KRicht_ab) VALUES ('E','E','50','n','true','E','A',100,'6206','R','6206','R',50,180,'S',1)",
        "INSERT INTO Lagerung (lr_gtyp, lr_stufen, lr_bgr, lr_nrm, lr_frei, lr_AZE, lr_richtung, lr_WBL, lr_A_bez, lr_A_art, lr_B_bez, lr_B_art, lr_Ran_pos, lr_Phi_an, lr_art_an, lr_KRicht_an) VALUES ('E','E','50','n','true','V','A',120,'6210','R','6210','R',60,180,'S',1)",
        "INSERT INTO Lager (lg_kurzz, lg_reihe, lg_art, lg_d, lg_da, lg_b, lg_c, lg_e, lg_y1, lg_y2, lg_c0, lg_y0) VALUES ('6206','02','R',30,62,16,20.3,0.3,0,1.5,11.2,0.5)",
        "INSERT INTO Lager (lg_kurzz, lg_reihe, lg_art, lg_d, lg_da, lg_b, lg_c, lg_e, lg_y1, lg_y2, lg_c0, lg_y0) VALUES ('6210','02','R',50,90,20,37.1,0.3,0,1.5,23.2,0.5)",
        "INSERT INTO Werkstoffe VALUES (1,1100,900,440,550,330,'42CrMo4')",
        "INSERT INTO VerzS (vz_gtyp, vz_stufen, vz_bgr, vz_art, vz_a, vz_i, vz_alfa, vz_beta, vz_reli, vz_z1, vz_z2, vz_mn, vz_b1, vz_b2, vz_schnitt) VALUES ('VAR','E','100','S','80',3,20,0,'rechts','20','60',2,30,28,'nein')",
        "INSERT INTO Oele (SCHMIERSTOFFBEZEICHNUNG, SCHMIERSTOFFART, NUE40, NUE100, RHO15) VALUES ('CLP220','MIN',220,19,0.9)",
        "INSERT INTO Ziellagerlebensdauer VALUES (10000,10000,'E','E','50')",
        "INSERT INTO Mech_Util VALUES (800,900,1000,1100,5000,3,20000,'E','E','50','3','1')"
    };

    // 300 Nm at 100 1/min on the output, 4000 N radial force 40 mm in front of the housing
    private static data_all Drive()
    {
        var s = new SetAlvisData
        {
            GearboxType = "-", GearboxStage = "E", GearboxSize = 50, GearboxTransmissionNum = 3, GearboxTransmissionDen = 1,
            GearboxOutputSide = "A", GearboxOutputShaftType = "V", GearboxOutputShaftDiameter = 40, GearboxOutputShaftLength = 80,
            GearboxMountingType = "F", GearboxOil = "CLP220", MotorFrameSize = 100, MotorRatedPower = 3,
            OutputTorque = 300, OutputSpeed = 100, GearboxOilTemperature = 70, RadialForce1 = 4000, LeverArmRadialForce1 = 40
        };
        var all = new data_all();
        s.SetInterfaceDataToAlvisDataProp(all);
        s.SetInterfaceDataToAlvisDataLoad(all);
        all.opt.method_din743 = 2000;
        return all;
    }

    [Fact]
    public void TwoMatchingShaftRowsStillGiveSixteenNotches()
    {
        var all = Drive();
        // The same matching shaft row is stored twice, and the search must still succeed.
        Assert.True(Reader(Rows.Append(OutputShaft).Append(OutputShaft).ToArray()).search_data_sets(all));

        // The notch count and every per-notch list stay at 16, so the duplicate row is not read
        // into shaft 1 twice.
        Assert.Equal(16, all.wle[1].anzahl_kerben);
        Assert.Equal(16, all.wle[1].pos.Count);
        Assert.Equal(16, all.wle[1].kerbtyp.Count);
        Assert.Equal(16, all.wle[1].mbm.Count);
    }

    [Fact]
    public void BearingLayoutTakesTheRowWithTheClosestRatio()
    {
        // two-stage unit "H" "Z" size 50 with stage ratios 4 and 3: the output shaft's layout is picked on lr_i_an = 3,
        // and 3.05 is closer than the later 3.1 (both within the 5 % tolerance)
        var all = new data_all();
        // Only the drive and stage fields that the bearing lookup uses are set by hand, rather
        // than through Drive.
        all.drv.getriebetyp = "H";
        all.drv.stufenzahl = "Z";
        all.drv.getriebebaugroesse = "50";
        all.drv.art_abtrieb = "V";
        all.drv.seite_abtrieb = "A";
        all.imd.anz_stufen = 2;
        all.imd.einzeluebersetzung.AddRange(new[] { 4.0, 3.0 });
        // Three slots in each per-shaft list make index 2, the output shaft looked up below,
        // valid.
        for (int i = 0; i < 3; i++)
        {
            all.imd.art_lagerung.Add(null);
            all.wle.Add(new data_wle());
            all.lrg.Add(new data_lrg());
        }
        var rd = Reader(
            "INSERT INTO Lagerung (lr_gtyp, lr_stufen, lr_bgr, lr_nrm, lr_frei, lr_AZE, lr_richtung, lr_i_an, lr_WBL) VALUES ('H','Z','50','n','true','V','A',3.05,100)",
            "INSERT INTO Lagerung (lr_gtyp, lr_stufen, lr_bgr, lr_nrm, lr_frei, lr_AZE, lr_richtung, lr_i_an, lr_WBL) VALUES ('H','Z','50','n','true','V','A',3.1,200)");

        Assert.True(rd.ds_ft3(all, 2));

        // |3.05 − 3| = 0.05 beats |3.1 − 3| = 0.1, so the first row wins and brings its lr_WBL of
        // 100.
        Assert.Equal(3.05, all.lrg[2].i_an);
        Assert.Equal(100, all.lrg[2].WBL);
    }

    [Fact]
    public void ShaftSafetyKeepsOnlyTheNotchesTheEngineCalculated()
    {
        // the output shaft's first notch slot is empty, then the keyway and the shoulder, then a notch without a diameter
        // that the engine refuses
        string shaft = "INSERT INTO Wellen (wl_gtyp, wl_stufen, wl_bgr, wl_montage, wl_frei, wl_AZE, wl_dwe, wl_lwe, wl_wb, wl_ws, " +
            "wl_k_pos2, wl_ab_dmr2, wl_k_typ2, wl_k_d2, wl_k_da2, wl_k_rz2, wl_k_pos3, wl_ab_dmr3, wl_k_typ3, wl_k_d3, wl_k_da3, wl_k_r3, wl_k_rz3, wl_k_pos4, wl_k_typ4) " +
            "VALUES ('E','E','50','A','true','V','40','80',1,'42CrMo4', -20,40,1,40,40,6.3, 30,50,7,50,60,2,6.3, 50,1)";
        // Order matters: the data search fills data_all, then the basic and load calculations run,
        // and only then the safety calculation on a fresh result.
        var all = Drive();
        Reader(Rows.Append(shaft).ToArray()).search_data_sets(all);
        new BasicCalc().compute_all_shafts(all);
        new ShaftLoadCalc().compute_all_shafts(all, new calc_result_brs());
        var wle = new calc_result_wle();

        Assert.True(new ShaftSafetyCalc().compute_all_shafts(all, wle));

        // Of the four notch slots, only the two that the engine calculates leave a value in sd[1].
        Assert.Equal(2, wle.sd[1].Count);
        Assert.All(wle.sd[1].Concat(wle.sf[1]), v => Assert.InRange(v, 1.0, 100.0));
        // The overall minima must equal shaft 1's minima.
        Assert.Equal(wle.sd[1].Min(), wle.Sd_min);
        Assert.Equal(wle.sf[1].Min(), wle.Sf_min);
    }

    [Fact]
    public void SpecialShaftIsFoundForADiameterWithAnOddMicrometre()
    {
        // a 5/8 inch shaft, 15.875 mm, stored as 15875 µm and replaced by a 16 mm standard shaft
        var db = new DatabaseSonderwellen
        {
            myConnection = PlainDb("INSERT INTO SonderwellenMap VALUES (16000, 0, 'K', 50, 'V', 15875, 0)")
        };

        // The diameter goes in as 15.875 mm against the stored 15875, and the 16000 stored beside
        // it must come back as 16.0 mm.
        var result = db.checkForSonderwelle("K", 50, "V", 15.875, 40);

        Assert.True(result.isSonderwelle);
        Assert.Equal(16.0, result.DurchmesserAequivalenteStandardwelle);
    }
}
