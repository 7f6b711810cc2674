/*
 * Maps a Hydra gearbox and load description onto SetAlvisData and data_all, runs the
 * ShaftCalcStandard housing, shaft, bearing and element calculations once per radial-force case,
 * and reduces the results into a Hydra_ShaftCalcResults. calcShaftData drives the flow. It fills
 * SetAlvisData once, then for each radial force builds a fresh data_all and calls ShaftSafetyCalc,
 * BearingLifetime and ElementsCalc in that order. Each of these appends one value per case to
 * lists on SetAlvisData. After the loop, utilization lists are reduced with Max and lifetime lists
 * with Min, and lifetimes are rounded by Runden_Lh10. get_gearboxstage selects which shaft indices
 * count as intermediate or output stage, and calcUtilPercent turns a required-versus-computed
 * factor into a capped percentage.
 */
using System;
using System.Linq;
using HydraCalc;
using HydraCalc.DataModel;
using ShaftCalcDemo;
using ShaftCalcStandard;

namespace HydraShaftCalc;

/// <summary>
/// The calculation methods keep intermediate values in instance fields, so one instance should run
/// only one calcShaftData at a time.
/// </summary>
public class HydraShaftCalcAdapter : IHydraShaftCalc, IDisposable
{
    /// <summary>
    /// Runs once, before the first instance is created or any static member is used, so the SQLite
    /// encryption setup is done before any calculation method runs.
    /// </summary>
    static HydraShaftCalcAdapter() 
    {
        Database.initSqliteEncryption();
    }

    public (double MaxDynamicServiceFactorShaft, double MaxStaticSafetyFactorShaft) calcLifetimes(Hydra_GearboxDescriptor gearbox,Hydra_LoadDescriptorSafety load)
    {
        return (0,0);
    }
    /// <summary>
    /// Returns the highest EndSpeed in the load cycle. The search starts at 0, so an empty cycle or
    /// only negative speeds give 0. Example: end speeds 1400, 2800 and 900 return 2800.
    /// </summary>
    private double calcEffectiveSpeedSicherheit(Hydra_LoadDescriptorSafety load)
    {
        double OutputSpeedEff = 0;
        double maxspeed = 0;

        foreach (Hydra_LoadCycleElements lce in load.Load.LoadCycle)
        {
            if (lce.EndSpeed > maxspeed)
            {
                maxspeed = lce.EndSpeed;
            }
        }
        OutputSpeedEff = maxspeed;
        return OutputSpeedEff;
    }
    /// <summary>
    /// Same scan as the speed version, but over EndTorque. Example: end torques 120, 450 and 300
    /// return 450; an empty cycle returns 0.
    /// </summary>
    private double calcEffectiveTorqueSicherheit(Hydra_LoadDescriptorSafety load)
    {
        double OutputTorqueMax = 0;
        double maxtorque = 0;

        foreach (Hydra_LoadCycleElements lce in load.Load.LoadCycle)
        {
            if (lce.EndTorque > maxtorque)
            {
                maxtorque = lce.EndTorque;
            }
        }
        OutputTorqueMax = maxtorque;

        return OutputTorqueMax;
    }
    /// <summary>
    /// Maps stage counts 1, 2 and 3 to the letters "E", "Z" and "D". Any other count falls to the
    /// default branch.
    /// </summary>
    private string mapStageHydraToAlvis(int gearboxStage)
    {
        switch (gearboxStage)
        {

            case 1:
                return "E";
            case 2:
                return "Z";
            case 3:
                return "D";
            default:
                return "";
        }
    }
    /// <summary>
    /// Fills SetAlvisData from the descriptor, evaluates every radial-force case, then aggregates
    /// the per-case lists into the five result values.
    /// </summary>
    public Hydra_ShaftCalcResults calcShaftData(Hydra_GearboxDescriptor gd, Hydra_LoadDescriptor load, double oilTemperature)
    {
        SetAlvisData setalvisdata = new SetAlvisData();

        // Asks the special-shaft database whether this type, size and output shaft geometry is a
        // special shaft that has an equivalent standard shaft.
        DatabaseSonderwellen oDatabaseSonderwelle = new DatabaseSonderwellen();
        DatabaseSonderwellen.SonderwellenCheckResult result = oDatabaseSonderwelle.checkForSonderwelle(gd.GearboxType, gd.GearboxSize,
            gd.GearboxOutputShaftType, gd.GearboxOutputShaftDiameter, gd.GearboxOutputShaftLength);
    
        setalvisdata.GearboxType = gd.GearboxType;
        setalvisdata.GearboxStage = gd.GearboxStage;
        setalvisdata.GearboxSize = gd.GearboxSize;

        setalvisdata.GearboxTransmissionNum = gd.GearboxTeethNoZ1;
        setalvisdata.GearboxTransmissionDen = gd.GearboxTeethNoZ2;
        // Both teeth numbers are cast to double before dividing, so no integer truncation happens.
        // Example: Z1 = 17 and Z2 = 51 gives 0.333.
        setalvisdata.GearboxTransmissionRatio = (double)setalvisdata.GearboxTransmissionNum / (double)setalvisdata.GearboxTransmissionDen;
        setalvisdata.GearboxOutputSide = gd.GearboxOutputSide;
        setalvisdata.GearboxOutputShaftType = gd.GearboxOutputShaftType;
        // For a special shaft, the equivalent standard diameter replaces the given one. The
        // diameter is read unconditionally, so a special-shaft result is expected to carry it.
        if (result.isSonderwelle)
        {
            setalvisdata.GearboxOutputShaftDiameter = result.DurchmesserAequivalenteStandardwelle!.Value;
            // The equivalent length is used only when present and positive; otherwise the
            // descriptor's own length is kept.
            if (result.LaengeAequivalenteStandardwelle!=null && result.LaengeAequivalenteStandardwelle.HasValue)
            {
                if (result.LaengeAequivalenteStandardwelle.Value > 0)
                {
                    setalvisdata.GearboxOutputShaftLength = result.LaengeAequivalenteStandardwelle.Value;
                }
                else
                {
                    setalvisdata.GearboxOutputShaftLength = gd.GearboxOutputShaftLength;
                }
            }
            else
            {
                setalvisdata.GearboxOutputShaftLength = gd.GearboxOutputShaftLength;
            }
        }
        else
        {
            setalvisdata.GearboxOutputShaftDiameter = gd.GearboxOutputShaftDiameter;
            setalvisdata.GearboxOutputShaftLength = gd.GearboxOutputShaftLength;
        }
        
        setalvisdata.GearboxBearingType = gd.GearboxReinforcedBearing;
        setalvisdata.GearboxAdapterType = gd.GearboxAdapterType;
        setalvisdata.GearboxMountingType = gd.GearboxMountingType;
        setalvisdata.GearboxOil = gd.GearboxOil;
        setalvisdata.MotorType = gd.MotorType;
        // A missing frame size or rated power becomes 0 through GetValueOrDefault.
        setalvisdata.MotorFrameSize = gd.MotorFrameSize!.GetValueOrDefault();
        setalvisdata.MotorRatedPower = gd.MotorRatedPower!.GetValueOrDefault();

        // Any value whose magnitude is at most 0.1 is replaced by 0.1, while larger values keep
        // their sign. Example: 0.05 becomes 0.1, and -5 stays -5.
        setalvisdata.OutputTorqueEff = Math.Abs(load.GearboxEffektiveOutputTorqueShaftCalculation) > 0.1 ? load.GearboxEffektiveOutputTorqueShaftCalculation : 0.1;
        setalvisdata.OutputTorqueMax = Math.Abs(load.GearboxMaxOutputTorque) > 0.1 ? load.GearboxMaxOutputTorque : 0.1;
  
        setalvisdata.GearboxOilTemperature = oilTemperature;
        setalvisdata.AmbientTemperature = load.AmbientTemperature;
        setalvisdata.OutputSpeedEff = Math.Abs(load.GearboxEffektiveOutputSpeedShaft) > 0.1 ? load.GearboxEffektiveOutputSpeedShaft : 0.1; 

        var rfl = load.RadialForces;
        // Without radial forces, one default descriptor is added so the loop runs at least once.
        // This keeps every result list non-empty, because Max and Min on an empty sequence throw.
        if (rfl == null || rfl.Count==0)
        {
            rfl = new();
            var rfl1 = new Hydra_RadialForceDescriptor();
            rfl.Add(rfl1);
        }
        foreach (Hydra_RadialForceDescriptor rf in rfl)
        {
            // Each case overwrites the same slot-1 properties, so only the current radial force is
            // seen by the calculations of that iteration.
            setalvisdata.RotationDirection1 = rf.RotationDirection;
            setalvisdata.BackwardsDriven1 = rf.BackwardsDriven;
            setalvisdata.RadialForce1 = rf.MaxRadialForce1;
            setalvisdata.LeverArmRadialForce1 = rf.LeverArmMaxRadialForce1;
            setalvisdata.AngleRadialForce1 = rf.AngleMaxRadialForce1;
            setalvisdata.CircularRadialForce1 = rf.CircularRadialForce1;
            
            // New model and result objects are created per case, so values written by one case's
            // calculations do not appear in these objects for the next case.
            data_all alldata = new data_all();
            calc_result_brs result_brs = new calc_result_brs();
            calc_result_wle result_wle = new calc_result_wle();
            calc_result_brg result_brg = new calc_result_brg();
            calc_result_gearboxutil result_util = new calc_result_gearboxutil();

            // Pushes the gearbox properties into alldata. ShaftSafetyCalc and BearingLifetime add
            // the load data themselves afterwards.
            setalvisdata.SetInterfaceDataToAlvisDataProp(alldata);
            ShaftSafetyCalc(alldata, setalvisdata, result_brs, result_wle);
            BearingLifetime(alldata, setalvisdata, result_brs, result_brg);
            ElementsCalc(alldata, setalvisdata, result_util);
        }

        // Overall utilization is the worst case over all load cases: element utilization,
        // intermediate shaft SD and SF, and intermediate bearing lifetime and static strength.
        setalvisdata.MechanicalUtilization = Math.Max(setalvisdata.ElementsUtilization.Max(), setalvisdata.IntermediateShaftSafetySDUtilization.Max());
        setalvisdata.MechanicalUtilization = Math.Max(setalvisdata.MechanicalUtilization, setalvisdata.IntermediateShaftSafetySFUtilization.Max());
        setalvisdata.MechanicalUtilization = Math.Max(setalvisdata.MechanicalUtilization, setalvisdata.IntermediateShaftBearingUtilization.Max());
        setalvisdata.MechanicalUtilization = Math.Max(setalvisdata.MechanicalUtilization, setalvisdata.IntermediateShaftBearingStrengthFSUtilization.Max());
        // The output-stage figure combines output shaft SD and SF, housing utilization and output
        // bearing lifetime and static strength.
        setalvisdata.MechanicalUtilizationOutputStage = Math.Max(setalvisdata.OutputShaftSafetySDUtilization.Max(), setalvisdata.OutputShaftSafetySFUtilization.Max());
        setalvisdata.MechanicalUtilizationOutputStage = Math.Max(setalvisdata.MechanicalUtilizationOutputStage, setalvisdata.GearboxHousingUtilization.Max());
        setalvisdata.MechanicalUtilizationOutputStage = Math.Max(setalvisdata.MechanicalUtilizationOutputStage, setalvisdata.OutputShaftBearingUtilization.Max());
        setalvisdata.MechanicalUtilizationOutputStage = Math.Max(setalvisdata.MechanicalUtilizationOutputStage, setalvisdata.OutputShaftBearingStrengthFSUtilization.Max());

        // The shortest lifetime over all cases is rounded. Example: a minimum of 12345 h becomes
        // 12300 h.
        setalvisdata.BearingLifetime = Runden_Lh10(setalvisdata.IntermediateShaftBearingLifetime.Min());       
        setalvisdata.BearingLifetimeOutputShaft = Runden_Lh10(setalvisdata.OutputShaftBearingLifetime.Min());
        setalvisdata.MechanicalUtilization = Math.Max(setalvisdata.ElementsUtilization.Max(), setalvisdata.IntermediateShaftSafetySDUtilization.Max());
        setalvisdata.MechanicalUtilization = Math.Max(setalvisdata.MechanicalUtilization, setalvisdata.IntermediateShaftSafetySFUtilization.Max());
        setalvisdata.MechanicalUtilization = Math.Max(setalvisdata.MechanicalUtilization, setalvisdata.IntermediateShaftBearingUtilization.Max());
        setalvisdata.MechanicalUtilization = Math.Max(setalvisdata.MechanicalUtilization, setalvisdata.IntermediateShaftBearingStrengthFSUtilization.Max());
        // The output-shaft figure covers only output shaft SD, SF and housing utilization, without
        // the bearings.
        setalvisdata.MechanicalUtilizationOutputShaft = Math.Max(setalvisdata.OutputShaftSafetySDUtilization.Max(), setalvisdata.OutputShaftSafetySFUtilization.Max());
        setalvisdata.MechanicalUtilizationOutputShaft = Math.Max(setalvisdata.MechanicalUtilizationOutputShaft, setalvisdata.GearboxHousingUtilization.Max());

        Hydra_ShaftCalcResults hydra_ShaftCalcResults = new Hydra_ShaftCalcResults
        {
            BearingLifetimeOutputStage = setalvisdata.BearingLifetimeOutputShaft,
            BearingLifetimeIntermediateStagesCombined = setalvisdata.BearingLifetime,
            MechanicalUtilization = setalvisdata.MechanicalUtilization,
            MechanicalUtilizationOutputStage = setalvisdata.MechanicalUtilizationOutputStage,
            MechanicalUtilizationOutputShaft = setalvisdata.MechanicalUtilizationOutputShaft
        };
        return hydra_ShaftCalcResults;
    }
    /// <summary>
    /// Computes element utilization from the maximum output torque, passed for both torque
    /// arguments, and the effective speed, then appends the gearbox value for this case.
    /// </summary>
    public void ElementsCalc(data_all alldata, SetAlvisData setalvisdata, calc_result_gearboxutil result_util)
    {                
        ElementsMechUtil oElementsMechUtil = new ElementsMechUtil();

        oElementsMechUtil.CalcMechUtil(alldata, result_util, setalvisdata.OutputTorqueMax, setalvisdata.OutputTorqueMax, setalvisdata.OutputSpeedEff);
        setalvisdata.ElementsUtilization.Add(result_util.gearbox);
    
    }
    /// <summary>
    /// Scratch values shared by ShaftSafetyCalc. Each call resets them first, so nothing carries
    /// over between calls.
    /// </summary>
    double tmpfrUtil = 0;
    double tmpMbUtil = 0;
    double tmpfaUtil = 0;
    double tmpcheck = 0;
    /// <summary>
    /// Large starting values for the safety minima. The computed minima overwrite them before use.
    /// </summary>
    double tmpchecksd = Math.Pow(99, 61);
    double tmpchecksf = Math.Pow(99, 61);
    
    bool tst = false;

    /// <summary>
    /// Runs data lookup, the basic calculation and the shaft load calculation to get housing
    /// utilization, then the shaft safety calculation. It appends one SD and one SF value plus
    /// their utilizations for the intermediate and output groups.
    /// </summary>
    public void ShaftSafetyCalc(data_all alldata, SetAlvisData setalvisdata, calc_result_brs result_brs, calc_result_wle result_wle)
    {
        /////Gehaeuse calc //////
        tmpfrUtil = 0;
        // Reset at the start of each call, because these fields keep the previous case's values.
        tmpMbUtil = 0;
        tmpfaUtil = 0;
        tmpcheck = 0;
        tmpchecksd = Math.Pow(99, 61);
        tmpchecksf = Math.Pow(99, 61);

        // The housing and shaft checks use the maximum output torque together with the effective
        // speed.
        setalvisdata.OutputTorque = setalvisdata.OutputTorqueMax;
        setalvisdata.OutputSpeed = setalvisdata.OutputSpeedEff;
        setalvisdata.SetInterfaceDataToAlvisDataLoad(alldata);
        // BearingLifetime sets the same two options, so both passes through the pipeline run with
        // identical settings.
        alldata.opt.method_din743 = 2000;
        alldata.opt.use_efficiency = false;

        ReadData readdata = new ReadData();

        // The steps are called in this order on the same alldata: find data sets, run the basic
        // calculation, then compute shaft loads into result_brs.
        tst = readdata.search_data_sets(alldata);

        BasicCalc basiccalc = new BasicCalc();
        tst = basiccalc.compute_all_shafts(alldata);

        ShaftLoadCalc shaftloadcalc = new ShaftLoadCalc();
        tst = shaftloadcalc.compute_all_shafts(alldata, result_brs);

        // An allowable value of 0 gives 0 % instead of dividing by zero. The same rule applies to
        // the bending moment and axial force checks below.
        if (result_brs.fr_zul == 0)
        {
            tmpfrUtil = 0;
        }
        else
        {
            tmpfrUtil = result_brs.fr_vorh / result_brs.fr_zul * 100;
        }

        if (result_brs.Mb_zul == 0)
        {
            tmpMbUtil = 0;
        }
        else
        {
            tmpMbUtil = result_brs.Mb_vorh / result_brs.Mb_zul * 100;
        }

        if (result_brs.fa_zul == 0)
        {
            tmpfaUtil = 0;
        }
        else
        {
            tmpfaUtil = result_brs.fa_vorh / result_brs.fa_zul * 100;
        }
        // Housing utilization is the largest of the three ratios. Example: radial 4000 of 8000
        // gives 50 %, bending gives 30 % and axial gives 10 %, so 50 is recorded.
        tmpcheck = tmpfrUtil;

        if (tmpMbUtil > tmpcheck)
        {
            tmpcheck = tmpMbUtil;
        }
        if (tmpfaUtil > tmpcheck)
        {
            tmpcheck = tmpfaUtil;
        }
        setalvisdata.GearboxHousingUtilization.Add(tmpcheck);
        ///calc Shafts ///

        ShaftSafetyCalc shaftsafetycalc = new ShaftSafetyCalc();
        // Fills result_wle.sd and result_wle.sf with one list of factors per shaft. Each group
        // below is reduced to its minimum over all positions.
        tst = shaftsafetycalc.compute_all_shafts(alldata, result_wle);

        if ((alldata.drv.getriebetyp == "E") || (alldata.drv.getriebetyp == "S"))
        {  //single stage gearbox S type corrected since it wasnt recognised 
                // Single-stage types look only at shaft index 1, and the same minimum is recorded
                // for both intermediate and output lists. GetRange throws if fewer than two shafts
                // exist, and Min throws if that shaft has no entries.
                tmpchecksd = result_wle.sd.GetRange(1, 1).SelectMany(item => item).Min();
                
                setalvisdata.IntermediateShaftSafetySD.Add(tmpchecksd);
                tmpchecksf = result_wle.sf.GetRange(1, 1).SelectMany(item => item).Min();
                setalvisdata.IntermediateShaftSafetySF.Add(tmpchecksf);
                setalvisdata.IntermediateShaftSafetySDUtilization.Add(calcUtilPercent(alldata.sd_zul, tmpchecksd));
                setalvisdata.IntermediateShaftSafetySFUtilization.Add(calcUtilPercent(alldata.sf_zul, tmpchecksf));
                tmpchecksd = result_wle.sd.GetRange(1, 1).SelectMany(item => item).Min();
                setalvisdata.OutputShaftSafetySD.Add(tmpchecksd);
                tmpchecksf = result_wle.sf.GetRange(1, 1).SelectMany(item => item).Min();
                setalvisdata.OutputShaftSafetySF.Add(tmpchecksf);
                setalvisdata.OutputShaftSafetySDUtilization.Add(calcUtilPercent(alldata.sd_zul, tmpchecksd));
                setalvisdata.OutputShaftSafetySFUtilization.Add(calcUtilPercent(alldata.sf_zul, tmpchecksf));
            
        }
        else
        {     tmpchecksd = result_wle.sd.GetRange(get_gearboxstage(alldata.imd.anz_stufen, true, false,true ,false),get_gearboxstage(alldata.imd.anz_stufen, true, false ,false,true)).SelectMany(item => item).Min();
              // The minimum just taken covers shafts from index 0 with count get_gearboxstage(...,
              // return_count). Example: 2 stages gives shafts 0–1, and 3 stages gives shafts 0–2.
              setalvisdata.IntermediateShaftSafetySD.Add(tmpchecksd);
              tmpchecksf = result_wle.sf.GetRange(get_gearboxstage(alldata.imd.anz_stufen, true, false, true, false), get_gearboxstage(alldata.imd.anz_stufen, true, false, false, true)).SelectMany(item => item).Min();
              setalvisdata.IntermediateShaftSafetySF.Add(tmpchecksf);
              // Utilization is required over computed safety, so a higher computed factor means
              // lower utilization.
              setalvisdata.IntermediateShaftSafetySDUtilization.Add(calcUtilPercent(alldata.sd_zul, tmpchecksd));
              setalvisdata.IntermediateShaftSafetySFUtilization.Add(calcUtilPercent(alldata.sf_zul, tmpchecksf));
              // The output group is the single shaft at index anz_stufen. Example: 3 stages gives
              // shaft 3, right after intermediate shafts 0–2.
              tmpchecksd = result_wle.sd.GetRange(get_gearboxstage(alldata.imd.anz_stufen, false, true, true, false), get_gearboxstage(alldata.imd.anz_stufen, false, true, false, true)).SelectMany(item => item).Min();
              setalvisdata.OutputShaftSafetySD.Add(tmpchecksd);
              tmpchecksf = result_wle.sf.GetRange(get_gearboxstage(alldata.imd.anz_stufen, false, true, true, false), get_gearboxstage(alldata.imd.anz_stufen, false, true, false, true)).SelectMany(item => item).Min();
              setalvisdata.OutputShaftSafetySF.Add(tmpchecksf);
              setalvisdata.OutputShaftSafetySDUtilization.Add(calcUtilPercent(alldata.sd_zul, tmpchecksd));
              setalvisdata.OutputShaftSafetySFUtilization.Add(calcUtilPercent(alldata.sf_zul, tmpchecksf));
        }        
    }    
    /// <summary>
    /// Scratch minima for BearingLifetime, reset to the same large value at the start of each call.
    /// </summary>
    double tmpchecklh10 = Math.Pow(99, 61);
    double tmpchecklh10aDin = Math.Pow(99, 61);
    double tmpcheckfs = Math.Pow(99, 61);

    /// <summary>
    /// Repeats the preparation pipeline on the same alldata, then runs the bearing lifetime
    /// calculation. It appends static strength, lifetime and both utilizations for the intermediate
    /// and output groups.
    /// </summary>
    public void BearingLifetime(data_all alldata, SetAlvisData setalvisdata, calc_result_brs result_brs, calc_result_brg result_brg)
    {
        tmpchecklh10 = Math.Pow(99, 61);
        tmpchecklh10aDin = Math.Pow(99, 61);
        tmpcheckfs = Math.Pow(99, 61);

        setalvisdata.OutputTorque = setalvisdata.OutputTorqueMax;
        setalvisdata.OutputSpeed = setalvisdata.OutputSpeedEff;
        setalvisdata.SetInterfaceDataToAlvisDataLoad(alldata);
        alldata.opt.method_din743 = 2000;
        alldata.opt.use_efficiency = false;

        // Re-runs data lookup, the basic calculation and the shaft load calculation so the bearing
        // calculation gets fresh inputs, even though ShaftSafetyCalc already ran them on this
        // alldata.
        ReadData readdata = new ReadData();
        tst = readdata.search_data_sets(alldata);

        BasicCalc basiccalc = new BasicCalc();
        tst = basiccalc.compute_all_shafts(alldata);
        ShaftLoadCalc shaftloadcalc = new ShaftLoadCalc();
        tst = shaftloadcalc.compute_all_shafts(alldata, result_brs);

        BearingLifetimeCalc bearinglifetimecalc = new BearingLifetimeCalc();
        // Fills lh10, lh10aDin and fs with one list per shaft, reduced below with the same shaft
        // ranges as the safety check.
        tst = bearinglifetimecalc.compute_all_shafts(alldata, result_brg);
        // Types "E" and "S" take the single-stage path here.
        if ((alldata.drv.getriebetyp == "E") || (alldata.drv.getriebetyp == "S"))
        {   //single Stage Gearbox 
            // Single-stage case: only shaft index 1 is used, and its values feed both the
            // intermediate and output lists.
            tmpchecklh10 = result_brg.lh10.GetRange(1, 1).SelectMany(item => item).Min();
            tmpchecklh10aDin = result_brg.lh10aDin.GetRange(1, 1).SelectMany(item => item).Min();
            tmpcheckfs = result_brg.fs.GetRange(1, 1).SelectMany(item => item).Min();
            setalvisdata.IntermediateShaftBearingStrengthFS.Add(tmpcheckfs);
            setalvisdata.IntermediateShaftBearingStrengthFSUtilization.Add(calcUtilPercent(alldata.fs_zul, tmpcheckfs));
            // The recorded lifetime is the larger of the lh10 and lh10aDin minima.
            setalvisdata.IntermediateShaftBearingLifetime.Add(Math.Max(tmpchecklh10, tmpchecklh10aDin));
            // Intermediate lifetime utilization uses lh10_zul_zwe. Example: required 20000 h with
            // 50000 h computed gives 40 %.
            setalvisdata.IntermediateShaftBearingUtilization.Add(calcUtilPercent(alldata.lh10_zul_zwe, Math.Max(tmpchecklh10, tmpchecklh10aDin)));
            setalvisdata.OutputShaftBearingStrengthFS.Add(tmpcheckfs);
            setalvisdata.OutputShaftBearingStrengthFSUtilization.Add(calcUtilPercent(alldata.fs_zul, tmpcheckfs));
            setalvisdata.OutputShaftBearingLifetime.Add(Math.Max(tmpchecklh10, tmpchecklh10aDin));
            setalvisdata.OutputShaftBearingUtilization.Add(calcUtilPercent(alldata.lh10_zul_awe, Math.Max(tmpchecklh10, tmpchecklh10aDin)));
        }
        else
        {
            // Intermediate group over shafts 0 to count − 1, as selected by get_gearboxstage.
            tmpchecklh10 = result_brg.lh10.GetRange(get_gearboxstage(alldata.imd.anz_stufen, true, false, true, false), get_gearboxstage(alldata.imd.anz_stufen, true, false, false, true)).SelectMany(item => item).Min();
            tmpchecklh10aDin = result_brg.lh10aDin.GetRange(get_gearboxstage(alldata.imd.anz_stufen, true, false, true, false), get_gearboxstage(alldata.imd.anz_stufen, true, false, false, true)).SelectMany(item => item).Min();
            tmpcheckfs = result_brg.fs.GetRange(get_gearboxstage(alldata.imd.anz_stufen, true, false, true, false), get_gearboxstage(alldata.imd.anz_stufen, true, false, false, true)).SelectMany(item => item).Min();

            setalvisdata.IntermediateShaftBearingStrengthFS.Add(tmpcheckfs);
            setalvisdata.IntermediateShaftBearingStrengthFSUtilization.Add(calcUtilPercent(alldata.fs_zul, tmpcheckfs));
            setalvisdata.IntermediateShaftBearingLifetime.Add(Math.Max(tmpchecklh10, tmpchecklh10aDin));
            setalvisdata.IntermediateShaftBearingUtilization.Add(calcUtilPercent(alldata.lh10_zul_zwe, Math.Max(tmpchecklh10, tmpchecklh10aDin)));
            // Output group at index anz_stufen with count 1. Its lifetime utilization uses
            // lh10_zul_awe instead of lh10_zul_zwe.
            tmpchecklh10 = result_brg.lh10.GetRange(get_gearboxstage(alldata.imd.anz_stufen, false, true, true, false), get_gearboxstage(alldata.imd.anz_stufen, false, true, false, true)).SelectMany(item => item).Min();
            tmpchecklh10aDin = result_brg.lh10aDin.GetRange(get_gearboxstage(alldata.imd.anz_stufen, false, true, true, false), get_gearboxstage(alldata.imd.anz_stufen, false, true, false, true)).SelectMany(item => item).Min();
            tmpcheckfs = result_brg.fs.GetRange(get_gearboxstage(alldata.imd.anz_stufen, false, true, true, false), get_gearboxstage(alldata.imd.anz_stufen, false, true, false, true)).SelectMany(item => item).Min();
            setalvisdata.OutputShaftBearingStrengthFS.Add(tmpcheckfs);
            setalvisdata.OutputShaftBearingStrengthFSUtilization.Add(calcUtilPercent(alldata.fs_zul, tmpcheckfs));
            setalvisdata.OutputShaftBearingLifetime.Add(Math.Max(tmpchecklh10, tmpchecklh10aDin));
            setalvisdata.OutputShaftBearingUtilization.Add(calcUtilPercent(alldata.lh10_zul_awe, Math.Max(tmpchecklh10, tmpchecklh10aDin)));
        }
    }
    /// <summary>
    /// Returns GetRange arguments for a stage group. For the intermediate group, the index is 0 and
    /// the count is 2, 2 or 3 for 1, 2 or 3 stages. For the output group, the index equals the
    /// stage count and the count is 1. Any other stage count, or both selectors false, returns
    /// count_stage.
    /// </summary>
    public int get_gearboxstage(int count_stage, bool interm_stage, bool output_stage, bool return_index, bool return_count)
    {
        if (interm_stage == true)
        {
            if (return_index == true)
            {
                return 0;
            }
            if (return_count == true)
            {
                if (count_stage == 1)
                {
                    // With one stage the intermediate range is two shafts, 0 and 1, so it overlaps
                    // the output index 1.
                    return count_stage + 1;
                }
                else if (count_stage == 2)
                {
                    return count_stage;
                }
                else if (count_stage == 3)
                {
                    return count_stage;
                }
            }
        }
        if (output_stage == true)
        {

            if (return_index == true)
            {
                if (count_stage == 1)
                {
                    return count_stage;
                }
                else if (count_stage == 2)
                {
                    return count_stage;
                }
                else if (count_stage == 3)
                {
                    return count_stage;
                }
            }
            if (return_count == true)
            {
                if (count_stage == 1)
                {
                    return 1;
                }
                else if (count_stage == 2)
                {
                    return 1;
                }
                else if (count_stage == 3)
                {
                    return 1;
                }
            }
        }
        // Fallback for stage counts outside 1–3 and for calls where neither branch returns.
        return count_stage;

    }
    /// <summary>
    /// Rounds a lifetime to a step that grows with its size; negative input returns 0.
    /// </summary>
    public double Runden_Lh10(double x)
    {
        double _y,k, z;
        _y = 1.0;
        if(x<0.0)
            _y = -1.0;
        x *= _y;
        // Step sizes: below 1000 → 10, below 60000 → 100, below 100000 → 500, below 300000 → 1000,
        // else 5000.
        if (x < 1000)
            k = 10;
        else if (x < 60000)
            k = 100;
        else if (x < 100000)
            k = 500;
        else if (x < 300000)
            k = 1000;
        else
            k = 5000;
        // Math.Round uses round-half-to-even here. Example: 255 → 25.5 → 26 → 260, but 245 → 24.5
        // → 24 → 240.
        z = Math.Round(x / k, 0);
        // Negative input was made positive for rounding but is returned as 0.
        if(_y == -1.0)
            z = 0.0;
        return z * k;
    }

    /// <summary>
    /// Calculate utilization percent from design factor and actual factor
    /// </summary>
    /// <param name="sicherheitSoll">safety factor input</param>
    /// <param name="sicherheitCalc">safety factor calculated</param>
    /// <returns></returns>
    private double calcUtilPercent(double sicherheitSoll, double sicherheitCalc)
    {
        double maxUtil = 999999; // prevent division by zero -> ValueOf(Infinity) and over-big json -> Number.MAX_VALUE
        // Example: required 1.2 with 2.0 computed gives 60 %. A computed factor of 0 or less
        // returns the cap.
        double utilPercent = sicherheitCalc > 0 ? sicherheitSoll / sicherheitCalc * 100.0 : maxUtil;
        if (utilPercent > maxUtil) { utilPercent = maxUtil; }
        return utilPercent;
    }

    #region IDisposable Support

    /// <summary>
    /// Set on the first Dispose call only. The calculation methods don't read it.
    /// </summary>
    bool disposedValue = false; // To detect redundant calls
    /// <summary>
    /// Only marks the instance as disposed; no resources are released here.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (!disposedValue)
        {
            disposedValue = true;
        }
    }

    /// <summary>
    /// Calls Dispose(true). Repeated calls have no further effect.
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
    }

    #endregion
}
