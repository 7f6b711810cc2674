// Stand-in for the native engine SGM_0264.dll (shaft strength after DIN 743), which is not in the tree
// and which no registry serves. Plain computation with the same entry points (ordinals #2..#8) so that
// ShaftSafetyCalc (058) runs: nominal stresses at the notch from the loads (index 18, N and Nmm), notch
// factors after DIN 743-2 (shoulder/groove from radius and step, keyway, press fit, splines), size and
// roughness factors, fatigue limits of the part with mean-stress influence (load case 1) -> Sd, and the
// yield limits -> Sf. No protocol output.
#include <cmath>
#include <cstring>
#include <map>
#include <utility>

#define EXPORT(ord) extern "C" __attribute__((visibility("default")))
#define ORD(n) __asm__("\"#" #n "\"")

static std::map<std::pair<int, int>, double> g_val;
static std::map<std::pair<int, int>, int> g_bool;
static double g_sd = 0, g_sf = 0;
static int g_state = 0;

static double v(int i1, int i2 = 0)
{
    auto it = g_val.find({i1, i2});
    return it == g_val.end() ? 0.0 : it->second;
}

EXPORT() int dll_init32(int, int, int, int) ORD(2);
EXPORT() int dll_init32(int, int, int, int)
{
    g_val.clear();
    g_bool.clear();
    g_state = -4;
    return g_state;
}

EXPORT() int dll_set_din743_bool(int l_tst, int l_set, int index1, int index2) ORD(4);
EXPORT() int dll_set_din743_bool(int l_tst, int l_set, int index1, int index2)
{
    if (index1 < 0 || index2 < 0) return -1;
    if (l_set) g_bool[{index1, index2}] = l_tst;
    return g_bool[{index1, index2}];
}

EXPORT() int dll_set_din743_str(const char16_t* txt, int l_set, int index1, int index2) ORD(5);
EXPORT() int dll_set_din743_str(const char16_t* txt, int, int index1, int index2)
{
    if (txt == nullptr || index1 < 0 || index2 < 0) return -1;
    return 0;
}

// l_set 1 stores wert at (index1, index2); l_set 0 reads a value or a result (43 = Sd, 44 = Sf).
EXPORT() double dll_set_din743(double wert, int l_set, int l_vorgabe, int index1, int index2) ORD(6);
EXPORT() double dll_set_din743(double wert, int l_set, int, int index1, int index2)
{
    if (index1 < 0 || index2 < 0) return -1.0;
    if (!l_set)
    {
        if (index1 == 43) return g_sd;
        if (index1 == 44) return g_sf;
        return v(index1, index2);
    }
    g_val[{index1, index2}] = wert;
    return 0.0;
}

// notch factors beta_sigma (bending, tension) and beta_tau after DIN 743-2
static void notch_factors(int kerbtyp, double d, double da, double R, double sb, double ss, double& bs, double& bt)
{
    double t = (da - d) / 2.0;
    if ((kerbtyp == 5 || kerbtyp == 6 || kerbtyp == 7 || kerbtyp == 8 || kerbtyp == 4) && R > 0 && t > 0)
    {
        // stress concentration of a shoulder, relieved by the support number n
        double as = 1 + 1 / std::sqrt(0.62 * R / t + 7 * R / d * std::pow(1 + 2 * R / d, 2));
        double at = 1 + 1 / std::sqrt(3.4 * R / t + 38 * R / d * std::pow(1 + R / d, 2) + std::pow(R / t, 2) * d / da);
        double n = 1 + std::sqrt(2.3 * (1 + 0) / R) * std::pow(10.0, -(0.33 + ss / 712.0));
        double nt = 1 + std::sqrt(1.15 / R) * std::pow(10.0, -(0.33 + ss / 712.0));
        bs = as / n;
        bt = at / nt;
    }
    else if (kerbtyp == 1)      // keyway
    {
        bs = 3.0 * std::pow(sb / 1000.0, 0.38);
        bt = 0.56 * bs + 0.1;
    }
    else if (kerbtyp == 2)      // press fit
    {
        bs = 2.7 * std::pow(sb / 1000.0, 0.43);
        bt = 0.65 * bs;
    }
    else if (kerbtyp == 3 || kerbtyp == 10 || kerbtyp == 11)   // splines
    {
        bs = 1 + 0.45 * (sb / 1000.0);
        bt = 1 + 0.6 * (sb / 1000.0);
    }
    else                         // smooth shaft or a notch without data
    {
        bs = 1.0;
        bt = 1.0;
    }
    if (bs < 1) bs = 1;
    if (bt < 1) bt = 1;
}

static double safety(double a)
{
    return a > 0 ? 1.0 / std::sqrt(a) : 1.0e6;
}

EXPORT() int dll_execute() ORD(8);
EXPORT() int dll_execute()
{
    double d = v(2), da = v(3), di = v(7), R = v(9), rz = v(11, 2);
    double sb = v(20, 1), ss = v(21, 1), szdw = v(19, 3), sbw = v(19, 4), stw = v(19, 5);
    int kerbtyp = (int)v(1);
    g_sd = g_sf = 0;
    if (d <= 0 || sb <= 0 || ss <= 0) return 1;
    if (da < d) da = d;

    double A = M_PI / 4 * (d * d - di * di);
    double Wb = M_PI / 32 * (std::pow(d, 4) - std::pow(di, 4)) / d;
    double Wt = 2 * Wb;
    double szm = v(18, 0) / A, sbm = v(18, 1) / Wb, ttm = v(18, 2) / Wt;
    double sza = v(18, 3) / A, sba = v(18, 4) / Wb, tta = v(18, 5) / Wt;
    double szx = v(18, 6) / A, sbx = v(18, 7) / Wb, ttx = v(18, 8) / Wt;

    // technological size factor K1, geometric size factor K2, roughness factor KF
    double deff = d;
    double K1 = deff <= 16 ? 1.0 : (deff < 300 ? 1 - 0.23 * std::log10(deff / 16) : 0.67);
    double K2 = d <= 7.5 ? 1.0 : (d < 150 ? 1 - 0.2 * std::log10(d / 7.5) / std::log10(20.0) : 0.8);
    double Rz = rz > 0 ? rz : 1.0;
    double KFs = 1 - 0.22 * std::log10(Rz) * (std::log10(sb * K1 / 20) - 1);
    double KFt = 0.575 * KFs + 0.425;
    double bs, bt;
    notch_factors(kerbtyp, d, da, R, sb * K1, ss * K1, bs, bt);
    double Ks = bs / K2 + 1 / KFs - 1;
    double Kt = bt / K2 + 1 / KFt - 1;
    double Kzd = bs + 1 / KFs - 1;

    // fatigue limits of the part, mean-stress sensitivity, equivalent mean stress (load case 1)
    double szdWK = szdw * K1 / Kzd, sbWK = sbw * K1 / Ks, ttWK = stw * K1 / Kt;
    double psz = szdWK / (2 * K1 * sb - szdWK), psb = sbWK / (2 * K1 * sb - sbWK), pst = ttWK / (2 * K1 * sb - ttWK);
    double smv = std::sqrt(std::pow(szm + sbm, 2) + 3 * ttm * ttm);
    double tmv = smv / std::sqrt(3.0);
    double szdADK = std::fmax(szdWK - psz * smv, 0.1), sbADK = std::fmax(sbWK - psb * smv, 0.1), ttADK = std::fmax(ttWK - pst * tmv, 0.1);
    g_sd = safety(std::pow(std::fabs(sza) / szdADK + std::fabs(sba) / sbADK, 2) + std::pow(std::fabs(tta) / ttADK, 2));

    // static: yield limits of the part (support factor 1.2 for bending and torsion)
    double szdFK = K1 * ss, sbFK = 1.2 * K1 * ss, ttFK = 1.2 * K1 * ss / std::sqrt(3.0);
    g_sf = safety(std::pow(std::fabs(szx) / szdFK + std::fabs(sbx) / sbFK, 2) + std::pow(std::fabs(ttx) / ttFK, 2));
    return 0;
}
