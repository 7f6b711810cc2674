/*
 * String codes for gearbox type and stage that QuickMechUtilization compares against and copies
 * into the data_all record, from which ReadData takes them as database query keys.
 */
namespace HydraCalc.QuickMechCalc
{
    public static class ConstantGearboxProp
    {
        //für die Software
        public const string Getriebe_Stirn = "-";
        public const string Getriebe_Flach = "F";
        public const string Getriebe_Kegel = "K";
        public const string Getriebe_Schne = "C";
        public const string Getriebe_Haeng = "H";
        public const string Getriebe_Keg_Z = "B";
        public const string Getriebe_Einst = "E";
        public const string Getriebe_1Stuf = "VAR";
        public const string Getriebe_SC = "S";
    }
}
