// Stand-in for the native engine SGM_0167.dll (rolling bearing life after ISO 281 / DIN ISO 281), which is
// not in the tree and which no registry serves. Plain computation with the entry points (ordinals) that
// BearingLifetimeCalc (058) calls: equivalent dynamic load from Fr, Fa, e and Y, basic rating life Lh10
// (exponent 3 for ball, 10/3 for roller bearings), static safety fs = C0 / P0, and the modified life with
// the life modification factor aISO from the viscosity ratio kappa (oil at its temperature against the
// rated viscosity of the bearing) and the contamination factor. The three modified lives that the engine
// returns (na, FAG, SKF) are that same aISO life here. Forces in N, load ratings in N, speed in 1/min.
#include <cmath>
#include <cstdlib>

#define EXPORT extern "C" __attribute__((visibility("default")))
#define ORD(n) __asm__("\"#" #n "\"")

static int g_state = 0;

EXPORT int dll_init32(int, int, int, int) ORD(2);
EXPORT int dll_init32(int, int, int, int)
{
    g_state = -4;   // ready
    return g_state;
}

EXPORT int dll_get_state() ORD(3);
EXPORT int dll_get_state() { return g_state; }

EXPORT int dll_data_clear() ORD(6);
EXPORT int dll_data_clear() { return 0; }

// kinematic viscosity at t (Ubbelohde-Walther through the values at 40 and 100 degC), mm^2/s
static double viscosity(double nue40, double nue100, double t)
{
    if (nue40 <= 0 || nue100 <= 0) return 0;
    double w40 = std::log10(std::log10(nue40 + 0.7)), w100 = std::log10(std::log10(nue100 + 0.7));
    double m = (w40 - w100) / (std::log10(373.15) - std::log10(313.15));
    double w = w40 - m * (std::log10(t + 273.15) - std::log10(313.15));
    return std::pow(10.0, std::pow(10.0, w)) - 0.7;
}

// life modification factor aISO (ISO 281, radial ball / roller bearings), capped at 50
static double a_iso(bool ball, double kappa, double ec_cu_p)
{
    if (kappa <= 0) return 0.1;
    if (kappa < 0.1) kappa = 0.1;
    if (kappa > 4) kappa = 4;
    double x;
    if (ball)
        x = kappa < 0.4 ? 1 - std::pow(2.5671 - 2.2649 / std::pow(kappa, 0.054381), 0.83) * std::pow(ec_cu_p, 1 / 3.0)
          : kappa < 1 ? 1 - std::pow(2.5671 - 1.9987 / std::pow(kappa, 0.19087), 0.83) * std::pow(ec_cu_p, 1 / 3.0)
          : 1 - std::pow(2.5671 - 1.9987 / std::pow(kappa, 0.071739), 0.83) * std::pow(ec_cu_p, 1 / 3.0);
    else
        x = kappa < 0.4 ? 1 - (1.5859 - 1.3993 / std::pow(kappa, 0.054381)) * std::pow(ec_cu_p, 0.4)
          : kappa < 1 ? 1 - (1.5859 - 1.2348 / std::pow(kappa, 0.19087)) * std::pow(ec_cu_p, 0.4)
          : 1 - (1.5859 - 1.2348 / std::pow(kappa, 0.071739)) * std::pow(ec_cu_p, 0.4);
    double a = x > 0 ? 0.1 * std::pow(x, ball ? -9.3 : -9.185) : 50;
    return a > 50 ? 50 : a;
}

// result: fs, lh10, lh10na, lh10 FAG, lh10 SKF, lh10 aDIN, pv (allocated here, freed by dll_release_memory)
EXPORT double* dll_set_execute(bool, bool, bool, bool, bool, int, int, int,
    const char16_t* kurzz, const char16_t* nachs, const char16_t* reihe, const char16_t* art, int lluft,
    double d, double da, double b, double a, double r, double c, double e,
    double x1, double y0, double y1, double y2, double c0,
    double nkin, double ntrm, double mass, double steif_c, double steif_d,
    double Fv, double Tw, double min_CN, double max_CN, double min_C3, double max_C3,
    double xGaGr, double f0, const char16_t* kurzz_wtp,
    double fr, double fa, double fx, double fy, double n, double phi, double cb, double cs,
    const char16_t* oilname, const char16_t* oilbase, double nue40, double nue100, double oiltemp, double v, double ec) ORD(8);
EXPORT double* dll_set_execute(bool, bool, bool, bool, bool, int, int, int,
    const char16_t*, const char16_t*, const char16_t*, const char16_t* art, int,
    double d, double da, double, double, double, double c, double e,
    double, double y0, double y1, double y2, double c0,
    double, double, double, double, double,
    double, double, double, double, double, double,
    double, double, const char16_t*,
    double fr, double fa, double, double, double n, double, double cb, double cs,
    const char16_t*, const char16_t*, double nue40, double nue100, double oiltemp, double, double ec)
{
    double* res = (double*)std::calloc(7, sizeof(double));
    char16_t kind = art != nullptr ? art[0] : u'R';
    // ball bearings: deep groove, angular contact (single, pair), four-point, self-aligning ball
    bool ball = kind == u'R' || kind == u'S' || kind == u'U' || kind == u'V' || kind == u'P';
    double p_exp = ball ? 3.0 : 10.0 / 3.0;
    fr = std::fabs(fr) * (cb > 0 ? cb : 1) * (cs > 0 ? cs : 1);
    fa = std::fabs(fa);

    double P = (fr > 0 && fa / fr > e) ? (ball ? 0.56 : 0.4) * fr + y2 * fa : fr + y1 * fa;
    double P0 = std::fmax(fr, (ball ? 0.6 : 0.5) * fr + y0 * fa);
    res[0] = P0 > 0 ? c0 / P0 : 1.0e6;
    res[1] = (P > 0 && n > 0) ? std::pow(c / P, p_exp) * 1.0e6 / (60.0 * n) : 1.0e9;

    // rated viscosity nue1 (ISO 281) at the mean diameter, operating viscosity at the oil temperature
    double dm = (d + da) / 2.0;
    double nue1 = n <= 0 || dm <= 0 ? 0 : n < 1000 ? 45000 * std::pow(n, -0.83) * std::pow(dm, -0.5) : 4500 * std::pow(n, -0.5) * std::pow(dm, -0.5);
    double nue = viscosity(nue40, nue100, oiltemp);
    double kappa = nue1 > 0 ? nue / nue1 : 0;
    double cu = c0 / 27.0;                    // fatigue load limit estimated from C0
    double ecf = ec > 0 ? ec : 0.5;           // normal cleanliness
    double a = P > 0 ? a_iso(ball, kappa, ecf * cu / P) : 50;
    res[5] = res[1] * a;
    res[2] = res[3] = res[4] = res[5];
    return res;
}

EXPORT int dll_release_memory(void* ptr) ORD(9);
EXPORT int dll_release_memory(void* ptr)
{
    std::free(ptr);
    return 0;
}
