-- Schema of Hydra.db3, the tables and columns that HydraCalc reads (the rows ship with the program's data).
CREATE TABLE Hydra (GearboxType TEXT, GearboxStage TEXT, Gearboxsize INTEGER, GearboxTransmissionRatio REAL,
  TransmissionRatio_Numerator INTEGER, TransmissionRatio_Denominator INTEGER, Mountingposition INTEGER, GearboxOil TEXT,
  MotorVentilation INTEGER, Regressionsmodell INTEGER, a0 REAL, a1 REAL, a2 REAL, a3 REAL, a4 REAL, a5 REAL);
CREATE TABLE HydraNennmomente (GearboxType TEXT, GearboxStage TEXT, Gearboxsize INTEGER, TransmissionRatio_Numerator INTEGER,
  TransmissionRatio_Denominator INTEGER, GearboxNominalTorque REAL);
CREATE TABLE HydraTau (GearboxType TEXT, GearboxStage TEXT, GearboxSize INTEGER, Tau REAL);
CREATE TABLE Mech_Util (mu_gtyp TEXT, mu_stufen TEXT, mu_bgr TEXT, mu_i_z TEXT, mu_i_n TEXT, mu_T2zul_SD REAL, mu_T2zul_SFmin REAL,
  mu_T2zul_SHmin REAL, mu_T2zul_Seqmin REAL, mu_lh10_min REAL, mu_p REAL, mu_lh10_ziel REAL, mu_T2zul_lh10 REAL);
CREATE TABLE Frad_Util (fr_gtyp TEXT, fr_stufen TEXT, fr_bgr TEXT, fr_frmax REAL, fr_mbmax REAL);
CREATE TABLE BerechC (EGBEZDIM TEXT, dz_i_z TEXT, dz_i_n TEXT, i_1 REAL, i_s REAL, T1_Fest REAL, Pvmax REAL, PvLD REAL,
  A1 REAL, B1 REAL, C1 REAL, A2 REAL, B2 REAL, C2 REAL, A3 REAL, B3 REAL, C3 REAL, A4 REAL, B4 REAL, C4 REAL, T2max_a REAL,
  Ansatz_funktion_A2_C2 TEXT, Ansatz_funktion_A3_C3 TEXT, Ansatz_funktion_A4_C4 TEXT);
CREATE TABLE BerechS (EGBEZDIM TEXT, dz_i_z TEXT, dz_i_n TEXT, Festigkeit_T1 REAL, a1 REAL, b1 REAL, c1 REAL, d1 REAL, a2 REAL, b2 REAL, c2 REAL);
CREATE TABLE SizerMotorFrameSizes (MotorAxleHeight INTEGER, MotorType INTEGER, GearboxAdapterType INTEGER, MotorFrameSize INTEGER);
