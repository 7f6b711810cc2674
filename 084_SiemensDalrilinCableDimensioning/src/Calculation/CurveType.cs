namespace Siemens.Dalrilin.CableDimensioning.Calculation;

/// <summary>
/// Each member selects a curve source named in its trailing comment. The voltage-specific members
/// come in fixed triples (400, 500 and 690 V) per curve kind, so keep the triples together. Members
/// get their values by position, so inserting a member renumbers all later ones.
/// </summary>
public enum CurveType //Reference directory: Curves\AssetFormat3.3
{
  LetThroughEnergyCurve, // AllowedThermalLoadByCase: Curves\AssetFormat3.3\_0MPB-000\1VE2000\ETH-CH-BE-NN-GL-UN_-GL-UN_-3VA_-3VA_-DCF77_---_20_085_---_3VA1MAGNETICTRIP-30A-RELEASE.csv; Independence2004withDC\MCSgL-000\ETH-CH-BE-NN-GL-UN_-GL-UN_-4VA_-4VA_-DCF77_---_20_085_---_4VA1005THERMALMAGNETIC40A_40A.csv
  Tripping_uT_Curve, // AllowedThermalLoadByCase: Curves\AssetFormat3.3\MPB-000\1VE2000\ETH-CH-TR-NN-GL-UN_-GL-UN_-3VA_-3VA_-DCF77_---_20_085_---_3VA1MAGNETICTRIP-30A-RELEASE.csv; Independence2004withDC\MCSgL-000\ETH-CH-BE-NN-GL-UN_-GL-UN_-4VA_-4VA_-DCF77_---_20_085_---_4VA1005THERMALMAGNETIC40A_40A.csv
  Tripping_oT_Curve, // AllowedThermalLoadByCase: Curves\AssetFormat3.3\MPB-000\1VE2000\ETH-CH-BE-NN-GL-UN_-GL-UN_-3VA_-3VA_-DCF77_---_20_085_---_3VA1MAGNETICTRIP-30A-RELEASE.csv; Independence2004withDC\MCSgL-000\ETH-CH-BE-NN-GL-UN_-GL-UN_-4VA_-4VA_-DCF77_---_20_085_---_4VA1005THERMALMAGNETIC40A_40A.csv
  Tripping_Fused_400V_uT_Curve, // AllowedThermalLoadByCurvesPid=7147,  3NA7864-1M meaning operating class aM and DIN size 0
  Tripping_Fused_500V_uT_Curve, // AllowedThermalLoadByCurvesPid=7147,  3NA7864-1M meaning operating class aM and DIN size 0
  Tripping_Fused_690V_uT_Curve, // AllowedThermalLoadByCurvesPid=7147,  3NA7864-1M meaning operating class aM and DIN size 0
  Tripping_Fused_400V_oT_Curve, // Curves\AssetFormat3.3\CPFUSE\ETH-CH-TRF-FU-3NA7834-1J_---_3NA7834-1J_---_20570-4MA_400_035_---_FUSECPG0MWaLowPower.csv; Curves\ASiP\ETH-CH-TRF-FU_---_3NA7837-6C_---_20570-4MA_400_035_---_FUSECPG0MGL.csv
  Tripping_Fused_500V_oT_Curve, // Curves\AssetFormat3.3\CPFUSE\ETH-CH-TRF-FU-3NA7834-1J_---_3NA7834-1J_---_20570-4MA_400_035_---_FUSECPG0MWaLowPower.csv; Curves\ASiP\ETH-CH-TRF-FU_---_3NA7837-6C_---_20570-4MA_400_035_---_FUSECPG0MGL.csv
  Tripping_Fused_690V_oT_Curve, // Curves\AssetFormat3.3\CPFUSE\ETH-CH-TRF-FU-3NA7834-1J_---_3NA7834-1J_---_20570-4MA_400_035_---_FUSECPG0MWaLowPower.csv; Curves\ASiP\ETH-CH-TRF-FU_---_3NA7837-6C_---_20570-4MA_400_035_---_FUSECPG0MGL.csv
  LetThroughCurrentCurve_400V,
  LetThroughCurrentCurve_500V,
  LetThroughCurrentCurve_690V,
}
