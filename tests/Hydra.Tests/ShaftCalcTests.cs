using System.Data.SQLite;
using System.Reflection;
using System.Runtime.CompilerServices;
using Bravaza.PipeIPCTools;
using HydraCalc.DataModel;
using HydraShaftCalcInterfaces;
using ShaftCalcDemo;
using ShaftCalcServer;
using Xunit;

namespace Hydra.Tests;

public class ShaftCalcTests
{
    // ALVISDB.db (and Sonderwellen.db) are encrypted and their password is not in the tree, so the adapter's own
    // opens cannot work here: the calculation starts behind that open, with ReadData on a plain database made
    // from the shipped schema.
    private static ReadData PlainAlvisDb(params string[] rows)
    {
        var conn = new SQLiteConnection("Data Source=:memory:");
        conn.Open();
        using var cmd = conn.CreateCommand();
        cmd.CommandText = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", "ALVISDB.schema.sql")) + string.Join(";", rows);
        cmd.ExecuteNonQuery();
        var rd = (ReadData)RuntimeHelpers.GetUninitializedObject(typeof(ReadData));
        typeof(ReadData).GetField("db", BindingFlags.Instance | BindingFlags.NonPublic)!.SetValue(rd, new Database { myConnection = conn });
        return rd;
    }

    // single-stage spur gear unit "E" size 50, i = 3 (z 20/60, mn 2, a 80), motor frame 100, output shaft V 40x80 on
    // two 6210 at 0 and 120 mm, wheel at 60 mm; input shaft on two 6206; shaft material 42CrMo4; oil CLP220
    private static readonly string[] Rows =
    {
        "INSERT INTO Struktur (st_v1, st_standardoil, st_Mb, st_Fr, st_Fa_Fu_Z, st_Fa_Fu_D, st_gtyp, st_stufen, st_bgr, st_vertriebsfreigabe) VALUES ('S','CLP220',400,8000,2000,2000,'E','E','50','x')",
        "INSERT INTO DZP (dz_gtyp, dz_stufen, dz_bgr, dz_i, dz_i1_z1, dz_i1_z2, dz_i1, dz_a1, dz_Tfb1, dz_RKL, dz_fbmin, dz_fbBS, dz_i_z, dz_i_n) VALUES ('E','E','50',3,20,60,3,80,1,0,0,0,'3','1')",
        "INSERT INTO Wellen (wl_gtyp, wl_stufen, wl_bgr, wl_montage, wl_frei, wl_AZE, wl_dwe, wl_lwe, wl_wb, wl_ws, " +
            "wl_k_pos1, wl_ab_dmr1, wl_k_typ1, wl_k_d1, wl_k_da1, wl_k_rz1, wl_k_pos2, wl_ab_dmr2, wl_k_typ2, wl_k_d2, wl_k_da2, wl_k_r2, wl_k_rz2) " +
            "VALUES ('E','E','50','A','true','V','40','80',1,'42CrMo4', -20,40,1,40,40,6.3, 30,50,7,50,60,2,6.3)",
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
    private static SetAlvisData Input() => new SetAlvisData
    {
        GearboxType = "-", GearboxStage = "E", GearboxSize = 50, GearboxTransmissionNum = 3, GearboxTransmissionDen = 1,
        GearboxOutputSide = "A", GearboxOutputShaftType = "V", GearboxOutputShaftDiameter = 40, GearboxOutputShaftLength = 80,
        GearboxMountingType = "F", GearboxOil = "CLP220", MotorFrameSize = 100, MotorRatedPower = 3,
        OutputTorque = 300, OutputSpeed = 100, GearboxOilTemperature = 70, RadialForce1 = 4000, LeverArmRadialForce1 = 40
    };

    [Fact]
    public void ShaftAndBearingLifetimeForOneGearboxAndLoad()
    {
        // the steps of HydraShaftCalcAdapter.ShaftSafetyCalc / BearingLifetime for one radial force case
        var s = Input();
        var all = new data_all();
        s.SetInterfaceDataToAlvisDataProp(all);
        s.SetInterfaceDataToAlvisDataLoad(all);
        all.opt.method_din743 = 2000;
        Assert.True(PlainAlvisDb(Rows).search_data_sets(all));
        Assert.True(new BasicCalc().compute_all_shafts(all));
        var brs = new calc_result_brs();
        Assert.True(new ShaftLoadCalc().compute_all_shafts(all, brs));
        var wle = new calc_result_wle();
        Assert.True(new ShaftSafetyCalc().compute_all_shafts(all, wle));
        var brg = new calc_result_brg();
        Assert.True(new BearingLifetimeCalc().compute_all_shafts(all, brg));

        // housing: 4000 N against 8000 N, 4000 N x 40 mm = 160 Nm against 400 Nm, no axial force
        Assert.Equal(4000, brs.fr_vorh, 6);
        Assert.Equal(160, brs.Mb_vorh, 6);
        Assert.Equal((8000.0, 400.0, 0.0), (brs.fr_zul, brs.Mb_zul, brs.fa_vorh));

        // output shaft: Ft = 2 * 300000 Nmm / (2 mm * 60) = 5000 N, Fr = Ft tan 20 deg, both at 60 mm between the bearings
        // at 0 and 120 mm; the radial force acts in the plane of Fr at -40 mm
        double ft = 5000, fr = ft * Math.Tan(20 * Math.PI / 180);
        double rbx = (4000 * 40 - fr * 60) / 120, rax = 4000 + fr + rbx;
        double lagA = Math.Sqrt(rax * rax + 2500 * 2500), lagB = Math.Sqrt(rbx * rbx + 2500 * 2500);
        Assert.Equal(lagA, all.lag[3].fr, 6);
        Assert.Equal(lagB, all.lag[4].fr, 6);
        // keyway at -20 mm: bending 4000 N x 20 mm, full torque; the shoulder at 30 mm inside the bearings
        Assert.Equal(80000, all.wle[1].mba[0], 6);
        Assert.Equal(300000, all.wle[1].ttm[0], 6);
        Assert.Equal(Math.Sqrt(Math.Pow(4000 * 70 - rax * 30, 2) + Math.Pow(2500 * 30, 2)), all.wle[1].mbx[1], 6);

        // the engines: Sd/Sf per notch, basic rating life of 6210 (C 37.1 kN, ball bearing) at 100 1/min
        Assert.Equal(2, wle.sd[1].Count);
        Assert.All(wle.sd[1].Concat(wle.sf[1]), v => Assert.InRange(v, 1.0, 100.0));
        Assert.Equal(Math.Pow(37100 / lagA, 3) * 1e6 / 6000, brg.lh10[1][0], 6);
        Assert.True(brg.lh10[1][1] > brg.lh10[1][0]);
    }

    [Fact]
    public void ARotatingRadialForceUsesTheReducedPermissibleValues()
    {
        var s = Input();
        s.CircularRadialForce1 = 1;
        var all = new data_all();
        s.SetInterfaceDataToAlvisDataProp(all);
        s.SetInterfaceDataToAlvisDataLoad(all);
        // factor 0.5 for rotating radial forces in the output shaft's bearing data set
        var rows = Rows.Select(r => r.Contains("lr_KRicht_an") ? r.Replace("lr_KRicht_an)", "lr_KRicht_an, lr_umlFr_C)").Replace("'S',1)", "'S',1,0.5)") : r).ToArray();
        PlainAlvisDb(rows).search_data_sets(all);
        new BasicCalc().compute_all_shafts(all);
        var brs = new calc_result_brs();
        new ShaftLoadCalc().compute_all_shafts(all, brs);
        Assert.Equal((4000.0, 200.0), (brs.fr_zul, brs.Mb_zul));
    }

    [Fact]
    public void ShaftCalculationRequestThroughThePipeServer()
    {
        // the server's worker as 081's Main starts it; a client sends one gearbox and load and reads the answer.
        // Here the answer stops at the adapter's encrypted database open (the password is not in the tree).
        string pipeName = "shaftcalc-test-" + Guid.NewGuid().ToString("N");
        var server = Task.Run(() => new ShaftCalcWorker().Start(pipeName));
        using (var client = new PipeIpcClientStream(pipeName))
        {
            client.Connect(10000);
            client.Write(new CalcRequestMessage
            {
                GearboxData = new Hydra_GearboxDescriptor { GearboxType = "-", GearboxStage = "E", GearboxSize = 50, GearboxTeethNoZ1 = 3, GearboxTeethNoZ2 = 1, GearboxOutputShaftType = "V", GearboxOutputShaftDiameter = 40, GearboxOutputShaftLength = 80, MotorFrameSize = 100, MotorRatedPower = 3 },
                LoadData = new Hydra_LoadDescriptor { GearboxMaxOutputTorque = 300, GearboxEffektiveOutputTorqueShaftCalculation = 250, GearboxEffektiveOutputSpeedShaft = 100 },
                OilTemperature = 70
            });
            var answer = client.Read<CalcResponseMessage>();
            Assert.Null(answer.Result);
            Assert.False(string.IsNullOrEmpty(answer.ErrorMessage));
        }
        Assert.True(server.Wait(10000));
    }
}
