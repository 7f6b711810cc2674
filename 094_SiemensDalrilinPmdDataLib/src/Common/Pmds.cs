/*
 * Declares a fixed catalogue of product master data descriptors, grouped by device family into
 * nested static classes. Each entry is a get-only static PmdDescr built from a PmdName member, a
 * key string, a unit string, a PmdValueType and a description. Entries of type PmdEnum also pass
 * an enum member and a PmdToEnum converter method, and several later groups pass one more trailing
 * string such as "_MasterTable" that names their group. There are no methods and no setters here:
 * each nested class builds all of its descriptors once, in its own type initializer, no later than
 * the first access to one of its members, and every later read returns that same instance. The
 * same key or PmdName recurs across groups with differing value types, units or enums, and because
 * each group declares its own descriptors, editing one group leaves the others unchanged.
 */
using System;
using System.Linq;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.PmdDataLib.Common
{
    /// <summary>
    /// static class of all product master data definitions available in the system
    /// </summary>
    public static class Pmds
    // Switch 3KF
    {
        /// <summary>
        /// Groups the descriptors for this switch family. Its pole count, fuse-size,
        /// operational-current, connection and mounting entries use the same keys, names and enums
        /// as the matching entries in FuseSwitch3NP1. Unlike FuseSwitch3NP1, it gives Ic and I2t
        /// limits only at 400, 500 and 690 V and has no 240 V or closed-switch entries. If any
        /// PmdDescr constructor call in this class throws, the runtime raises a
        /// TypeInitializationException on that access and on every later access to any member of
        /// this class.
        /// </summary>
        public static class Switch3KF
        {
            /// <summary>
            /// Pole count as an integer with an empty unit string. Key PMD_AAB006_001_000 is bound
            /// to PmdName.NumberOfPoles in the same way in Switch3LD, FuseHolder3NH,
            /// FuseSwitch3NP1, Breaker3VA, Rcbo5SU and Breaker5SY. Breaker3RV and one later group
            /// bind that PmdName to other keys.
            /// </summary>
            public static PmdDescr NumberOfPoles { get; } = new PmdDescr(PmdName.NumberOfPoles, "PMD_AAB006_001_000", "", PmdValueType.PmdInt, "number of poles");

            /// <summary>
            /// Fuse sizes are kept as one plain string rather than parsed into an enum, so no
            /// PmdToEnum converter is passed. FuseHolder3NH binds the same PmdName to key
            /// PMD_AAE149_001_000 instead, and Fuse3NA reads that key as the FuseSize enum through
            /// GetFuseSize.
            /// </summary>
            public static PmdDescr SupportedFuseSizes { get; } = new PmdDescr(PmdName.SupportedFuseSizes, "PMD_AAA329_001_000", "", PmdValueType.PmdString, "size of fuse link");

            /// <summary>
            /// Operational current in amperes, as a double. Key PMD_AAG285_001_000 appears under
            /// PmdName.OperationalCurrent here and in the two fuse holder groups, but under
            /// PmdName.RatedCurrent in Fuse3NA, Rcbo5SU and Breaker5SY. Lookups by PmdName and
            /// lookups by key therefore group these entries differently.
            /// </summary>
            public static PmdDescr OperationalCurrent { get; } = new PmdDescr(PmdName.OperationalCurrent, "PMD_AAG285_001_000", "A", PmdValueType.PmdDouble, "operational current / at AC / rated value");

            /// <summary>
            /// AC-23 current at 400 V, declared PmdDouble here. Switch3LD binds the same key,
            /// PMD_ABN759_001_000, to PmdName.RatedCurrentAC23At400V as PmdInt. Each group fixes
            /// its own value type, so changing the type here leaves the Switch3LD entry untouched.
            /// </summary>
            public static PmdDescr OperationalCurrentAt400V { get; } = new PmdDescr(PmdName.OperationalCurrentAt400V, "PMD_ABN759_001_000", "A", PmdValueType.PmdDouble, "operational current / at AC-23 A / at 400 V / rated value");

            /// <summary>
            /// The keys for the 500 V and 690 V AC-23 currents occur in this group alone. Together
            /// with the 400 V entry above, they form a series of three separate descriptors, one
            /// per voltage, rather than one descriptor that takes the voltage as input.
            /// </summary>
            public static PmdDescr OperationalCurrentAt500V { get; } = new PmdDescr(PmdName.OperationalCurrentAt500V, "PMD_ABN760_001_000", "A", PmdValueType.PmdDouble, "operational current / at AC-23 A / at 500 V / rated value");

            /// <summary>
            /// The 690 V member of the AC-23 series, with the same unit A and double type as the
            /// 400 V and 500 V entries, so the three values compare directly without conversion.
            /// </summary>
            public static PmdDescr OperationalCurrentAt690V { get; } = new PmdDescr(PmdName.OperationalCurrentAt690V, "PMD_ABN761_001_000", "A", PmdValueType.PmdDouble, "operational current / at AC-23 A / at 690 V / rated value");

            /// <summary>
            /// Conditional short-circuit current in kA. One key, PMD_ACC924_001_000, covers the
            /// 400-or-500 V case named by the property, while its description mentions 500 V; this
            /// group has no separate 400 V Iq entry. FuseSwitch3NP1 binds the same PmdName to a
            /// different key, PMD_ABX796_001_000.
            /// </summary>
            public static PmdDescr MaxIqAt400Or500V { get; } = new PmdDescr(PmdName.MaxIqAt400Or500V, "PMD_ACC924_001_000", "kA", PmdValueType.PmdDouble, "conditional short-circuit current / with line-side fuse protection / at 500 V / by gG fuse / rated value");

            /// <summary>
            /// 690 V Iq in kA, as a double. Switch3LD reads the same key, PMD_ACC925_001_000, as
            /// PmdInt under ShortCircuitCurrentWithFuseAt690V. FuseSwitch3NP1 binds
            /// PmdName.MaxIqAt690V to PMD_ABX797_001_000 instead.
            /// </summary>
            public static PmdDescr MaxIqAt690V { get; } = new PmdDescr(PmdName.MaxIqAt690V, "PMD_ACC925_001_000", "kA", PmdValueType.PmdDouble, "conditional short-circuit current / with line-side fuse protection / at 690 V / by gG fuse / rated value");

            /// <summary>
            /// Let-through current Ic, recorded with unit string A, while the Iq entries above
            /// record kA. Comparing the two needs a factor of 1000: an Iq of 50 kA is 50000 A, so
            /// an Ic of 12000 A is 0.24 of it.
            /// </summary>
            public static PmdDescr MaxIcAt400V { get; } = new PmdDescr(PmdName.MaxIcAt400V, "PMD_ACP200_001_000", "A", PmdValueType.PmdDouble, "let-through current / of the fuse / at 400 V / maximum permissible");

            /// <summary>
            /// 500 V let-through current, key PMD_ACE680_001_000. FuseSwitch3NP1 binds the same
            /// PmdName.MaxIcAt500V to PMD_ACR715_001_000, so the two groups read this limit from
            /// different keys.
            /// </summary>
            public static PmdDescr MaxIcAt500V { get; } = new PmdDescr(PmdName.MaxIcAt500V, "PMD_ACE680_001_000", "A", PmdValueType.PmdDouble, "let-through current / of the fuse / at 500 V / maximum permissible");

            /// <summary>
            /// 690 V let-through current, key PMD_ACE681_001_000. Its description narrows it to a
            /// gG fuse, while the 400 V and 500 V descriptions name no fuse class.
            /// </summary>
            public static PmdDescr MaxIcAt690V { get; } = new PmdDescr(PmdName.MaxIcAt690V, "PMD_ACE681_001_000", "A", PmdValueType.PmdDouble, "let-through current / of the gG fuse / at 690 V / maximum permissible");

            /// <summary>
            /// Let-through I2t with unit string A2.s. Switch3LD and FuseSwitch3NP1's closed-switch
            /// entry record kA2.s instead. Because I2t scales with the square of current, 1 kA2.s
            /// equals 1000000 A2.s, so 2.5 kA2.s is 2500000 A2.s.
            /// </summary>
            public static PmdDescr MaxI2tAt400V { get; } = new PmdDescr(PmdName.MaxI2tAt400V, "PMD_ACP199_001_000", "A2.s", PmdValueType.PmdDouble, "I2t value / of the fuse / at 400 V / maximum permissible");

            /// <summary>
            /// 500 V I2t limit, key PMD_ACE677_001_000, in the same A2.s unit as the 400 V and 690
            /// V entries around it.
            /// </summary>
            public static PmdDescr MaxI2tAt500V { get; } = new PmdDescr(PmdName.MaxI2tAt500V, "PMD_ACE677_001_000", "A2.s", PmdValueType.PmdDouble, "I2t value / of the fuse / at 500 V / maximum permissible");

            /// <summary>
            /// 690 V I2t limit, key PMD_ACE678_001_000. As with the 690 V Ic entry, its description
            /// is the only one in the series that names the gG fuse.
            /// </summary>
            public static PmdDescr MaxI2tAt690V { get; } = new PmdDescr(PmdName.MaxI2tAt690V, "PMD_ACE678_001_000", "A2.s", PmdValueType.PmdDouble, "I2t value / of the gG fuse / at 690 V / maximum permissible");

            /// <summary>
            /// Connection type, parsed through PmdToEnum.GetFuseHolderConnectionType with
            /// FuseHolderConnectionType.None as the enum argument. Switch3LD parses the same key,
            /// PMD_AAD322_001_000, into ConnectionTypeMainCircuit3LD, and the contactor, relay and
            /// breaker groups parse it into ConnectionTypeMainCircuit3VA. The enum a stored value
            /// ends up in therefore depends on which group's descriptor reads it.
            /// </summary>
            public static PmdDescr ConnectionType { get; } = new PmdDescr(PmdName.ConnectionType, "PMD_AAD322_001_000", "", PmdValueType.PmdEnum, FuseHolderConnectionType.None, PmdToEnum.GetFuseHolderConnectionType, "type of electrical connection / for main current circuit");

            /// <summary>
            /// Mounting as FuseHolderMounting, with MountingPlate rather than a None member as the
            /// enum argument. This group and FuseSwitch3NP1 read it from key PMD_AAC867_001_000,
            /// described as type of device. FuseHolder3NH reads the same enum from
            /// PMD_AAA543_001_000, the fastening-method key.
            /// </summary>
            public static PmdDescr MountingType { get; } = new PmdDescr(PmdName.MountingType, "PMD_AAC867_001_000", "", PmdValueType.PmdEnum, FuseHolderMounting.MountingPlate, PmdToEnum.GetFuseHolderMountingType, "type of device");

            /// <summary>
            /// Maximum ambient temperature, declared PmdInt in °C. Key PMD_ABJ550_001_000 is used
            /// with this PmdName and type in most of the device groups.
            /// </summary>
            public static PmdDescr AmbientTemperatureMax { get; } = new PmdDescr(PmdName.AmbientTemperatureMax, "PMD_ABJ550_001_000", "°C", PmdValueType.PmdInt, "ambient temperature / during operation / maximum");

            /// <summary>
            /// Minimum ambient temperature, key PMD_ABJ549_001_000. Every group that declares the
            /// maximum under PMD_ABJ550_001_000 declares this minimum beside it. One later group
            /// reads both temperatures from keys PMD_ABT960 and PMD_ABT961 with an empty unit
            /// string instead.
            /// </summary>
            public static PmdDescr AmbientTemperatureMin { get; } = new PmdDescr(PmdName.AmbientTemperatureMin, "PMD_ABJ549_001_000", "°C", PmdValueType.PmdInt, "ambient temperature / during operation / minimum");
        }

        // Switch 3LD
        public static class Switch3LD
        {
            /// <summary>
            /// Product design, parsed into Application3LD through GetApplication3LD. Key
            /// PMD_AAA359_001_000 is shared with Breaker3RV and Breaker3VA under the same PmdName,
            /// but each group passes its own enum and converter, so the enum produced depends on
            /// the group's descriptor.
            /// </summary>
            public static PmdDescr Application { get; } = new PmdDescr(PmdName.Application, "PMD_AAA359_001_000", "", PmdValueType.PmdEnum, Application3LD.None, PmdToEnum.GetApplication3LD, "design of the product");

            /// <summary>
            /// The temperature pair uses the same keys as Switch3KF. Declaration order in this
            /// group has no effect on behaviour: no initializer reads another property, so the
            /// static initializers, which run in textual order, build the same objects whatever the
            /// order.
            /// </summary>
            public static PmdDescr AmbientTemperatureMax { get; } = new PmdDescr(PmdName.AmbientTemperatureMax, "PMD_ABJ550_001_000", "°C", PmdValueType.PmdInt, "ambient temperature / during operation / maximum");

            /// <summary>
            /// Minimum counterpart of the entry above, key PMD_ABJ549_001_000, also PmdInt in °C.
            /// </summary>
            public static PmdDescr AmbientTemperatureMin { get; } = new PmdDescr(PmdName.AmbientTemperatureMin, "PMD_ABJ549_001_000", "°C", PmdValueType.PmdInt, "ambient temperature / during operation / minimum");

            /// <summary>
            /// Base unit design, parsed into BaseUnitType3LD. Key PMD_AAA799_001_000 appears in
            /// this group alone.
            /// </summary>
            public static PmdDescr BaseUnitType { get; } = new PmdDescr(PmdName.BaseUnitType, "PMD_AAA799_001_000", "", PmdValueType.PmdEnum, BaseUnitType3LD.None, PmdToEnum.GetBaseUnitType3LD, "design of the base unit");

            /// <summary>
            /// Operator colour, parsed by GetColor3LD. Here the enum argument is a concrete colour,
            /// Color3LD.Black, where several other enum entries in this group pass a None member.
            /// </summary>
            public static PmdDescr ColorOfOperator { get; } = new PmdDescr(PmdName.ColorOfOperator, "PMD_ABQ075_001_000", "", PmdValueType.PmdEnum, Color3LD.Black, PmdToEnum.GetColor3LD, "color / of the actuating element");

            /// <summary>
            /// Main-circuit connection from the shared key PMD_AAD322_001_000. It is parsed into
            /// this group's own ConnectionTypeMainCircuit3LD rather than into the 3VA enum used by
            /// the contactor and breaker groups.
            /// </summary>
            public static PmdDescr ConnectionTypeMainCircuit { get; } = new PmdDescr(PmdName.ConnectionTypeMainCircuit, "PMD_AAD322_001_000", "", PmdValueType.PmdEnum, ConnectionTypeMainCircuit3LD.None, PmdToEnum.GetConnectionTypeMainCircuit3LD, "type of electrical connection / for main current circuit");

            /// <summary>
            /// Control supply current, declared PmdInt with unit A. Its key, PMD_CSC001_001_000,
            /// appears in this group alone.
            /// </summary>
            public static PmdDescr ControlSupplyCurrent { get; } = new PmdDescr(PmdName.ControlSupplyCurrent, "PMD_CSC001_001_000", "A", PmdValueType.PmdInt, "control supply current / rated value");

            /// <summary>
            /// Handle design, parsed into DesignOfHandle3LD with Knob as the enum argument.
            /// Breaker3VA reads the same key, PMD_AAA226_001_000, into DesignOfHandle3VA through a
            /// converter named GetOperator3VA.
            /// </summary>
            public static PmdDescr DesignOfHandle { get; } = new PmdDescr(PmdName.DesignOfHandle, "PMD_AAA226_001_000", "", PmdValueType.PmdEnum, DesignOfHandle3LD.Knob, PmdToEnum.GetDesignOfHandle3LD, "design of the actuating element");

            /// <summary>
            /// Let-through current with a gG fuse at 240 V, in kA. With the 440 V and 690 V entries
            /// below, it forms a three-voltage series keyed PMD_ACH428, PMD_ACH429 and PMD_ACC260.
            /// </summary>
            public static PmdDescr LetThroughCurrentWithFuseAt240V { get; } = new PmdDescr(PmdName.LetThroughCurrentWithFuseAt240V, "PMD_ACH428_001_000", "kA", PmdValueType.PmdDouble, "let-through current / with closed switch / at 240 V / for combination switch + gG fuse / maximum");

            /// <summary>
            /// The 440 V member of that series, with the same unit and type as the 240 V entry, so
            /// the values compare directly.
            /// </summary>
            public static PmdDescr LetThroughCurrentWithFuseAt440V { get; } = new PmdDescr(PmdName.LetThroughCurrentWithFuseAt440V, "PMD_ACH429_001_000", "kA", PmdValueType.PmdDouble, "let-through current / with closed switch / at 440 V / for combination switch + gG fuse / maximum");

            /// <summary>
            /// 690 V let-through current. Its key comes from the PMD_ACC range rather than the
            /// PMD_ACH range of the two lower voltages, and its description reads maximum
            /// permissible where the others read maximum.
            /// </summary>
            public static PmdDescr LetThroughCurrentWithFuseAt690V { get; } = new PmdDescr(PmdName.LetThroughCurrentWithFuseAt690V, "PMD_ACC260_001_000", "kA", PmdValueType.PmdDouble, "let-through current / with closed switch / at 690 V / for combination switch + gG fuse / maximum permissible");

            /// <summary>
            /// Let-through I2t with a gG fuse at 240 V, recorded in kA2.s. Multiply by 1000000 to
            /// get A2.s: 0.8 kA2.s equals 800000 A2.s when set beside Switch3KF's A2.s limits.
            /// </summary>
            public static PmdDescr LetThroughEnergyWithFuseAt240V { get; } = new PmdDescr(PmdName.LetThroughEnergyWithFuseAt240V, "PMD_ACH426_001_000", "kA2.s", PmdValueType.PmdDouble, "I2t value / with closed switch / at 240 V / for combination switch + gG fuse / maximum");

            /// <summary>
            /// 440 V I2t, key PMD_ACH427_001_000, paired with the 440 V current entry above (key
            /// PMD_ACH429_001_000).
            /// </summary>
            public static PmdDescr LetThroughEnergyWithFuseAt440V { get; } = new PmdDescr(PmdName.LetThroughEnergyWithFuseAt440V, "PMD_ACH427_001_000", "kA2.s", PmdValueType.PmdDouble, "I2t value / with closed switch / at 440 V / for combination switch + gG fuse / maximum");

            /// <summary>
            /// 690 V I2t, key PMD_ACC259_001_000, paired with the 690 V current entry above (key
            /// PMD_ACC260_001_000).
            /// </summary>
            public static PmdDescr LetThroughEnergyWithFuseAt690V { get; } = new PmdDescr(PmdName.LetThroughEnergyWithFuseAt690V, "PMD_ACC259_001_000", "kA2.s", PmdValueType.PmdDouble, "I2t value / with closed switch / at 690 V / for combination switch + gG fuse / maximum");

            /// <summary>
            /// Handle mounting, parsed into MountingOfHandle3LD. Key PMD_ABX833_001_000 is
            /// described as a fastening method for modules and accessories.
            /// </summary>
            public static PmdDescr MountingOfHandle { get; } = new PmdDescr(PmdName.MountingOfHandle, "PMD_ABX833_001_000", "", PmdValueType.PmdEnum, MountingOfHandle3LD.None, PmdToEnum.GetMountingOfHandle3LD, "fastening method / of modules and accessories");

            /// <summary>
            /// Mounting from PMD_AAA543_001_000, parsed into MountingType3LD. Fuse3NA,
            /// FuseHolder3NH and Breaker3VA read the same key into their own enums, and
            /// FuseSwitch3NP1 keeps it as a string.
            /// </summary>
            public static PmdDescr MountingType { get; } = new PmdDescr(PmdName.MountingType, "PMD_AAA543_001_000", "", PmdValueType.PmdEnum, MountingType3LD.None, PmdToEnum.GetMountingType3LD, "fastening method");

            /// <summary>
            /// Pole count under the same key, name and type as in Switch3KF.
            /// </summary>
            public static PmdDescr NumberOfPoles { get; } = new PmdDescr(PmdName.NumberOfPoles, "PMD_AAB006_001_000", "", PmdValueType.PmdInt, "number of poles");

            /// <summary>
            /// IP protection class, parsed into ProtectionClassIP3LD with IP00 as the enum
            /// argument. A later group's VfdProtectionClassIP also uses PmdName.ProtectionClassIP,
            /// with another key and enum, so the name alone does not identify which descriptor
            /// applies.
            /// </summary>
            public static PmdDescr ProtectionClassIP { get; } = new PmdDescr(PmdName.ProtectionClassIP, "PMD_ABJ176_001_000", "", PmdValueType.PmdEnum, ProtectionClassIP3LD.IP00, PmdToEnum.GetProtectionClassIP3LD, "protection class IP");

            /// <summary>
            /// Rated operational current in A, as a double, from PMD_AAE171_001_000. Breaker3RV and
            /// Breaker3VA use the same key for RatedCurrent, while Fuse3NA, Rcbo5SU and Breaker5SY
            /// bind RatedCurrent to PMD_AAG285_001_000.
            /// </summary>
            public static PmdDescr RatedCurrent { get; } = new PmdDescr(PmdName.RatedCurrent, "PMD_AAE171_001_000", "A", PmdValueType.PmdDouble, "operational current / rated value");

            /// <summary>
            /// AC-23 current at 400 V, declared PmdInt. Switch3KF reads the same key,
            /// PMD_ABN759_001_000, as a double under another PmdName.
            /// </summary>
            public static PmdDescr RatedCurrentAC23At400V { get; } = new PmdDescr(PmdName.RatedCurrentAC23At400V, "PMD_ABN759_001_000", "A", PmdValueType.PmdInt, "operational current / at AC-23 A / at 400 V / rated value");

            /// <summary>
            /// Rated current of the upstream fuse, as PmdInt in A, key PMD_ACC772_001_000. Its UL
            /// counterpart follows.
            /// </summary>
            public static PmdDescr RatedCurrentOfUpstreamFuse { get; } = new PmdDescr(PmdName.RatedCurrentOfUpstreamFuse, "PMD_ACC772_001_000", "A", PmdValueType.PmdInt, "operational current / of upstream fuse / rated value");

            /// <summary>
            /// UL continuous current of the upstream fuse, key PMD_ACR862_001_000, with the same
            /// unit and type as the IEC entry above.
            /// </summary>
            public static PmdDescr RatedCurrentOfUpstreamFuseUl { get; } = new PmdDescr(PmdName.RatedCurrentOfUpstreamFuseUl, "PMD_ACR862_001_000", "A", PmdValueType.PmdInt, "continuous current / of upstream fuse / according to UL / rated value");

            /// <summary>
            /// UL operational current, as PmdInt in A. RatedCurrent above holds a double under a
            /// separate key, so the two are independent descriptors.
            /// </summary>
            public static PmdDescr RatedCurrentUl { get; } = new PmdDescr(PmdName.RatedCurrentUl, "PMD_ACR859_001_000", "A", PmdValueType.PmdInt, "operational current / at AC / according to UL 489/UL 60947-4-1 / rated value");

            /// <summary>
            /// 690 V short-circuit current with a gG fuse, as PmdInt in kA. Switch3KF reads the
            /// same key, PMD_ACC925_001_000, as a double under MaxIqAt690V.
            /// </summary>
            public static PmdDescr ShortCircuitCurrentWithFuseAt690V { get; } = new PmdDescr(PmdName.ShortCircuitCurrentWithFuseAt690V, "PMD_ACC925_001_000", "kA", PmdValueType.PmdInt, "conditional short-circuit current / with line-side fuse protection / at 690 V / by gG fuse / rated value");

            /// <summary>
            /// UL short-circuit rating in kA, PmdInt, key PMD_ACR861_001_000. Its description ties
            /// it to 480 V, although the property name carries no voltage.
            /// </summary>
            public static PmdDescr ShortCircuitCurrentUl { get; } = new PmdDescr(PmdName.ShortCircuitCurrentUl, "PMD_ACR861_001_000", "kA", PmdValueType.PmdInt, "short-time withstand current (SCCR) / at 480 V / according to UL 508/UL 60947-4-1 and UL 489");

            /// <summary>
            /// Short text as a plain string. The 80-character maximum in the description is
            /// recorded only as text; nothing in this declaration checks it.
            /// </summary>
            public static PmdDescr ShortTextDe { get; } = new PmdDescr(PmdName.ShortTextDe, "PMD_ACJ987_001_000", "", PmdValueType.PmdString, "short text (abstract) / with 80 characters / maximum");

            /// <summary>
            /// Switch size, declared PmdInt from key PMD_ACC627_001_000. Other groups declare
            /// PmdName.Size as an enum or a string under other keys.
            /// </summary>
            public static PmdDescr Size { get; } = new PmdDescr(PmdName.Size, "PMD_ACC627_001_000", "", PmdValueType.PmdInt, "size of switch disconnector");

            /// <summary>
            /// Special product features, held as one plain string under key PMD_ACH214_001_000.
            /// </summary>
            public static PmdDescr SpecialProductFeatures { get; } = new PmdDescr(PmdName.SpecialProductFeatures, "PMD_ACH214_001_000", "", PmdValueType.PmdString, "special product feature");

            /// <summary>
            /// gG fuse specification at 690 V, as a plain string. It sits beside the numeric 690 V
            /// current and I2t entries above.
            /// </summary>
            public static PmdDescr SpecificationGGfuseAt690V { get; } = new PmdDescr(PmdName.SpecificationGGfuseAt690V, "PMD_ACC263_001_000", "", PmdValueType.PmdString, "specification of gG fuse / at 690 V");

            /// <summary>
            /// Main-switch suitability as PmdBool, key PMD_ABN687_001_000.
            /// </summary>
            public static PmdDescr SuitableAsMainswitch { get; } = new PmdDescr(PmdName.SuitableAsMainswitch, "PMD_ABN687_001_000", "", PmdValueType.PmdBool, "suitability for use / main switch");

            /// <summary>
            /// Required fuse-link design as a plain string, key PMD_ABR231_001_000. This is
            /// separate from Fuse3NA's operating class, which is parsed into an enum.
            /// </summary>
            public static PmdDescr TypeOfFuseLink { get; } = new PmdDescr(PmdName.TypeOfFuseLink, "PMD_ABR231_001_000", "", PmdValueType.PmdString, "design of the fuse link / for short-circuit protection of the main circuit / required");

            /// <summary>
            /// UL fuse type as a plain string, key PMD_ACR853_001_000; it is the UL counterpart of
            /// the fuse-link entry above.
            /// </summary>
            public static PmdDescr TypeOfFuseUl { get; } = new PmdDescr(PmdName.TypeOfFuseUl, "PMD_ACR853_001_000", "", PmdValueType.PmdString, "type of fuse / according to UL");

            /// <summary>
            /// Handle type, parsed into TypeOfHandle3LD. It is separate from DesignOfHandle and
            /// MountingOfHandle above, each of which has its own key and enum.
            /// </summary>
            public static PmdDescr TypeOfHandle { get; } = new PmdDescr(PmdName.TypeOfHandle, "PMD_ABR170_001_000", "", PmdValueType.PmdEnum, TypeOfHandle3LD.None, PmdToEnum.GetTypeOfHandle3LD, "design of handle");

            /// <summary>
            /// Switch type, parsed into SwitchType3LD. The PmdName is TypeOfSwitch, while the enum
            /// and converter are named SwitchType3LD and GetSwitchType3LD, so searches must use
            /// both spellings.
            /// </summary>
            public static PmdDescr TypeOfSwitch { get; } = new PmdDescr(PmdName.TypeOfSwitch, "PMD_ABN953_001_000", "", PmdValueType.PmdEnum, SwitchType3LD.None, PmdToEnum.GetSwitchType3LD, "type of switch");

            /// <summary>
            /// AC operating voltage, declared PmdDouble, from PMD_AAF808_001_000. Breaker3VA reads
            /// this key as PmdInt, and Fuse3NA, Rcbo5SU and Breaker5SY bind VoltageAC to
            /// PMD_AAF590_001_000 instead.
            /// </summary>
            public static PmdDescr VoltageAC { get; } = new PmdDescr(PmdName.VoltageAC, "PMD_AAF808_001_000", "V", PmdValueType.PmdDouble, "operating voltage / at AC / rated value");

            /// <summary>
            /// UL operating voltage as PmdInt, key PMD_ACR857_001_000. Breaker3RV binds
            /// PmdName.VoltageUl to PMD_ACC456_001_000.
            /// </summary>
            public static PmdDescr VoltageUl { get; } = new PmdDescr(PmdName.VoltageUl, "PMD_ACR857_001_000", "V", PmdValueType.PmdInt, "operating voltage / at AC / at 50/60 Hz / according to UL 508/UL 60947-4-1 / rated value");

            /// <summary>
            /// Short-time withstand current, declared PmdInt with unit A, not kA like this group's
            /// other short-circuit entries. On this scale, 50 kA reads as 50000.
            /// </summary>
            public static PmdDescr ShortTimeWithstandCurrent { get; } = new PmdDescr(PmdName.ShortTimeWithstandCurrent, "PMD_ACH098_001_000", "A", PmdValueType.PmdInt, "short-time withstand current (Icw) / at AC / at 415 V / limited to 1 s / rated value");
        }
        /// <summary>
        /// Descriptors of a fuse link: temperature range, supply voltage, breaking capacity, rated
        /// current at fixed ambient temperatures, operating class, size, indicator, mounting, and
        /// string-valued characteristic curves. The temperature-rated currents share their keys
        /// with the breaker groups. The curve and FactorI2 entries share theirs with Rcbo5SU or
        /// Breaker5SY.
        /// </summary>
        public static class Fuse3NA
        // Fuse 3NA
        {
            /// <summary>
            /// Temperature range, with the same keys and types as Switch3KF.
            /// </summary>
            public static PmdDescr AmbientTemperatureMax { get; } = new PmdDescr(PmdName.AmbientTemperatureMax, "PMD_ABJ550_001_000", "°C", PmdValueType.PmdInt, "ambient temperature / during operation / maximum");

            /// <summary>
            /// Minimum of that range, key PMD_ABJ549_001_000, in °C.
            /// </summary>
            public static PmdDescr AmbientTemperatureMin { get; } = new PmdDescr(PmdName.AmbientTemperatureMin, "PMD_ABJ549_001_000", "°C", PmdValueType.PmdInt, "ambient temperature / during operation / minimum");

            /// <summary>
            /// Let-through current characteristic, kept as a string, which the property name marks
            /// as a file name. Breaker5SY declares the same key and PmdName.
            /// </summary>
            public static PmdDescr LetThroughCurrentCurveFileName { get; } = new PmdDescr(PmdName.LetThroughCurrentCurveFileName, "PMD_ACR613_001_000", "", PmdValueType.PmdString, "let-through current characteristic");

            /// <summary>
            /// Let-through energy characteristic as a single string. Breaker5SY shares this key,
            /// while Breaker3VA splits the same kind of curve into one key per voltage.
            /// </summary>
            public static PmdDescr LetThroughEnergyCurveFileName { get; } = new PmdDescr(PmdName.LetThroughEnergyCurveFileName, "PMD_ACR527_001_000", "", PmdValueType.PmdString, "let-through energy characteristic");

            /// <summary>
            /// Factor with an empty unit string, as a double, key PMD_ACR690_001_000, shared with
            /// Rcbo5SU. Its description ties it to the test current of a tripping rule.
            /// </summary>
            public static PmdDescr FactorI2 { get; } = new PmdDescr(PmdName.FactorI2, "PMD_ACR690_001_000", "", PmdValueType.PmdDouble, "factor tripping rule / for test current");

            /// <summary>
            /// Supply voltage as PmdInt from PMD_AAF590_001_000, the key Rcbo5SU and Breaker5SY
            /// also use for VoltageAC.
            /// </summary>
            public static PmdDescr VoltageAC { get; } = new PmdDescr(PmdName.VoltageAC, "PMD_AAF590_001_000", "V", PmdValueType.PmdInt, "supply voltage / at AC / rated value");

            /// <summary>
            /// Breaking capacity under IEC 60269, in kA as PmdInt. Key PMD_ACV903_001_000 and this
            /// PmdName occur in this group alone.
            /// </summary>
            public static PmdDescr ShortCircuitBreakingCapacityIcuIec60269 { get; } = new PmdDescr(PmdName.ShortCircuitBreakingCapacityIcuIec60269, "PMD_ACV903_001_000", "kA", PmdValueType.PmdInt, "breaking capacity / at AC / according to IEC 60269 / rated value");

            /// <summary>
            /// Rated current from PMD_AAG285_001_000. The temperature-specific ratings below are
            /// separate descriptors, not a function of temperature.
            /// </summary>
            public static PmdDescr RatedCurrent { get; } = new PmdDescr(PmdName.RatedCurrent, "PMD_AAG285_001_000", "A", PmdValueType.PmdDouble, "operational current / at AC / rated value");

            /// <summary>
            /// Rated current at 30 °C, key PMD_ACR817_001_000, shared with Rcbo5SU. Breaker5SY
            /// starts its series at 35 °C instead.
            /// </summary>
            public static PmdDescr RatedCurrentAt30C { get; } = new PmdDescr(PmdName.RatedCurrentAt30C, "PMD_ACR817_001_000", "A", PmdValueType.PmdDouble, "operational current / at 30 °C / rated value");

            /// <summary>
            /// 40 °C rating, key PMD_AAG131_001_000. Every group that declares RatedCurrentAt40C
            /// uses this same key.
            /// </summary>
            public static PmdDescr RatedCurrentAt40C { get; } = new PmdDescr(PmdName.RatedCurrentAt40C, "PMD_AAG131_001_000", "A", PmdValueType.PmdDouble, "operational current / at 40 °C / rated value");

            /// <summary>
            /// 45 °C rating, key PMD_ABV992_001_000. The series advances in 5 °C steps with one
            /// descriptor per step, so a temperature such as 47 °C has no descriptor of its own.
            /// </summary>
            public static PmdDescr RatedCurrentAt45C { get; } = new PmdDescr(PmdName.RatedCurrentAt45C, "PMD_ABV992_001_000", "A", PmdValueType.PmdDouble, "operational current / at 45 °C / rated value");

            /// <summary>
            /// 50 °C rating, key PMD_AAE351_001_000, the same key the breaker and starter groups
            /// use.
            /// </summary>
            public static PmdDescr RatedCurrentAt50C { get; } = new PmdDescr(PmdName.RatedCurrentAt50C, "PMD_AAE351_001_000", "A", PmdValueType.PmdDouble, "operational current / at 50 °C / rated value");

            /// <summary>
            /// 55 °C rating, key PMD_AAE751_001_000.
            /// </summary>
            public static PmdDescr RatedCurrentAt55C { get; } = new PmdDescr(PmdName.RatedCurrentAt55C, "PMD_AAE751_001_000", "A", PmdValueType.PmdDouble, "operational current / at 55 °C / rated value");

            /// <summary>
            /// 60 °C rating, key PMD_AAG004_001_000, the top of this group's series. Breaker3RV and
            /// Breaker3VA continue to 65 °C and 70 °C.
            /// </summary>
            public static PmdDescr RatedCurrentAt60C { get; } = new PmdDescr(PmdName.RatedCurrentAt60C, "PMD_AAG004_001_000", "A", PmdValueType.PmdDouble, "operational current / at 60 °C / rated value");

            /// <summary>
            /// Operating class, parsed into FuseOperatingClass with GG as the enum argument.
            /// MasterTable holds its fuse operating class as a plain string instead.
            /// </summary>
            public static PmdDescr OperatingClass { get; } = new PmdDescr(PmdName.OperatingClass, "PMD_AAA101_001_000", "", PmdValueType.PmdEnum, FuseOperatingClass.GG, PmdToEnum.GetFuseOperatingClass, "operating class of the fuse link");

            /// <summary>
            /// The default size is FuseSize.NH00, the member the converter maps to.
            /// </summary>
            public static PmdDescr Size { get; } = new PmdDescr(PmdName.Size, "PMD_AAE149_001_000", "", PmdValueType.PmdEnum, FuseSize.NH00, PmdToEnum.GetFuseSize, "size of fuse system / according to EN 60269-1");

            /// <summary>
            /// Indicator design, parsed into FuseIndicatorDesign, key PMD_AAA891_001_000.
            /// </summary>
            public static PmdDescr IndicatorDesign { get; } = new PmdDescr(PmdName.IndicatorDesign, "PMD_AAA891_001_000", "", PmdValueType.PmdEnum, FuseIndicatorDesign.None, PmdToEnum.GetFuseIndicatorDesign, "design of an identification indicator");

            /// <summary>
            /// Fastening method from PMD_AAA543_001_000, parsed into FuseMountingType. This enum is
            /// separate from the holder and breaker mounting enums that read the same key.
            /// </summary>
            public static PmdDescr MountingType { get; } = new PmdDescr(PmdName.MountingType, "PMD_AAA543_001_000", "", PmdValueType.PmdEnum, FuseMountingType.None, PmdToEnum.GetFuseMountingType, "fastening method");

            /// <summary>
            /// Short text, with the same key and type as in Switch3LD.
            /// </summary>
            public static PmdDescr ShortTextDe { get; } = new PmdDescr(PmdName.ShortTextDe, "PMD_ACJ987_001_000", "", PmdValueType.PmdString, "short text (abstract) / with 80 characters / maximum");

            /// <summary>
            /// Lower tolerance band of the tripping characteristic, as a string, key
            /// PMD_ACR526_001_000, shared with Breaker3VA and Breaker5SY.
            /// </summary>
            public static PmdDescr TrippingCurveLowerToleranceCurveFileName { get; } = new PmdDescr(PmdName.TrippingCurveLowerToleranceCurveFileName, "PMD_ACR526_001_000", "", PmdValueType.PmdString, "tripping characteristic / of the lower tolerance band");

            /// <summary>
            /// Upper tolerance band, key PMD_ACR564_001_000. Together with the lower band, it
            /// describes a band between two curves, each held in its own descriptor.
            /// </summary>
            public static PmdDescr TrippingCurveUpperToleranceCurveFileName { get; } = new PmdDescr(PmdName.TrippingCurveUpperToleranceCurveFileName, "PMD_ACR564_001_000", "", PmdValueType.PmdString, "tripping characteristic / of the upper tolerance band");
        }
        /// <summary>
        /// Descriptors of a fuse holder: pole count, supported sizes, operational current, one Iq,
        /// Ic and I2t limit each, connection and mounting. Unlike Switch3KF and FuseSwitch3NP1, it
        /// has no per-voltage limits and no temperature range. Its MaxIq, MaxIc and MaxI2t keys are
        /// its own.
        /// </summary>
        public static class FuseHolder3NH
        // Fuse 3NH
        {
            /// <summary>
            /// Pole count, with the same key and type as Switch3KF.
            /// </summary>
            public static PmdDescr NumberOfPoles { get; } = new PmdDescr(PmdName.NumberOfPoles, "PMD_AAB006_001_000", "", PmdValueType.PmdInt, "number of poles");

            /// <summary>
            /// Supported sizes as a string from PMD_AAE149_001_000, the key Fuse3NA parses into the
            /// FuseSize enum. No converter is passed here, so the value is kept as text.
            /// </summary>
            public static PmdDescr SupportedFuseSizes { get; } = new PmdDescr(PmdName.SupportedFuseSizes, "PMD_AAE149_001_000", "", PmdValueType.PmdString, "size of fuse system / according to EN 60269-1");

            /// <summary>
            /// Operational current, with the same key and type as Switch3KF's OperationalCurrent.
            /// </summary>
            public static PmdDescr OperationalCurrent { get; } = new PmdDescr(PmdName.OperationalCurrent, "PMD_AAG285_001_000", "A", PmdValueType.PmdDouble, "operational current / at AC / rated value");

            /// <summary>
            /// Maximum short-circuit current in kA from PMD_ABV150_001_000, described as Icu.
            /// FuseSwitch3NP1 binds the same PmdName.MaxIq to PMD_ABN682_001_000, described as
            /// conditional Iq.
            /// </summary>
            public static PmdDescr MaxIq { get; } = new PmdDescr(PmdName.MaxIq, "PMD_ABV150_001_000", "kA", PmdValueType.PmdDouble, "breaking capacity maximum short-circuit current (Icu) / at AC / rated value");

            /// <summary>
            /// Maximum let-through current in A, key PMD_ACR717_001_000. Comparing it with MaxIq in
            /// kA needs a factor of 1000: 100 kA against 20000 A is 100000 against 20000.
            /// </summary>
            public static PmdDescr MaxIc { get; } = new PmdDescr(PmdName.MaxIc, "PMD_ACR717_001_000", "A", PmdValueType.PmdDouble, "let-through current (Ic) / for utilization category / maximum permissible");

            /// <summary>
            /// Maximum let-through I2t in A2.s, key PMD_ACR650_001_000.
            /// </summary>
            public static PmdDescr MaxI2t { get; } = new PmdDescr(PmdName.MaxI2t, "PMD_ACR650_001_000", "A2.s", PmdValueType.PmdDouble, "let-through I2t value / for utilization category / maximum permissible");

            /// <summary>
            /// Connection type, with the same key, enum and converter as Switch3KF.
            /// </summary>
            public static PmdDescr ConnectionType { get; } = new PmdDescr(PmdName.ConnectionType, "PMD_AAD322_001_000", "", PmdValueType.PmdEnum, FuseHolderConnectionType.None, PmdToEnum.GetFuseHolderConnectionType, "type of electrical connection / for main current circuit");

            /// <summary>
            /// Mounting as FuseHolderMounting from PMD_AAA543_001_000. Switch3KF and FuseSwitch3NP1
            /// read the same enum from PMD_AAC867_001_000.
            /// </summary>
            public static PmdDescr MountingType { get; } = new PmdDescr(PmdName.MountingType, "PMD_AAA543_001_000", "", PmdValueType.PmdEnum, FuseHolderMounting.MountingPlate, PmdToEnum.GetFuseHolderMountingType, "fastening method");
        }
        /// <summary>
        /// Descriptors of a fuse switch, with a fuller set of short-circuit limits than Switch3KF.
        /// It has a general Iq, Iq at 240, 400-or-500 and 690 V, Ic and I2t with closed switch and
        /// at four voltages, and a high-speed-activation Ic. Several PmdNames match Switch3KF's but
        /// point at different keys, so the two groups are not interchangeable for those values.
        /// </summary>
        public static class FuseSwitch3NP1
        // Fuse 3NP1
        {
            /// <summary>
            /// Pole count under the shared key PMD_AAB006_001_000.
            /// </summary>
            public static PmdDescr NumberOfPoles { get; } = new PmdDescr(PmdName.NumberOfPoles, "PMD_AAB006_001_000", "", PmdValueType.PmdInt, "number of poles");

            /// <summary>
            /// Fuse sizes as a string from PMD_AAA329_001_000, as in Switch3KF.
            /// </summary>
            public static PmdDescr SupportedFuseSizes { get; } = new PmdDescr(PmdName.SupportedFuseSizes, "PMD_AAA329_001_000", "", PmdValueType.PmdString, "size of fuse link");

            /// <summary>
            /// Operational current from PMD_AAG285_001_000, as a double in A.
            /// </summary>
            public static PmdDescr OperationalCurrent { get; } = new PmdDescr(PmdName.OperationalCurrent, "PMD_AAG285_001_000", "A", PmdValueType.PmdDouble, "operational current / at AC / rated value");

            /// <summary>
            /// General Iq in kA, key PMD_ABN682_001_000. The voltage-specific entries below are
            /// separate descriptors.
            /// </summary>
            public static PmdDescr MaxIq { get; } = new PmdDescr(PmdName.MaxIq, "PMD_ABN682_001_000", "kA", PmdValueType.PmdDouble, "conditional short-circuit current (Iq) / rated value");

            /// <summary>
            /// Iq at 240 V with closed switch, key PMD_ACP671_001_000. Switch3KF has no 240 V
            /// entry.
            /// </summary>
            public static PmdDescr MaxIqAt240V { get; } = new PmdDescr(PmdName.MaxIqAt240V, "PMD_ACP671_001_000", "kA", PmdValueType.PmdDouble, "conditional short-circuit current (Iq) / with closed switch / at AC / at 240 V / rated value");

            /// <summary>
            /// Iq for the 400-or-500 V case, from PMD_ABX796_001_000. Switch3KF's MaxIqAt400Or500V
            /// reads PMD_ACC924_001_000 instead.
            /// </summary>
            public static PmdDescr MaxIqAt400Or500V { get; } = new PmdDescr(PmdName.MaxIqAt400Or500V, "PMD_ABX796_001_000", "kA", PmdValueType.PmdDouble, "conditional short-circuit current (Iq) / with closed switch / at AC / at 500 V / rated value");

            /// <summary>
            /// Iq at 690 V, from PMD_ABX797_001_000 rather than the PMD_ACC925_001_000 that
            /// Switch3KF uses under this PmdName.
            /// </summary>
            public static PmdDescr MaxIqAt690V { get; } = new PmdDescr(PmdName.MaxIqAt690V, "PMD_ABX797_001_000", "kA", PmdValueType.PmdDouble, "conditional short-circuit current (Iq) / with closed switch / at AC / at 690 V / rated value");

            /// <summary>
            /// Let-through current with closed switch, in A, key PMD_ABX818_001_000.
            /// </summary>
            public static PmdDescr MaxIcClosedSwitch { get; } = new PmdDescr(PmdName.MaxIcClosedSwitch, "PMD_ABX818_001_000", "A", PmdValueType.PmdDouble, "let-through current / with closed switch / maximum permissible");

            /// <summary>
            /// Let-through current with high-speed activation, key PMD_ABX819_001_000. This value
            /// and the closed-switch value are two descriptors for two operating conditions.
            /// </summary>
            public static PmdDescr MaxIcHighSpeedActivation { get; } = new PmdDescr(PmdName.MaxIcHighSpeedActivation, "PMD_ABX819_001_000", "A", PmdValueType.PmdDouble, "let-through current / with high-speed activation / maximum permissible");

            /// <summary>
            /// Ic at 240 V, key PMD_ACP673_001_000. It begins a four-voltage series: 240, 400, 500
            /// and 690 V.
            /// </summary>
            public static PmdDescr MaxIcAt240V { get; } = new PmdDescr(PmdName.MaxIcAt240V, "PMD_ACP673_001_000", "A", PmdValueType.PmdDouble, "let-through current (Ic) / at 240 V / maximum permissible");

            /// <summary>
            /// Ic at 400 V from PMD_ACR713_001_000. Switch3KF's MaxIcAt400V reads
            /// PMD_ACP200_001_000.
            /// </summary>
            public static PmdDescr MaxIcAt400V { get; } = new PmdDescr(PmdName.MaxIcAt400V, "PMD_ACR713_001_000", "A", PmdValueType.PmdDouble, "let-through current (Ic) / at 400 V / maximum permissible");

            /// <summary>
            /// Ic at 500 V from PMD_ACR715_001_000. Switch3KF reads PMD_ACE680_001_000 for this
            /// name.
            /// </summary>
            public static PmdDescr MaxIcAt500V { get; } = new PmdDescr(PmdName.MaxIcAt500V, "PMD_ACR715_001_000", "A", PmdValueType.PmdDouble, "let-through current (Ic) / at 500 V / maximum permissible");

            /// <summary>
            /// Ic at 690 V from PMD_ACR781_001_000. Switch3KF reads PMD_ACE681_001_000.
            /// </summary>
            public static PmdDescr MaxIcAt690V { get; } = new PmdDescr(PmdName.MaxIcAt690V, "PMD_ACR781_001_000", "A", PmdValueType.PmdDouble, "let-through current (Ic) / at 690 V / maximum permissible");

            /// <summary>
            /// I2t with closed switch, in kA2.s, while the per-voltage I2t entries below use A2.s.
            /// On their scale, 1.2 kA2.s here equals 1200000 A2.s.
            /// </summary>
            public static PmdDescr MaxI2tClosedSwitch { get; } = new PmdDescr(PmdName.MaxI2tClosedSwitch, "PMD_ABX820_001_000", "kA2.s", PmdValueType.PmdDouble, "I2t value / with closed switch / maximum permissible");

            /// <summary>
            /// I2t at 240 V in A2.s, key PMD_ACP672_001_000, paired with the 240 V Ic key
            /// PMD_ACP673_001_000.
            /// </summary>
            public static PmdDescr MaxI2tAt240V { get; } = new PmdDescr(PmdName.MaxI2tAt240V, "PMD_ACP672_001_000", "A2.s", PmdValueType.PmdDouble, "let-through I2t value / at 240 V / maximum");

            /// <summary>
            /// I2t at 400 V, key PMD_ACR714_001_000, next to the 400 V Ic key PMD_ACR713_001_000.
            /// </summary>
            public static PmdDescr MaxI2tAt400V { get; } = new PmdDescr(PmdName.MaxI2tAt400V, "PMD_ACR714_001_000", "A2.s", PmdValueType.PmdDouble, "let-through I2t value / at 400 V / maximum");

            /// <summary>
            /// I2t at 500 V, key PMD_ACR716_001_000, next to the 500 V Ic key PMD_ACR715_001_000.
            /// </summary>
            public static PmdDescr MaxI2tAt500V { get; } = new PmdDescr(PmdName.MaxI2tAt500V, "PMD_ACR716_001_000", "A2.s", PmdValueType.PmdDouble, "let-through I2t value / at 500 V / maximum");

            /// <summary>
            /// I2t at 690 V, key PMD_ACR828_001_000. Unlike the lower voltages, it does not
            /// directly follow its Ic key.
            /// </summary>
            public static PmdDescr MaxI2tAt690V { get; } = new PmdDescr(PmdName.MaxI2tAt690V, "PMD_ACR828_001_000", "A2.s", PmdValueType.PmdDouble, "let-through I2t value / at 690 V / maximum");

            /// <summary>
            /// Connection type, with the same key and enum as Switch3KF.
            /// </summary>
            public static PmdDescr ConnectionType { get; } = new PmdDescr(PmdName.ConnectionType, "PMD_AAD322_001_000", "", PmdValueType.PmdEnum, FuseHolderConnectionType.None, PmdToEnum.GetFuseHolderConnectionType, "type of electrical connection / for main current circuit");

            /// <summary>
            /// Mounting as FuseHolderMounting from PMD_AAC867_001_000, as in Switch3KF.
            /// </summary>
            public static PmdDescr MountingType { get; } = new PmdDescr(PmdName.MountingType, "PMD_AAC867_001_000", "", PmdValueType.PmdEnum, FuseHolderMounting.MountingPlate, PmdToEnum.GetFuseHolderMountingType, "type of device");

            /// <summary>
            /// Fastening method kept as a plain string from PMD_AAA543_001_000. Switch3LD, Fuse3NA,
            /// FuseHolder3NH and Breaker3VA parse that key into enums; no converter is passed here,
            /// so the value stays text.
            /// </summary>
            public static PmdDescr FasteningMethod { get; } = new PmdDescr(PmdName.FasteningMethod, "PMD_AAA543_001_000", "", PmdValueType.PmdString, "fastening method");

            /// <summary>
            /// Temperature range, with the same keys and types as Switch3KF.
            /// </summary>
            public static PmdDescr AmbientTemperatureMax { get; } = new PmdDescr(PmdName.AmbientTemperatureMax, "PMD_ABJ550_001_000", "°C", PmdValueType.PmdInt, "ambient temperature / during operation / maximum");

            /// <summary>
            /// Minimum ambient temperature, key PMD_ABJ549_001_000.
            /// </summary>
            public static PmdDescr AmbientTemperatureMin { get; } = new PmdDescr(PmdName.AmbientTemperatureMin, "PMD_ABJ549_001_000", "°C", PmdValueType.PmdInt, "ambient temperature / during operation / minimum");
        }
        /// <summary>
        /// Descriptors of an overload relay: setting range, trip class, temperature and altitude
        /// limits, main and control connections, control supply voltage ranges for AC 50 Hz, AC 60
        /// Hz and DC, and size. Its keys are shared with OverloadRelay3RU and the contactor groups,
        /// except the control-supply type key PMD_ABX583_001_000 and the DC rated-value key
        /// PMD_ABP220_001_000.
        /// </summary>
        public static class OverloadRelay3RB
        // Overload Relay 3RB
        {
            /// <summary>
            /// Lower end of the adjustable overload setting, key PMD_AAE928_001_000, in A. With
            /// OverloadCurrentMax it bounds the setting range; for example, 2.2 A and 3.2 A give a
            /// range 1.0 A wide.
            /// </summary>
            public static PmdDescr OverloadCurrentMin { get; } = new PmdDescr(PmdName.OverloadCurrentMin, "PMD_AAE928_001_000", "A", PmdValueType.PmdDouble, "adjustable current response value current / of the current-dependent overload release / initial value");

            /// <summary>
            /// Upper end of that range, key PMD_AAG160_001_000. Breaker3VA binds these two PmdNames
            /// to PMD_ACT256 and PMD_ACT257 instead.
            /// </summary>
            public static PmdDescr OverloadCurrentMax { get; } = new PmdDescr(PmdName.OverloadCurrentMax, "PMD_AAG160_001_000", "A", PmdValueType.PmdDouble, "adjustable current response value current / of the current-dependent overload release / full-scale value");

            /// <summary>
            /// Trip class kept as a string, not an enum, key PMD_AAA937_001_000, shared with
            /// OverloadRelay3RU and Breaker3RV.
            /// </summary>
            public static PmdDescr TripClass { get; } = new PmdDescr(PmdName.TripClass, "PMD_AAA937_001_000", "", PmdValueType.PmdString, "trip class");

            /// <summary>
            /// Temperature maximum under the shared key PMD_ABJ550_001_000.
            /// </summary>
            public static PmdDescr AmbientTemperatureMax { get; } = new PmdDescr(PmdName.AmbientTemperatureMax, "PMD_ABJ550_001_000", "°C", PmdValueType.PmdInt, "ambient temperature / during operation / maximum");

            /// <summary>
            /// Temperature minimum under the shared key PMD_ABJ549_001_000.
            /// </summary>
            public static PmdDescr AmbientTemperatureMin { get; } = new PmdDescr(PmdName.AmbientTemperatureMin, "PMD_ABJ549_001_000", "°C", PmdValueType.PmdInt, "ambient temperature / during operation / minimum");

            /// <summary>
            /// Maximum installation altitude, declared PmdInt with an empty unit string, key
            /// PMD_ABJ888_001_000. One later group uses PMD_ACK588_001_000 for the same PmdName.
            /// </summary>
            public static PmdDescr InstallationAltitudeMax { get; } = new PmdDescr(PmdName.InstallationAltitudeMax, "PMD_ABJ888_001_000", "", PmdValueType.PmdInt, "installation altitude / at height above sea level / maximum");

            /// <summary>
            /// The connection enums of this and the other Dalrilin devices reuse the 3VA enum and
            /// converter.
            /// </summary>
            public static PmdDescr ConnectionTypeMainCircuit { get; } = new PmdDescr(PmdName.ConnectionTypeMainCircuit, "PMD_AAD322_001_000", "", PmdValueType.PmdEnum, ConnectionTypeMainCircuit3VA.ScrewConnection, PmdToEnum.GetConnectionTypeMainCircuit3VA, "type of electrical connection / for main current circuit");

            /// <summary>
            /// Control-circuit connection from PMD_AAB508_001_000, parsed with the main-circuit 3VA
            /// enum and converter.
            /// </summary>
            public static PmdDescr ConnectionTypeControlCircuit { get; } = new PmdDescr(PmdName.ConnectionTypeControlCircuit, "PMD_AAB508_001_000", "", PmdValueType.PmdEnum, ConnectionTypeMainCircuit3VA.ScrewConnection, PmdToEnum.GetConnectionTypeMainCircuit3VA, "type of electrical connection / of magnet coil");

            /// <summary>
            /// Control supply voltage type, parsed with AC as the enum argument. The enum must be
            /// written with its full namespace: inside this class, the simple name
            /// ControlSupplyVoltageType binds to the property being declared, so
            /// ControlSupplyVoltageType.AC would look for a member AC on PmdDescr. This group reads
            /// key PMD_ABX583_001_000, where the contactor groups read PMD_AAE082_001_000.
            /// </summary>
            public static PmdDescr ControlSupplyVoltageType { get; } = new PmdDescr(PmdName.ControlSupplyVoltageType, "PMD_ABX583_001_000", "", PmdValueType.PmdEnum, Siemens.Dalrilin.CableDimensioning.Common.ControlSupplyVoltageType.AC, PmdToEnum.GetControlSupplyVoltageType, "type of voltage / of the control supply voltage");

            /// <summary>
            /// AC 50 Hz minimum control voltage, key PMD_AAH974_001_000, the same key Contactor3RT
            /// and Contactor3TF use. Contactor3RF binds this PmdName to PMD_AAH693_001_000.
            /// </summary>
            public static PmdDescr ControlSupplyVoltageMinAtAC50Hz { get; } = new PmdDescr(PmdName.ControlSupplyVoltageMinAtAC50Hz, "PMD_AAH974_001_000", "V", PmdValueType.PmdDouble, "control supply voltage / at AC / at 50 Hz / rated value / minimum");

            /// <summary>
            /// AC 50 Hz maximum, key PMD_AAH731_001_000. With the minimum it gives a range, for
            /// example 100 to 120 V.
            /// </summary>
            public static PmdDescr ControlSupplyVoltageMaxAtAC50Hz { get; } = new PmdDescr(PmdName.ControlSupplyVoltageMaxAtAC50Hz, "PMD_AAH731_001_000", "V", PmdValueType.PmdDouble, "control supply voltage / at AC / at 50 Hz / rated value / maximum");

            /// <summary>
            /// AC 60 Hz minimum, key PMD_AAH724_001_000. The 50 Hz and 60 Hz ranges are kept as
            /// separate min/max pairs.
            /// </summary>
            public static PmdDescr ControlSupplyVoltageMinAtAC60Hz { get; } = new PmdDescr(PmdName.ControlSupplyVoltageMinAtAC60Hz, "PMD_AAH724_001_000", "V", PmdValueType.PmdDouble, "control supply voltage / at AC / at 60 Hz / rated value / minimum");

            /// <summary>
            /// AC 60 Hz maximum, key PMD_AAH797_001_000.
            /// </summary>
            public static PmdDescr ControlSupplyVoltageMaxAtAC60Hz { get; } = new PmdDescr(PmdName.ControlSupplyVoltageMaxAtAC60Hz, "PMD_AAH797_001_000", "V", PmdValueType.PmdDouble, "control supply voltage / at AC / at 60 Hz / rated value / maximum");

            /// <summary>
            /// Rated DC control voltage, key PMD_ABP220_001_000, described with a 2 index. The
            /// contactor groups bind this PmdName to other keys.
            /// </summary>
            public static PmdDescr ControlSupplyVoltageAtDC { get; } = new PmdDescr(PmdName.ControlSupplyVoltageAtDC, "PMD_ABP220_001_000", "V", PmdValueType.PmdDouble, "control supply voltage / 2 / at DC / rated value");

            /// <summary>
            /// DC minimum, key PMD_AAG711_001_000.
            /// </summary>
            public static PmdDescr ControlSupplyVoltageMinAtDC { get; } = new PmdDescr(PmdName.ControlSupplyVoltageMinAtDC, "PMD_AAG711_001_000", "V", PmdValueType.PmdDouble, "control supply voltage / at DC / rated value / minimum");

            /// <summary>
            /// DC maximum, key PMD_AAH319_001_000, closing the min/max pair.
            /// </summary>
            public static PmdDescr ControlSupplyVoltageMaxAtDC { get; } = new PmdDescr(PmdName.ControlSupplyVoltageMaxAtDC, "PMD_AAH319_001_000", "V", PmdValueType.PmdDouble, "control supply voltage / at DC / rated value / maximum");

            /// <summary>
            /// Size, parsed into the device size enum with S00 as the enum argument, key
            /// PMD_AAA399_001_000, shared with OverloadRelay3RU. Contactor3RT and Breaker3RV read
            /// their sizes from other keys into the same enum.
            /// </summary>
            public static PmdDescr Size { get; } = new PmdDescr(PmdName.Size, "PMD_AAA399_001_000", "", PmdValueType.PmdEnum, DalrilinDeviceSize.S00, PmdToEnum.GetDalrilinDeviceSize, "size of overload relay");
        }
        /// <summary>
        /// Descriptors of a contactor whose control supply voltage has a rated value plus a minimum
        /// and maximum for AC 50 Hz, AC 60 Hz and DC. Apart from the connection, supply-type,
        /// temperature and altitude entries, its keys differ from those Contactor3RT and
        /// Contactor3TF use for the same PmdNames.
        /// </summary>
        public static class Contactor3RF
        // Contactor 3RF
        {
            /// <summary>
            /// Main-circuit connection, parsed into ConnectionTypeMainCircuit3VA with
            /// ScrewConnection as the enum argument.
            /// </summary>
            public static PmdDescr ConnectionTypeMainCircuit { get; } = new PmdDescr(PmdName.ConnectionTypeMainCircuit, "PMD_AAD322_001_000", "", PmdValueType.PmdEnum, ConnectionTypeMainCircuit3VA.ScrewConnection, PmdToEnum.GetConnectionTypeMainCircuit3VA, "type of electrical connection / for main current circuit");

            /// <summary>
            /// Auxiliary and control circuit connection from PMD_AAB508_001_000, parsed with the
            /// same 3VA enum and converter as the main circuit.
            /// </summary>
            public static PmdDescr ConnectionTypeControlCircuit { get; } = new PmdDescr(PmdName.ConnectionTypeControlCircuit, "PMD_AAB508_001_000", "", PmdValueType.PmdEnum, ConnectionTypeMainCircuit3VA.ScrewConnection, PmdToEnum.GetConnectionTypeMainCircuit3VA, "type of electrical connection / for auxiliary and control circuitl");

            /// <summary>
            /// Control supply type from PMD_AAE082_001_000. It is written with the full namespace
            /// for the same name-binding reason as in OverloadRelay3RB.
            /// </summary>
            public static PmdDescr ControlSupplyVoltageType { get; } = new PmdDescr(PmdName.ControlSupplyVoltageType, "PMD_AAE082_001_000", "", PmdValueType.PmdEnum, Siemens.Dalrilin.CableDimensioning.Common.ControlSupplyVoltageType.AC, PmdToEnum.GetControlSupplyVoltageType, "type of voltage / of the control supply voltage");

            /// <summary>
            /// Rated AC 50 Hz control voltage, key PMD_AAH923_001_000. Contactor3RT and
            /// Contactor3TF read PMD_ABX887_001_000 for this PmdName.
            /// </summary>
            public static PmdDescr ControlSupplyVoltageAtAC50Hz { get; } = new PmdDescr(PmdName.ControlSupplyVoltageAtAC50Hz, "PMD_AAH923_001_000", "V", PmdValueType.PmdDouble, "control supply voltage / at AC / at 50 Hz / rated value");

            /// <summary>
            /// AC 50 Hz minimum, from PMD_AAH693_001_000 rather than the PMD_AAH974_001_000 used by
            /// the relay and the other contactor groups.
            /// </summary>
            public static PmdDescr ControlSupplyVoltageMinAtAC50Hz { get; } = new PmdDescr(PmdName.ControlSupplyVoltageMinAtAC50Hz, "PMD_AAH693_001_000", "V", PmdValueType.PmdDouble, "control supply voltage / at AC / at 50 Hz / rated value / minimum");

            /// <summary>
            /// AC 50 Hz maximum, from PMD_AAH812_001_000. With the minimum and the rated value, one
            /// frequency has three descriptors.
            /// </summary>
            public static PmdDescr ControlSupplyVoltageMaxAtAC50Hz { get; } = new PmdDescr(PmdName.ControlSupplyVoltageMaxAtAC50Hz, "PMD_AAH812_001_000", "V", PmdValueType.PmdDouble, "control supply voltage / at AC / at 50 Hz / rated value / maximum");

            /// <summary>
            /// Rated AC 60 Hz voltage, key PMD_AAH838_001_000.
            /// </summary>
            public static PmdDescr ControlSupplyVoltageAtAC60Hz { get; } = new PmdDescr(PmdName.ControlSupplyVoltageAtAC60Hz, "PMD_AAH838_001_000", "V", PmdValueType.PmdDouble, "control supply voltage / at AC / at 60 Hz / rated value");

            /// <summary>
            /// AC 60 Hz minimum, key PMD_AAH928_001_000.
            /// </summary>
            public static PmdDescr ControlSupplyVoltageMinAtAC60Hz { get; } = new PmdDescr(PmdName.ControlSupplyVoltageMinAtAC60Hz, "PMD_AAH928_001_000", "V", PmdValueType.PmdDouble, "control supply voltage / at AC / at 60 Hz / rated value / minimum");

            /// <summary>
            /// AC 60 Hz maximum, key PMD_AAH694_001_000.
            /// </summary>
            public static PmdDescr ControlSupplyVoltageMaxAtAC60Hz { get; } = new PmdDescr(PmdName.ControlSupplyVoltageMaxAtAC60Hz, "PMD_AAH694_001_000", "V", PmdValueType.PmdDouble, "control supply voltage / at AC / at 60 Hz / rated value / maximum");

            /// <summary>
            /// Rated DC control voltage, key PMD_AAG727_001_000, described with a 1 index where
            /// OverloadRelay3RB's is described with 2.
            /// </summary>
            public static PmdDescr ControlSupplyVoltageAtDC { get; } = new PmdDescr(PmdName.ControlSupplyVoltageAtDC, "PMD_AAG727_001_000", "V", PmdValueType.PmdDouble, "control supply voltage / 1 / at DC / rated value");

            /// <summary>
            /// DC minimum, key PMD_AAG803_001_000.
            /// </summary>
            public static PmdDescr ControlSupplyVoltageMinAtDC { get; } = new PmdDescr(PmdName.ControlSupplyVoltageMinAtDC, "PMD_AAG803_001_000", "V", PmdValueType.PmdDouble, "control supply voltage / at DC / rated value / minimum");

            /// <summary>
            /// DC maximum, key PMD_AAG858_001_000.
            /// </summary>
            public static PmdDescr ControlSupplyVoltageMaxAtDC { get; } = new PmdDescr(PmdName.ControlSupplyVoltageMaxAtDC, "PMD_AAG858_001_000", "V", PmdValueType.PmdDouble, "control supply voltage / at DC / rated value / maximum");

            /// <summary>
            /// Temperature maximum, shared key PMD_ABJ550_001_000.
            /// </summary>
            public static PmdDescr AmbientTemperatureMax { get; } = new PmdDescr(PmdName.AmbientTemperatureMax, "PMD_ABJ550_001_000", "°C", PmdValueType.PmdInt, "ambient temperature / during operation / maximum");

            /// <summary>
            /// Temperature minimum, shared key PMD_ABJ549_001_000.
            /// </summary>
            public static PmdDescr AmbientTemperatureMin { get; } = new PmdDescr(PmdName.AmbientTemperatureMin, "PMD_ABJ549_001_000", "°C", PmdValueType.PmdInt, "ambient temperature / during operation / minimum");

            /// <summary>
            /// Altitude, shared key PMD_ABJ888_001_000, PmdInt with an empty unit string.
            /// </summary>
            public static PmdDescr InstallationAltitudeMax { get; } = new PmdDescr(PmdName.InstallationAltitudeMax, "PMD_ABJ888_001_000", "", PmdValueType.PmdInt, "installation altitude / at height above sea level / maximum");
        }
        /// <summary>
        /// Descriptors of a contactor: connections, control supply voltages, auxiliary contact
        /// counts, rated currents and powers per utilization category and voltage, UL current and
        /// horsepower ratings, size and environmental limits. Its UL and AC-3 power keys match
        /// Breaker3RV's, and its control-voltage keys match Contactor3TF's.
        /// </summary>
        public static class Contactor3RT
        // Contactor 3RT
        {
            /// <summary>
            /// Main-circuit connection, parsed into the 3VA enum.
            /// </summary>
            public static PmdDescr ConnectionTypeMainCircuit { get; } = new PmdDescr(PmdName.ConnectionTypeMainCircuit, "PMD_AAD322_001_000", "", PmdValueType.PmdEnum, ConnectionTypeMainCircuit3VA.ScrewConnection, PmdToEnum.GetConnectionTypeMainCircuit3VA, "type of electrical connection / for main current circuit");

            /// <summary>
            /// Magnet-coil connection from PMD_ACH242_001_000. The entry below keeps key
            /// PMD_AAB508_001_000 under its own PmdName, and both parse into the same 3VA enum, so
            /// both keys yield values of one enum type.
            /// </summary>
            public static PmdDescr ConnectionTypeControlCircuit { get; } = new PmdDescr(PmdName.ConnectionTypeControlCircuit, "PMD_ACH242_001_000", "", PmdValueType.PmdEnum, ConnectionTypeMainCircuit3VA.ScrewConnection, PmdToEnum.GetConnectionTypeMainCircuit3VA, "type of electrical connection / of magnet coil");

            /// <summary>
            /// Control-circuit connection from PMD_AAB508_001_000, under
            /// ConnectionTypeControlCircuitOld. Other groups use this key under the plain
            /// ConnectionTypeControlCircuit name.
            /// </summary>
            public static PmdDescr ConnectionTypeControlCircuitOld { get; } = new PmdDescr(PmdName.ConnectionTypeControlCircuitOld, "PMD_AAB508_001_000", "", PmdValueType.PmdEnum, ConnectionTypeMainCircuit3VA.ScrewConnection, PmdToEnum.GetConnectionTypeMainCircuit3VA, "type of electrical connection / for auxiliary and control circuit");

            /// <summary>
            /// Control supply type from PMD_AAE082_001_000, fully qualified for the name-binding
            /// reason described in OverloadRelay3RB.
            /// </summary>
            public static PmdDescr ControlSupplyVoltageType { get; } = new PmdDescr(PmdName.ControlSupplyVoltageType, "PMD_AAE082_001_000", "", PmdValueType.PmdEnum, Siemens.Dalrilin.CableDimensioning.Common.ControlSupplyVoltageType.AC, PmdToEnum.GetControlSupplyVoltageType, "type of voltage / of the control supply voltage");

            /// <summary>
            /// Rated AC 50 Hz control voltage, key PMD_ABX887_001_000, also used by Contactor3TF.
            /// </summary>
            public static PmdDescr ControlSupplyVoltageAtAC50Hz { get; } = new PmdDescr(PmdName.ControlSupplyVoltageAtAC50Hz, "PMD_ABX887_001_000", "V", PmdValueType.PmdDouble, "control supply voltage / at AC / at 50 Hz / rated value");

            /// <summary>
            /// AC 50 Hz minimum, key PMD_AAH974_001_000.
            /// </summary>
            public static PmdDescr ControlSupplyVoltageMinAtAC50Hz { get; } = new PmdDescr(PmdName.ControlSupplyVoltageMinAtAC50Hz, "PMD_AAH974_001_000", "V", PmdValueType.PmdDouble, "control supply voltage / at AC / at 50 Hz / rated value / minimum");

            /// <summary>
            /// AC 50 Hz maximum, key PMD_AAH731_001_000.
            /// </summary>
            public static PmdDescr ControlSupplyVoltageMaxAtAC50Hz { get; } = new PmdDescr(PmdName.ControlSupplyVoltageMaxAtAC50Hz, "PMD_AAH731_001_000", "V", PmdValueType.PmdDouble, "control supply voltage / at AC / at 50 Hz / rated value / maximum");

            /// <summary>
            /// Rated AC 60 Hz voltage, key PMD_ABX888_001_000.
            /// </summary>
            public static PmdDescr ControlSupplyVoltageAtAC60Hz { get; } = new PmdDescr(PmdName.ControlSupplyVoltageAtAC60Hz, "PMD_ABX888_001_000", "V", PmdValueType.PmdDouble, "control supply voltage / at AC / at 60 Hz / rated value");

            /// <summary>
            /// AC 60 Hz minimum, key PMD_AAH724_001_000.
            /// </summary>
            public static PmdDescr ControlSupplyVoltageMinAtAC60Hz { get; } = new PmdDescr(PmdName.ControlSupplyVoltageMinAtAC60Hz, "PMD_AAH724_001_000", "V", PmdValueType.PmdDouble, "control supply voltage / at AC / at 60 Hz / rated value / minimum");

            /// <summary>
            /// AC 60 Hz maximum, key PMD_AAH797_001_000.
            /// </summary>
            public static PmdDescr ControlSupplyVoltageMaxAtAC60Hz { get; } = new PmdDescr(PmdName.ControlSupplyVoltageMaxAtAC60Hz, "PMD_AAH797_001_000", "V", PmdValueType.PmdDouble, "control supply voltage / at AC / at 60 Hz / rated value / maximum");

            /// <summary>
            /// Rated DC control voltage, key PMD_AAE901_001_000, shared with Contactor3TF.
            /// </summary>
            public static PmdDescr ControlSupplyVoltageAtDC { get; } = new PmdDescr(PmdName.ControlSupplyVoltageAtDC, "PMD_AAE901_001_000", "V", PmdValueType.PmdDouble, "control supply voltage / at DC / rated value");

            /// <summary>
            /// DC minimum, key PMD_AAG711_001_000.
            /// </summary>
            public static PmdDescr ControlSupplyVoltageMinAtDC { get; } = new PmdDescr(PmdName.ControlSupplyVoltageMinAtDC, "PMD_AAG711_001_000", "V", PmdValueType.PmdDouble, "control supply voltage / at DC / rated value / minimum");

            /// <summary>
            /// DC maximum, key PMD_AAH319_001_000.
            /// </summary>
            public static PmdDescr ControlSupplyVoltageMaxAtDC { get; } = new PmdDescr(PmdName.ControlSupplyVoltageMaxAtDC, "PMD_AAH319_001_000", "V", PmdValueType.PmdDouble, "control supply voltage / at DC / rated value / maximum");

            /// <summary>
            /// Number of NC auxiliary contacts, as PmdInt, key PMD_ABP094_001_000, described as
            /// instantaneous contacts. Breaker3RV counts NC contacts from PMD_AAD424_001_000.
            /// </summary>
            public static PmdDescr NumberOfNCContacts { get; } = new PmdDescr(PmdName.NumberOfNCContacts, "PMD_ABP094_001_000", "", PmdValueType.PmdInt, "number of NC contacts / for auxiliary contacts / instantaneous contact");

            /// <summary>
            /// Number of NO auxiliary contacts, key PMD_ABP095_001_000. Breaker3RV uses
            /// PMD_AAE081_001_000.
            /// </summary>
            public static PmdDescr NumberOfNOContacts { get; } = new PmdDescr(PmdName.NumberOfNOContacts, "PMD_ABP095_001_000", "", PmdValueType.PmdInt, "number of NO contacts / for auxiliary contacts / instantaneous contact");

            /// <summary>
            /// AC-1 current at 400 V and 40 °C ambient, key PMD_ABP541_001_000.
            /// </summary>
            public static PmdDescr RatedCurrentAC1At400V { get; } = new PmdDescr(PmdName.RatedCurrentAC1At400V, "PMD_ABP541_001_000", "A", PmdValueType.PmdDouble, "operational current / at AC-1 / at 400 V / at ambient temperature 40 °C / rated value");

            /// <summary>
            /// AC-1 current up to 690 V, key PMD_ACC266_001_000. There is no 500 V AC-1 entry,
            /// while AC-3 below has 400, 500 and 690 V.
            /// </summary>
            public static PmdDescr RatedCurrentAC1At690V { get; } = new PmdDescr(PmdName.RatedCurrentAC1At690V, "PMD_ACC266_001_000", "A", PmdValueType.PmdDouble, "operational current / at AC-1 / up to 690 V / at ambient temperature 40 °C / rated value");

            /// <summary>
            /// AC-3 current at 400 V, key PMD_AAG649_001_000.
            /// </summary>
            public static PmdDescr RatedCurrentAC3At400V { get; } = new PmdDescr(PmdName.RatedCurrentAC3At400V, "PMD_AAG649_001_000", "A", PmdValueType.PmdDouble, "operational current / at AC-3 / at 400 V / rated value");

            /// <summary>
            /// AC-3 current at 500 V, key PMD_ABP740_001_000.
            /// </summary>
            public static PmdDescr RatedCurrentAC3At500V { get; } = new PmdDescr(PmdName.RatedCurrentAC3At500V, "PMD_ABP740_001_000", "A", PmdValueType.PmdDouble, "operational current / at AC-3 / at 500 V / rated value");

            /// <summary>
            /// AC-3 current at 690 V, key PMD_ABP741_001_000.
            /// </summary>
            public static PmdDescr RatedCurrentAC3At690V { get; } = new PmdDescr(PmdName.RatedCurrentAC3At690V, "PMD_ABP741_001_000", "A", PmdValueType.PmdDouble, "operational current / at AC-3 / at 690 V / rated value");

            /// <summary>
            /// UL full-load current at 480 V, key PMD_ABU584_001_000, shared with Breaker3RV.
            /// </summary>
            public static PmdDescr RatedCurrentUlAt480V { get; } = new PmdDescr(PmdName.RatedCurrentUlAt480V, "PMD_ABU584_001_000", "A", PmdValueType.PmdDouble, "full-load current (FLA) / for 3-phase AC motor / at 480 V / rated value");

            /// <summary>
            /// UL full-load current at 600 V, key PMD_ABU585_001_000.
            /// </summary>
            public static PmdDescr RatedCurrentUlAt600V { get; } = new PmdDescr(PmdName.RatedCurrentUlAt600V, "PMD_ABU585_001_000", "A", PmdValueType.PmdDouble, "full-load current (FLA) / for 3-phase AC motor / at 600 V / rated value");

            /// <summary>
            /// AC-1 power at 400 V in kW, key PMD_AAG933_001_000.
            /// </summary>
            public static PmdDescr RatedPowerAC1At400V { get; } = new PmdDescr(PmdName.RatedPowerAC1At400V, "PMD_AAG933_001_000", "kW", PmdValueType.PmdDouble, "operating power / at AC-1 / at 400 V / rated value");

            /// <summary>
            /// AC-1 power at 690 V in kW, key PMD_ACA167_001_000.
            /// </summary>
            public static PmdDescr RatedPowerAC1At690V { get; } = new PmdDescr(PmdName.RatedPowerAC1At690V, "PMD_ACA167_001_000", "kW", PmdValueType.PmdDouble, "operating power / at AC-1 / at 690 V / rated value");

            /// <summary>
            /// AC-3 power at 400 V in kW, key PMD_AAG585_001_000, shared with Breaker3RV.
            /// </summary>
            public static PmdDescr RatedPowerAC3At400V { get; } = new PmdDescr(PmdName.RatedPowerAC3At400V, "PMD_AAG585_001_000", "kW", PmdValueType.PmdDouble, "operating power / at AC-3 / at 400 V / rated value");

            /// <summary>
            /// AC-3 power at 500 V, key PMD_ABG973_001_000.
            /// </summary>
            public static PmdDescr RatedPowerAC3At500V { get; } = new PmdDescr(PmdName.RatedPowerAC3At500V, "PMD_ABG973_001_000", "kW", PmdValueType.PmdDouble, "operating power / at AC-3 / at 500 V / rated value");

            /// <summary>
            /// AC-3 power at 690 V, key PMD_ABG971_001_000.
            /// </summary>
            public static PmdDescr RatedPowerAC3At690V { get; } = new PmdDescr(PmdName.RatedPowerAC3At690V, "PMD_ABG971_001_000", "kW", PmdValueType.PmdDouble, "operating power / at AC-3 / at 690 V / rated value");

            /// <summary>
            /// UL motor power in horsepower, with unit string hP. One hp is about 0.746 kW, so 10
            /// hP is near 7.5 kW when set beside the kW entries above.
            /// </summary>
            public static PmdDescr RatedPowerUlAt240V { get; } = new PmdDescr(PmdName.RatedPowerUlAt240V, "PMD_ABU523_001_000", "hP", PmdValueType.PmdDouble, "yielded mechanical performance [hp] / for 3-phase AC motor / at 220/230 V / rated value");

            /// <summary>
            /// UL horsepower at 460/480 V, key PMD_ABU524_001_000.
            /// </summary>
            public static PmdDescr RatedPowerUlAt480V { get; } = new PmdDescr(PmdName.RatedPowerUlAt480V, "PMD_ABU524_001_000", "hP", PmdValueType.PmdDouble, "yielded mechanical performance [hp] / for 3-phase AC motor / at 460/480 V / rated value");

            /// <summary>
            /// UL horsepower at 575/600 V, key PMD_ABU525_001_000.
            /// </summary>
            public static PmdDescr RatedPowerUlAt600V { get; } = new PmdDescr(PmdName.RatedPowerUlAt600V, "PMD_ABU525_001_000", "hP", PmdValueType.PmdDouble, "yielded mechanical performance [hp] / for 3-phase AC motor / at 575/600 V / rated value");

            /// <summary>
            /// Contactor size, parsed into the device size enum from PMD_AAB109_001_000.
            /// Contactor3TF declares the same key as a plain string.
            /// </summary>
            public static PmdDescr Size { get; } = new PmdDescr(PmdName.Size, "PMD_AAB109_001_000", "", PmdValueType.PmdEnum, DalrilinDeviceSize.S00, PmdToEnum.GetDalrilinDeviceSize, "size of contactor");

            /// <summary>
            /// Temperature maximum, shared key.
            /// </summary>
            public static PmdDescr AmbientTemperatureMax { get; } = new PmdDescr(PmdName.AmbientTemperatureMax, "PMD_ABJ550_001_000", "°C", PmdValueType.PmdInt, "ambient temperature / during operation / maximum");

            /// <summary>
            /// Temperature minimum, shared key.
            /// </summary>
            public static PmdDescr AmbientTemperatureMin { get; } = new PmdDescr(PmdName.AmbientTemperatureMin, "PMD_ABJ549_001_000", "°C", PmdValueType.PmdInt, "ambient temperature / during operation / minimum");

            /// <summary>
            /// Altitude, shared key PMD_ABJ888_001_000.
            /// </summary>
            public static PmdDescr InstallationAltitudeMax { get; } = new PmdDescr(PmdName.InstallationAltitudeMax, "PMD_ABJ888_001_000", "", PmdValueType.PmdInt, "installation altitude / at height above sea level / maximum");
        }
        /// <summary>
        /// Descriptors of a second overload relay family. Every entry reuses the key, type and enum
        /// of the same-named entry in OverloadRelay3RB, but this group has no control supply
        /// voltage entries.
        /// </summary>
        public static class OverloadRelay3RU
        // Overload Relay 3RU
        {
            /// <summary>
            /// Overload setting minimum, key PMD_AAE928_001_000, as in OverloadRelay3RB.
            /// </summary>
            public static PmdDescr OverloadCurrentMin { get; } = new PmdDescr(PmdName.OverloadCurrentMin, "PMD_AAE928_001_000", "A", PmdValueType.PmdDouble, "adjustable current response value current / of the current-dependent overload release / initial value");

            /// <summary>
            /// Overload setting maximum, key PMD_AAG160_001_000.
            /// </summary>
            public static PmdDescr OverloadCurrentMax { get; } = new PmdDescr(PmdName.OverloadCurrentMax, "PMD_AAG160_001_000", "A", PmdValueType.PmdDouble, "adjustable current response value current / of the current-dependent overload release / full-scale value");

            /// <summary>
            /// Trip class as a string, key PMD_AAA937_001_000.
            /// </summary>
            public static PmdDescr TripClass { get; } = new PmdDescr(PmdName.TripClass, "PMD_AAA937_001_000", "", PmdValueType.PmdString, "trip class");

            /// <summary>
            /// Temperature maximum, shared key.
            /// </summary>
            public static PmdDescr AmbientTemperatureMax { get; } = new PmdDescr(PmdName.AmbientTemperatureMax, "PMD_ABJ550_001_000", "°C", PmdValueType.PmdInt, "ambient temperature / during operation / maximum");

            /// <summary>
            /// Temperature minimum, shared key.
            /// </summary>
            public static PmdDescr AmbientTemperatureMin { get; } = new PmdDescr(PmdName.AmbientTemperatureMin, "PMD_ABJ549_001_000", "°C", PmdValueType.PmdInt, "ambient temperature / during operation / minimum");

            /// <summary>
            /// Altitude, shared key PMD_ABJ888_001_000.
            /// </summary>
            public static PmdDescr InstallationAltitudeMax { get; } = new PmdDescr(PmdName.InstallationAltitudeMax, "PMD_ABJ888_001_000", "", PmdValueType.PmdInt, "installation altitude / at height above sea level / maximum");

            /// <summary>
            /// Main-circuit connection, parsed into the 3VA enum.
            /// </summary>
            public static PmdDescr ConnectionTypeMainCircuit { get; } = new PmdDescr(PmdName.ConnectionTypeMainCircuit, "PMD_AAD322_001_000", "", PmdValueType.PmdEnum, ConnectionTypeMainCircuit3VA.ScrewConnection, PmdToEnum.GetConnectionTypeMainCircuit3VA, "type of electrical connection / for main current circuit");

            /// <summary>
            /// Control-circuit connection from PMD_AAB508_001_000, parsed into the same 3VA enum.
            /// </summary>
            public static PmdDescr ConnectionTypeControlCircuit { get; } = new PmdDescr(PmdName.ConnectionTypeControlCircuit, "PMD_AAB508_001_000", "", PmdValueType.PmdEnum, ConnectionTypeMainCircuit3VA.ScrewConnection, PmdToEnum.GetConnectionTypeMainCircuit3VA, "type of electrical connection / of magnet coil");

            /// <summary>
            /// Size from PMD_AAA399_001_000, parsed into the device size enum, as in
            /// OverloadRelay3RB.
            /// </summary>
            public static PmdDescr Size { get; } = new PmdDescr(PmdName.Size, "PMD_AAA399_001_000", "", PmdValueType.PmdEnum, DalrilinDeviceSize.S00, PmdToEnum.GetDalrilinDeviceSize, "size of overload relay");
        }
        /// <summary>
        /// Descriptors of a circuit breaker: application, connections, contact and pole counts,
        /// rated currents from 40 to 70 °C, UL and IEC powers, breaking capacities at four IEC
        /// voltages and two UL voltages, trip settings, product-function flags, voltages and
        /// derating factors.
        /// </summary>
        public static class Breaker3RV
        // Breaker 3RV
        {
            /// <summary>
            /// Design, parsed into Application3RV. Key PMD_AAA359_001_000 is shared with Switch3LD
            /// and Breaker3VA, each using its own enum.
            /// </summary>
            public static PmdDescr Application { get; } = new PmdDescr(PmdName.Application, "PMD_AAA359_001_000", "", PmdValueType.PmdEnum, Application3RV.None, PmdToEnum.GetApplication3RV, "design of the product");

            /// <summary>
            /// Main-circuit connection, parsed into the 3VA enum.
            /// </summary>
            public static PmdDescr ConnectionTypeMainCircuit { get; } = new PmdDescr(PmdName.ConnectionTypeMainCircuit, "PMD_AAD322_001_000", "", PmdValueType.PmdEnum, ConnectionTypeMainCircuit3VA.ScrewConnection, PmdToEnum.GetConnectionTypeMainCircuit3VA, "type of electrical connection / for main current circuit");

            /// <summary>
            /// Auxiliary and control circuit connection from PMD_AAB508_001_000.
            /// </summary>
            public static PmdDescr ConnectionTypeControlCircuit { get; } = new PmdDescr(PmdName.ConnectionTypeControlCircuit, "PMD_AAB508_001_000", "", PmdValueType.PmdEnum, ConnectionTypeMainCircuit3VA.ScrewConnection, PmdToEnum.GetConnectionTypeMainCircuit3VA, "type of electrical connection / for auxiliary and control circuit");

            /// <summary>
            /// NC auxiliary contact count, from PMD_AAD424_001_000 rather than Contactor3RT's
            /// PMD_ABP094_001_000.
            /// </summary>
            public static PmdDescr NumberOfNCContacts { get; } = new PmdDescr(PmdName.NumberOfNCContacts, "PMD_AAD424_001_000", "", PmdValueType.PmdInt, "number of NC contacts / for auxiliary contacts");

            /// <summary>
            /// NO auxiliary contact count, from PMD_AAE081_001_000.
            /// </summary>
            public static PmdDescr NumberOfNOContacts { get; } = new PmdDescr(PmdName.NumberOfNOContacts, "PMD_AAE081_001_000", "", PmdValueType.PmdInt, "number of NO contacts / for auxiliary contacts");

            /// <summary>
            /// Pole count from PMD_ABH360_001_000, described as poles of the main current circuit.
            /// Most groups that declare NumberOfPoles use PMD_AAB006_001_000.
            /// </summary>
            public static PmdDescr NumberOfPoles { get; } = new PmdDescr(PmdName.NumberOfPoles, "PMD_ABH360_001_000", "", PmdValueType.PmdInt, "number of poles / for main current circuit");

            /// <summary>
            /// Rated current from PMD_AAE171_001_000.
            /// </summary>
            public static PmdDescr RatedCurrent { get; } = new PmdDescr(PmdName.RatedCurrent, "PMD_AAE171_001_000", "A", PmdValueType.PmdDouble, "operational current / rated value");

            /// <summary>
            /// 40 °C rating, shared key PMD_AAG131_001_000.
            /// </summary>
            public static PmdDescr RatedCurrentAt40C { get; } = new PmdDescr(PmdName.RatedCurrentAt40C, "PMD_AAG131_001_000", "A", PmdValueType.PmdDouble, "operational current / at 40 °C / rated value");

            /// <summary>
            /// 45 °C rating, key PMD_ABV992_001_000.
            /// </summary>
            public static PmdDescr RatedCurrentAt45C { get; } = new PmdDescr(PmdName.RatedCurrentAt45C, "PMD_ABV992_001_000", "A", PmdValueType.PmdDouble, "operational current / at 45 °C / rated value");

            /// <summary>
            /// 50 °C rating, key PMD_AAE351_001_000.
            /// </summary>
            public static PmdDescr RatedCurrentAt50C { get; } = new PmdDescr(PmdName.RatedCurrentAt50C, "PMD_AAE351_001_000", "A", PmdValueType.PmdDouble, "operational current / at 50 °C / rated value");

            /// <summary>
            /// 55 °C rating, key PMD_AAE751_001_000.
            /// </summary>
            public static PmdDescr RatedCurrentAt55C { get; } = new PmdDescr(PmdName.RatedCurrentAt55C, "PMD_AAE751_001_000", "A", PmdValueType.PmdDouble, "operational current / at 55 °C / rated value");

            /// <summary>
            /// 60 °C rating, key PMD_AAG004_001_000.
            /// </summary>
            public static PmdDescr RatedCurrentAt60C { get; } = new PmdDescr(PmdName.RatedCurrentAt60C, "PMD_AAG004_001_000", "A", PmdValueType.PmdDouble, "operational current / at 60 °C / rated value");

            /// <summary>
            /// 65 °C rating, key PMD_ABV993_001_000, shared only with Breaker3VA.
            /// </summary>
            public static PmdDescr RatedCurrentAt65C { get; } = new PmdDescr(PmdName.RatedCurrentAt65C, "PMD_ABV993_001_000", "A", PmdValueType.PmdDouble, "operational current / at 65 °C / rated value");

            /// <summary>
            /// 70 °C rating, key PMD_ABU254_001_000, the upper end of the series. The derating
            /// factors below cover the band from 60 to 70 °C.
            /// </summary>
            public static PmdDescr RatedCurrentAt70C { get; } = new PmdDescr(PmdName.RatedCurrentAt70C, "PMD_ABU254_001_000", "A", PmdValueType.PmdDouble, "operational current / at 70 °C / rated value");

            /// <summary>
            /// UL full-load current at 480 V, same key as Contactor3RT.
            /// </summary>
            public static PmdDescr RatedCurrentUlAt480V { get; } = new PmdDescr(PmdName.RatedCurrentUlAt480V, "PMD_ABU584_001_000", "A", PmdValueType.PmdDouble, "full-load current (FLA) / for 3-phase AC motor / at 480 V / rated value");

            /// <summary>
            /// UL full-load current at 600 V, same key as Contactor3RT.
            /// </summary>
            public static PmdDescr RatedCurrentUlAt600V { get; } = new PmdDescr(PmdName.RatedCurrentUlAt600V, "PMD_ABU585_001_000", "A", PmdValueType.PmdDouble, "full-load current (FLA) / for 3-phase AC motor / at 600 V / rated value");

            /// <summary>
            /// AC-3 power at 400 V in kW.
            /// </summary>
            public static PmdDescr RatedPowerAC3At400V { get; } = new PmdDescr(PmdName.RatedPowerAC3At400V, "PMD_AAG585_001_000", "kW", PmdValueType.PmdDouble, "operating power / at AC-3 / at 400 V / rated value");

            /// <summary>
            /// AC-3 power at 500 V in kW.
            /// </summary>
            public static PmdDescr RatedPowerAC3At500V { get; } = new PmdDescr(PmdName.RatedPowerAC3At500V, "PMD_ABG973_001_000", "kW", PmdValueType.PmdDouble, "operating power / at AC-3 / at 500 V / rated value");

            /// <summary>
            /// AC-3 power at 690 V in kW.
            /// </summary>
            public static PmdDescr RatedPowerAC3At690V { get; } = new PmdDescr(PmdName.RatedPowerAC3At690V, "PMD_ABG971_001_000", "kW", PmdValueType.PmdDouble, "operating power / at AC-3 / at 690 V / rated value");

            /// <summary>
            /// UL horsepower at 220/230 V, unit string hP.
            /// </summary>
            public static PmdDescr RatedPowerUlAt240V { get; } = new PmdDescr(PmdName.RatedPowerUlAt240V, "PMD_ABU523_001_000", "hP", PmdValueType.PmdDouble, "yielded mechanical performance [hp] / for 3-phase AC motor / at 220/230 V / rated value");

            /// <summary>
            /// UL horsepower at 460/480 V.
            /// </summary>
            public static PmdDescr RatedPowerUlAt480V { get; } = new PmdDescr(PmdName.RatedPowerUlAt480V, "PMD_ABU524_001_000", "hP", PmdValueType.PmdDouble, "yielded mechanical performance [hp] / for 3-phase AC motor / at 460/480 V / rated value");

            /// <summary>
            /// UL horsepower at 575/600 V.
            /// </summary>
            public static PmdDescr RatedPowerUlAt600V { get; } = new PmdDescr(PmdName.RatedPowerUlAt600V, "PMD_ABU525_001_000", "hP", PmdValueType.PmdDouble, "yielded mechanical performance [hp] / for 3-phase AC motor / at 575/600 V / rated value");

            /// <summary>
            /// Breaker size from PMD_AAA381_001_000, parsed into the device size enum.
            /// </summary>
            public static PmdDescr Size { get; } = new PmdDescr(PmdName.Size, "PMD_AAA381_001_000", "", PmdValueType.PmdEnum, DalrilinDeviceSize.S00, PmdToEnum.GetDalrilinDeviceSize, "size of the circuit-breaker");

            /// <summary>
            /// Icu at 240 V, as PmdInt in kA, from PMD_ACC450_001_000. Breaker3VA reads
            /// PMD_ABS782_001_000 for the same PmdName.
            /// </summary>
            public static PmdDescr ShortCircuitBreakingCapacityIcuAt240V { get; } = new PmdDescr(PmdName.ShortCircuitBreakingCapacityIcuAt240V, "PMD_ACC450_001_000", "kA", PmdValueType.PmdInt, "breaking capacity maximum short-circuit current (Icu) / at AC / at 240 V / rated value");

            /// <summary>
            /// Icu at 400 V from PMD_ABQ353_001_000. The starter group reads PMD_AAF904_001_000 for
            /// this name.
            /// </summary>
            public static PmdDescr ShortCircuitBreakingCapacityIcuAt400V { get; } = new PmdDescr(PmdName.ShortCircuitBreakingCapacityIcuAt400V, "PMD_ABQ353_001_000", "kA", PmdValueType.PmdInt, "breaking capacity maximum short-circuit current (Icu) / at AC / at 400 V / rated value");

            /// <summary>
            /// Icu at 500 V from PMD_ACC451_001_000. Breaker3VA and the starter group read
            /// PMD_AAE766_001_000.
            /// </summary>
            public static PmdDescr ShortCircuitBreakingCapacityIcuAt500V { get; } = new PmdDescr(PmdName.ShortCircuitBreakingCapacityIcuAt500V, "PMD_ACC451_001_000", "kA", PmdValueType.PmdInt, "breaking capacity maximum short-circuit current (Icu) / at AC / at 500 V / rated value");

            /// <summary>
            /// Icu at 690 V from PMD_ACC452_001_000. Breaker3VA reads PMD_AAF996_001_000.
            /// </summary>
            public static PmdDescr ShortCircuitBreakingCapacityIcuAt690V { get; } = new PmdDescr(PmdName.ShortCircuitBreakingCapacityIcuAt690V, "PMD_ACC452_001_000", "kA", PmdValueType.PmdInt, "breaking capacity maximum short-circuit current (Icu) / at AC / at 690 V / rated value");

            /// <summary>
            /// UL breaking capacity at 480Y/277 V, key PMD_ABK201_001_000.
            /// </summary>
            public static PmdDescr ShortCircuitBreakingCapacityUlAt480Y277V { get; } = new PmdDescr(PmdName.ShortCircuitBreakingCapacityUlAt480Y277V, "PMD_ABK201_001_000", "kA", PmdValueType.PmdInt, "breaking capacity maximum short-circuit current (Icu) / at 480 AC Y/277 V / according to UL 489 / rated value");

            /// <summary>
            /// UL breaking capacity at 480 V, key PMD_ACQ099_001_000. Breaker3VA uses
            /// PMD_ACK104_001_000.
            /// </summary>
            public static PmdDescr ShortCircuitBreakingCapacityUlAt480V { get; } = new PmdDescr(PmdName.ShortCircuitBreakingCapacityUlAt480V, "PMD_ACQ099_001_000", "kA", PmdValueType.PmdInt, "breaking capacity maximum short-circuit current (Icu) / at 480 V AC / according to UL 489 / rated value");

            /// <summary>
            /// Short text as a string, shared key PMD_ACJ987_001_000.
            /// </summary>
            public static PmdDescr ShortTextDe { get; } = new PmdDescr(PmdName.ShortTextDe, "PMD_ACJ987_001_000", "", PmdValueType.PmdString, "short text (abstract) / with 80 characters / maximum");

            /// <summary>
            /// Trip class as a string, as in the relay groups.
            /// </summary>
            public static PmdDescr TripClass { get; } = new PmdDescr(PmdName.TripClass, "PMD_AAA937_001_000", "", PmdValueType.PmdString, "trip class");

            /// <summary>
            /// Instantaneous short-circuit response current in A, as a double, key
            /// PMD_ABX586_001_000.
            /// </summary>
            public static PmdDescr TripCurrentIi { get; } = new PmdDescr(PmdName.TripCurrentIi, "PMD_ABX586_001_000", "A", PmdValueType.PmdDouble, "response value current / of instantaneous short-circuit trip unit");

            /// <summary>
            /// Overload setting minimum, using the relay groups' key PMD_AAE928_001_000.
            /// </summary>
            public static PmdDescr OverloadCurrentMin { get; } = new PmdDescr(PmdName.OverloadCurrentMin, "PMD_AAE928_001_000", "A", PmdValueType.PmdDouble, "adjustable current response value current / of the current-dependent overload release / initial value");

            /// <summary>
            /// Overload setting maximum, using the relay groups' key PMD_AAG160_001_000.
            /// </summary>
            public static PmdDescr OverloadCurrentMax { get; } = new PmdDescr(PmdName.OverloadCurrentMax, "PMD_AAG160_001_000", "A", PmdValueType.PmdDouble, "adjustable current response value current / of the current-dependent overload release / full-scale value");

            /// <summary>
            /// Overload protection flag as PmdBool. This entry and the following With... flags are
            /// independent descriptors, one key each.
            /// </summary>
            public static PmdDescr WithOverloadProtection { get; } = new PmdDescr(PmdName.WithOverloadProtection, "PMD_AAE103_001_000", "", PmdValueType.PmdBool, "product function / overload protection");

            /// <summary>
            /// Short-circuit protection flag, key PMD_AAC678_001_000.
            /// </summary>
            public static PmdDescr WithShortCircuitProtection { get; } = new PmdDescr(PmdName.WithShortCircuitProtection, "PMD_AAC678_001_000", "", PmdValueType.PmdBool, "product function / short circuit protection");

            /// <summary>
            /// System protection flag, key PMD_ACC464_001_000.
            /// </summary>
            public static PmdDescr WithSystemProtection { get; } = new PmdDescr(PmdName.WithSystemProtection, "PMD_ACC464_001_000", "", PmdValueType.PmdBool, "product function / system protection");

            /// <summary>
            /// Starter protection flag, key PMD_ACC468_001_000.
            /// </summary>
            public static PmdDescr WithStarterProtection { get; } = new PmdDescr(PmdName.WithStarterProtection, "PMD_ACC468_001_000", "", PmdValueType.PmdBool, "product function / starter protection");

            /// <summary>
            /// Transformer protection flag, key PMD_ACC469_001_000.
            /// </summary>
            public static PmdDescr WithTransformerProtection { get; } = new PmdDescr(PmdName.WithTransformerProtection, "PMD_ACC469_001_000", "", PmdValueType.PmdBool, "product function / transformer protection");

            /// <summary>
            /// Main switch with EM-STOP flag, key PMD_ACC465_001_000.
            /// </summary>
            public static PmdDescr WithMainSwitchWithEMStop { get; } = new PmdDescr(PmdName.WithMainSwitchWithEMStop, "PMD_ACC465_001_000", "", PmdValueType.PmdBool, "product function / main switches with supply disconnect function and EM-STOP switches");

            /// <summary>
            /// Motor protection flag, key PMD_ACC466_001_000.
            /// </summary>
            public static PmdDescr WithMotorProtection { get; } = new PmdDescr(PmdName.WithMotorProtection, "PMD_ACC466_001_000", "", PmdValueType.PmdBool, "product function / motor protection");

            /// <summary>
            /// Flag for motor protection with the overload relay function, key PMD_ACC467_001_000.
            /// </summary>
            public static PmdDescr WithWithMotorProtectionWithOVRelay { get; } = new PmdDescr(PmdName.WithWithMotorProtectionWithOVRelay, "PMD_ACC467_001_000", "", PmdValueType.PmdBool, "product function / motor protection with overload relay function");

            /// <summary>
            /// Utilization category as a plain string, key PMD_ACC462_001_000.
            /// </summary>
            public static PmdDescr UtilizationCategory { get; } = new PmdDescr(PmdName.UtilizationCategory, "PMD_ACC462_001_000", "", PmdValueType.PmdString, "utilization category / according to IEC 60947-4-1");

            /// <summary>
            /// Rated operating voltage as PmdInt, key PMD_AAD217_001_000.
            /// </summary>
            public static PmdDescr Voltage { get; } = new PmdDescr(PmdName.Voltage, "PMD_AAD217_001_000", "V", PmdValueType.PmdInt, "operating voltage / rated value");

            /// <summary>
            /// Maximum AC-3 voltage, key PMD_ABG972_001_000.
            /// </summary>
            public static PmdDescr VoltageAC3 { get; } = new PmdDescr(PmdName.VoltageAC3, "PMD_ABG972_001_000", "V", PmdValueType.PmdInt, "operating voltage / at AC-3 / rated value / maximum");

            /// <summary>
            /// UL operating voltage from PMD_ACC456_001_000. Switch3LD's VoltageUl reads
            /// PMD_ACR857_001_000.
            /// </summary>
            public static PmdDescr VoltageUl { get; } = new PmdDescr(PmdName.VoltageUl, "PMD_ACC456_001_000", "V", PmdValueType.PmdInt, "operating voltage / according to UL 60947 / rated value");

            /// <summary>
            /// Derating factor up to 60 °C, a double with an empty unit string, key
            /// PMD_ACC424_001_000.
            /// </summary>
            public static PmdDescr DeratingFactor60 { get; } = new PmdDescr(PmdName.DeratingFactor60, "PMD_ACC424_001_000", "", PmdValueType.PmdDouble, "derating factor / for rated value of the operational current / up to 60 °C");

            /// <summary>
            /// Derating factor for 60 to 70 °C, key PMD_ACC423_001_000. With the factor above, it
            /// splits the temperature range into two bands, so 65 °C falls in this one.
            /// </summary>
            public static PmdDescr DeratingFactor70 { get; } = new PmdDescr(PmdName.DeratingFactor70, "PMD_ACC423_001_000", "", PmdValueType.PmdDouble, "derating factor / for rated value of the operational current / at between 60°C and 70°C");

            /// <summary>
            /// Temperature maximum, shared key.
            /// </summary>
            public static PmdDescr AmbientTemperatureMax { get; } = new PmdDescr(PmdName.AmbientTemperatureMax, "PMD_ABJ550_001_000", "°C", PmdValueType.PmdInt, "ambient temperature / during operation / maximum");

            /// <summary>
            /// Temperature minimum, shared key.
            /// </summary>
            public static PmdDescr AmbientTemperatureMin { get; } = new PmdDescr(PmdName.AmbientTemperatureMin, "PMD_ABJ549_001_000", "°C", PmdValueType.PmdInt, "ambient temperature / during operation / minimum");

            /// <summary>
            /// Altitude, shared key PMD_ABJ888_001_000.
            /// </summary>
            public static PmdDescr InstallationAltitudeMax { get; } = new PmdDescr(PmdName.InstallationAltitudeMax, "PMD_ABJ888_001_000", "", PmdValueType.PmdInt, "installation altitude / at height above sea level / maximum");
        }
        /// <summary>
        /// Descriptors of a contactor family whose connection, control-supply and environmental
        /// entries use the same keys as Contactor3RT's, except the control-circuit connection. Its
        /// size is kept as a string, and it has no current, power or contact-count entries.
        /// </summary>
        public static class Contactor3TF
        // Contactor 3TF
        {
            /// <summary>
            /// Main-circuit connection, parsed into the 3VA enum.
            /// </summary>
            public static PmdDescr ConnectionTypeMainCircuit { get; } = new PmdDescr(PmdName.ConnectionTypeMainCircuit, "PMD_AAD322_001_000", "", PmdValueType.PmdEnum, ConnectionTypeMainCircuit3VA.ScrewConnection, PmdToEnum.GetConnectionTypeMainCircuit3VA, "type of electrical connection / for main current circuit");

            /// <summary>
            /// Control-circuit connection from PMD_AAB508_001_000, the key Contactor3RT keeps under
            /// ConnectionTypeControlCircuitOld.
            /// </summary>
            public static PmdDescr ConnectionTypeControlCircuit { get; } = new PmdDescr(PmdName.ConnectionTypeControlCircuit, "PMD_AAB508_001_000", "", PmdValueType.PmdEnum, ConnectionTypeMainCircuit3VA.ScrewConnection, PmdToEnum.GetConnectionTypeMainCircuit3VA, "type of electrical connection / for auxiliary and control circuitl");

            /// <summary>
            /// Control supply type from PMD_AAE082_001_000, fully qualified for the same
            /// name-binding reason as in OverloadRelay3RB.
            /// </summary>
            public static PmdDescr ControlSupplyVoltageType { get; } = new PmdDescr(PmdName.ControlSupplyVoltageType, "PMD_AAE082_001_000", "", PmdValueType.PmdEnum, Siemens.Dalrilin.CableDimensioning.Common.ControlSupplyVoltageType.AC, PmdToEnum.GetControlSupplyVoltageType, "type of voltage / of the control supply voltage");

            /// <summary>
            /// Rated AC 50 Hz control voltage, key PMD_ABX887_001_000.
            /// </summary>
            public static PmdDescr ControlSupplyVoltageAtAC50Hz { get; } = new PmdDescr(PmdName.ControlSupplyVoltageAtAC50Hz, "PMD_ABX887_001_000", "V", PmdValueType.PmdDouble, "control supply voltage / at AC / at 50 Hz / rated value");

            /// <summary>
            /// AC 50 Hz minimum, key PMD_AAH974_001_000.
            /// </summary>
            public static PmdDescr ControlSupplyVoltageMinAtAC50Hz { get; } = new PmdDescr(PmdName.ControlSupplyVoltageMinAtAC50Hz, "PMD_AAH974_001_000", "V", PmdValueType.PmdDouble, "control supply voltage / at AC / at 50 Hz / rated value / minimum");

            /// <summary>
            /// AC 50 Hz maximum, key PMD_AAH731_001_000.
            /// </summary>
            public static PmdDescr ControlSupplyVoltageMaxAtAC50Hz { get; } = new PmdDescr(PmdName.ControlSupplyVoltageMaxAtAC50Hz, "PMD_AAH731_001_000", "V", PmdValueType.PmdDouble, "control supply voltage / at AC / at 50 Hz / rated value / maximum");

            /// <summary>
            /// Rated AC 60 Hz voltage, key PMD_ABX888_001_000.
            /// </summary>
            public static PmdDescr ControlSupplyVoltageAtAC60Hz { get; } = new PmdDescr(PmdName.ControlSupplyVoltageAtAC60Hz, "PMD_ABX888_001_000", "V", PmdValueType.PmdDouble, "control supply voltage / at AC / at 60 Hz / rated value");

            /// <summary>
            /// AC 60 Hz minimum, key PMD_AAH724_001_000.
            /// </summary>
            public static PmdDescr ControlSupplyVoltageMinAtAC60Hz { get; } = new PmdDescr(PmdName.ControlSupplyVoltageMinAtAC60Hz, "PMD_AAH724_001_000", "V", PmdValueType.PmdDouble, "control supply voltage / at AC / at 60 Hz / rated value / minimum");

            /// <summary>
            /// AC 60 Hz maximum, key PMD_AAH797_001_000.
            /// </summary>
            public static PmdDescr ControlSupplyVoltageMaxAtAC60Hz { get; } = new PmdDescr(PmdName.ControlSupplyVoltageMaxAtAC60Hz, "PMD_AAH797_001_000", "V", PmdValueType.PmdDouble, "control supply voltage / at AC / at 60 Hz / rated value / maximum");

            /// <summary>
            /// Rated DC control voltage, key PMD_AAE901_001_000.
            /// </summary>
            public static PmdDescr ControlSupplyVoltageAtDC { get; } = new PmdDescr(PmdName.ControlSupplyVoltageAtDC, "PMD_AAE901_001_000", "V", PmdValueType.PmdDouble, "control supply voltage / at DC / rated value");

            /// <summary>
            /// DC minimum, key PMD_AAG711_001_000.
            /// </summary>
            public static PmdDescr ControlSupplyVoltageMinAtDC { get; } = new PmdDescr(PmdName.ControlSupplyVoltageMinAtDC, "PMD_AAG711_001_000", "V", PmdValueType.PmdDouble, "control supply voltage / at DC / rated value / minimum");

            /// <summary>
            /// DC maximum, key PMD_AAH319_001_000.
            /// </summary>
            public static PmdDescr ControlSupplyVoltageMaxAtDC { get; } = new PmdDescr(PmdName.ControlSupplyVoltageMaxAtDC, "PMD_AAH319_001_000", "V", PmdValueType.PmdDouble, "control supply voltage / at DC / rated value / maximum");

            /// <summary>
            /// Size kept as a plain string from PMD_AAB109_001_000, the key Contactor3RT parses
            /// into the device size enum.
            /// </summary>
            public static PmdDescr Size { get; } = new PmdDescr(PmdName.Size, "PMD_AAB109_001_000", "", PmdValueType.PmdString, "size of contactor");

            /// <summary>
            /// Temperature maximum, shared key.
            /// </summary>
            public static PmdDescr AmbientTemperatureMax { get; } = new PmdDescr(PmdName.AmbientTemperatureMax, "PMD_ABJ550_001_000", "°C", PmdValueType.PmdInt, "ambient temperature / during operation / maximum");

            /// <summary>
            /// Temperature minimum, shared key.
            /// </summary>
            public static PmdDescr AmbientTemperatureMin { get; } = new PmdDescr(PmdName.AmbientTemperatureMin, "PMD_ABJ549_001_000", "°C", PmdValueType.PmdInt, "ambient temperature / during operation / minimum");

            /// <summary>
            /// Altitude, shared key PMD_ABJ888_001_000.
            /// </summary>
            public static PmdDescr InstallationAltitudeMax { get; } = new PmdDescr(PmdName.InstallationAltitudeMax, "PMD_ABJ888_001_000", "", PmdValueType.PmdInt, "installation altitude / at height above sea level / maximum");
        }

        /// <summary>
        /// Descriptors of a module family with temperature and altitude limits, connections and
        /// control supply voltage ranges, but no rated control voltages. Its altitude key,
        /// PMD_ACK588_001_000, differs from the PMD_ABJ888_001_000 used by the relay and contactor
        /// groups.
        /// </summary>
        public static class SimocodeModule3UF
        // SIMOCODE Module
        {
            /// <summary>
            /// Temperature maximum, shared key.
            /// </summary>
            public static PmdDescr AmbientTemperatureMax { get; } = new PmdDescr(PmdName.AmbientTemperatureMax, "PMD_ABJ550_001_000", "°C", PmdValueType.PmdInt, "ambient temperature / during operation / maximum");

            /// <summary>
            /// Temperature minimum, shared key.
            /// </summary>
            public static PmdDescr AmbientTemperatureMin { get; } = new PmdDescr(PmdName.AmbientTemperatureMin, "PMD_ABJ549_001_000", "°C", PmdValueType.PmdInt, "ambient temperature / during operation / minimum");

            /// <summary>
            /// Altitude from PMD_ACK588_001_000, described with a 1 index.
            /// </summary>
            public static PmdDescr InstallationAltitudeMax { get; } = new PmdDescr(PmdName.InstallationAltitudeMax, "PMD_ACK588_001_000", "", PmdValueType.PmdInt, "installation altitude / at height above sea level / 1 / maximum");

            /// <summary>
            /// Main-circuit connection, parsed into the 3VA enum.
            /// </summary>
            public static PmdDescr ConnectionTypeMainCircuit { get; } = new PmdDescr(PmdName.ConnectionTypeMainCircuit, "PMD_AAD322_001_000", "", PmdValueType.PmdEnum, ConnectionTypeMainCircuit3VA.ScrewConnection, PmdToEnum.GetConnectionTypeMainCircuit3VA, "type of electrical connection / for main current circuit");

            /// <summary>
            /// Auxiliary and control circuit connection from PMD_AAB508_001_000.
            /// </summary>
            public static PmdDescr ConnectionTypeControlCircuit { get; } = new PmdDescr(PmdName.ConnectionTypeControlCircuit, "PMD_AAB508_001_000", "", PmdValueType.PmdEnum, ConnectionTypeMainCircuit3VA.ScrewConnection, PmdToEnum.GetConnectionTypeMainCircuit3VA, "type of electrical connection / for auxiliary and control circuit");

            /// <summary>
            /// Control supply type from PMD_AAE082_001_000, fully qualified for the name-binding
            /// reason described in OverloadRelay3RB.
            /// </summary>
            public static PmdDescr ControlSupplyVoltageType { get; } = new PmdDescr(PmdName.ControlSupplyVoltageType, "PMD_AAE082_001_000", "", PmdValueType.PmdEnum, Siemens.Dalrilin.CableDimensioning.Common.ControlSupplyVoltageType.AC, PmdToEnum.GetControlSupplyVoltageType, "type of voltage / of the control supply voltage");

            /// <summary>
            /// AC 50 Hz minimum, key PMD_AAH974_001_000.
            /// </summary>
            public static PmdDescr ControlSupplyVoltageMinAtAC50Hz { get; } = new PmdDescr(PmdName.ControlSupplyVoltageMinAtAC50Hz, "PMD_AAH974_001_000", "V", PmdValueType.PmdDouble, "control supply voltage / at AC / at 50 Hz / rated value / minimum");

            /// <summary>
            /// AC 50 Hz maximum, key PMD_AAH731_001_000.
            /// </summary>
            public static PmdDescr ControlSupplyVoltageMaxAtAC50Hz { get; } = new PmdDescr(PmdName.ControlSupplyVoltageMaxAtAC50Hz, "PMD_AAH731_001_000", "V", PmdValueType.PmdDouble, "control supply voltage / at AC / at 50 Hz / rated value / maximum");

            /// <summary>
            /// AC 60 Hz minimum, key PMD_AAH724_001_000.
            /// </summary>
            public static PmdDescr ControlSupplyVoltageMinAtAC60Hz { get; } = new PmdDescr(PmdName.ControlSupplyVoltageMinAtAC60Hz, "PMD_AAH724_001_000", "V", PmdValueType.PmdDouble, "control supply voltage / at AC / at 60 Hz / rated value / minimum");

            /// <summary>
            /// AC 60 Hz maximum, key PMD_AAH797_001_000.
            /// </summary>
            public static PmdDescr ControlSupplyVoltageMaxAtAC60Hz { get; } = new PmdDescr(PmdName.ControlSupplyVoltageMaxAtAC60Hz, "PMD_AAH797_001_000", "V", PmdValueType.PmdDouble, "control supply voltage / at AC / at 60 Hz / rated value / maximum");

            /// <summary>
            /// DC minimum, key PMD_AAG711_001_000.
            /// </summary>
            public static PmdDescr ControlSupplyVoltageMinAtDC { get; } = new PmdDescr(PmdName.ControlSupplyVoltageMinAtDC, "PMD_AAG711_001_000", "V", PmdValueType.PmdDouble, "control supply voltage / at DC / rated value / minimum");

            /// <summary>
            /// DC maximum, key PMD_AAH319_001_000.
            /// </summary>
            public static PmdDescr ControlSupplyVoltageMaxAtDC { get; } = new PmdDescr(PmdName.ControlSupplyVoltageMaxAtDC, "PMD_AAH319_001_000", "V", PmdValueType.PmdDouble, "control supply voltage / at DC / rated value / maximum");
        }

        /// <summary>
        /// Descriptors of a circuit breaker family: frame size, trip unit type and function, Ir and
        /// Ii settings, temperature-rated currents, IEC and UL breaking capacities, feature flags,
        /// and string-valued tripping and let-through curves per voltage.
        /// </summary>
        public static class Breaker3VA
        // Breaker 3VA
        {
            /// <summary>
            /// Design, parsed into Application3VA.
            /// </summary>
            public static PmdDescr Application { get; } = new PmdDescr(PmdName.Application, "PMD_AAA359_001_000", "", PmdValueType.PmdEnum, Application3VA.None, PmdToEnum.GetApplication3VA, "design of the product");

            /// <summary>
            /// Main-circuit connection, parsed into ConnectionTypeMainCircuit3VA.
            /// </summary>
            public static PmdDescr ConnectionTypeMainCircuit { get; } = new PmdDescr(PmdName.ConnectionTypeMainCircuit, "PMD_AAD322_001_000", "", PmdValueType.PmdEnum, ConnectionTypeMainCircuit3VA.ScrewConnection, PmdToEnum.GetConnectionTypeMainCircuit3VA, "type of electrical connection / for main current circuit");

            /// <summary>
            /// Frame size as an integer current in A, from PMD_ABQ375_001_000, described as the
            /// maximum rated operational current. A frame is therefore identified by a number such
            /// as 250 rather than by an enum member.
            /// </summary>
            public static PmdDescr FrameSize { get; } = new PmdDescr(PmdName.FrameSize, "PMD_ABQ375_001_000", "A", PmdValueType.PmdInt, "operational current / rated value / maximum");

            /// <summary>
            /// Fastening method from PMD_AAA543_001_000, parsed into MountingType3VA.
            /// </summary>
            public static PmdDescr MountingType { get; } = new PmdDescr(PmdName.MountingType, "PMD_AAA543_001_000", "", PmdValueType.PmdEnum, MountingType3VA.None, PmdToEnum.GetMountingType3VA, "fastening method");

            /// <summary>
            /// N-conductor protection design, parsed into NConductorProtection3VA, key
            /// PMD_ACE869_001_000.
            /// </summary>
            public static PmdDescr NConductorProtection { get; } = new PmdDescr(PmdName.NConductorProtection, "PMD_ACE869_001_000", "", PmdValueType.PmdEnum, NConductorProtection3VA.None, PmdToEnum.GetNConductorProtection3VA, "design of the N-conductor protection");

            /// <summary>
            /// Pole count under the shared key PMD_AAB006_001_000.
            /// </summary>
            public static PmdDescr NumberOfPoles { get; } = new PmdDescr(PmdName.NumberOfPoles, "PMD_AAB006_001_000", "", PmdValueType.PmdInt, "number of poles");

            /// <summary>
            /// Handle design, parsed into DesignOfHandle3VA with Toggle as the enum argument. Its
            /// converter is named GetOperator3VA rather than after the enum.
            /// </summary>
            public static PmdDescr DesignOfHandle { get; } = new PmdDescr(PmdName.DesignOfHandle, "PMD_AAA226_001_000", "", PmdValueType.PmdEnum, DesignOfHandle3VA.Toggle, PmdToEnum.GetOperator3VA, "design of the actuating element");

            /// <summary>
            /// UL 100 %-rated marking as PmdBool, key PMD_ACK113_001_000.
            /// </summary>
            public static PmdDescr HundertPercentRated { get; } = new PmdDescr(PmdName.HundertPercentRated, "PMD_ACK113_001_000", "", PmdValueType.PmdBool, "marking / of circuit breaker / according to UL 489 / 100%-rated breaker");

            /// <summary>
            /// Minimum Ir setting of the L-trip, from PMD_ACT256_001_000. The relay groups and
            /// Breaker3RV bind OverloadCurrentMin to PMD_AAE928_001_000.
            /// </summary>
            public static PmdDescr OverloadCurrentMin { get; } = new PmdDescr(PmdName.OverloadCurrentMin, "PMD_ACT256_001_000", "A", PmdValueType.PmdDouble, "adjustable response value setting current (Ir) / of the L-trip / with I2t characteristic / minimum");

            /// <summary>
            /// Maximum Ir setting, from PMD_ACT257_001_000.
            /// </summary>
            public static PmdDescr OverloadCurrentMax { get; } = new PmdDescr(PmdName.OverloadCurrentMax, "PMD_ACT257_001_000", "A", PmdValueType.PmdDouble, "adjustable response value setting current (Ir) / of the L-trip / with I2t characteristic / maximum");

            /// <summary>
            /// Rated current from PMD_AAE171_001_000.
            /// </summary>
            public static PmdDescr RatedCurrent { get; } = new PmdDescr(PmdName.RatedCurrent, "PMD_AAE171_001_000", "A", PmdValueType.PmdDouble, "operational current / rated value");

            /// <summary>
            /// 40 °C rating, shared key PMD_AAG131_001_000.
            /// </summary>
            public static PmdDescr RatedCurrentAt40C { get; } = new PmdDescr(PmdName.RatedCurrentAt40C, "PMD_AAG131_001_000", "A", PmdValueType.PmdDouble, "operational current / at 40 °C / rated value");

            /// <summary>
            /// 45 °C rating.
            /// </summary>
            public static PmdDescr RatedCurrentAt45C { get; } = new PmdDescr(PmdName.RatedCurrentAt45C, "PMD_ABV992_001_000", "A", PmdValueType.PmdDouble, "operational current / at 45 °C / rated value");

            /// <summary>
            /// 50 °C rating.
            /// </summary>
            public static PmdDescr RatedCurrentAt50C { get; } = new PmdDescr(PmdName.RatedCurrentAt50C, "PMD_AAE351_001_000", "A", PmdValueType.PmdDouble, "operational current / at 50 °C / rated value");

            /// <summary>
            /// 55 °C rating.
            /// </summary>
            public static PmdDescr RatedCurrentAt55C { get; } = new PmdDescr(PmdName.RatedCurrentAt55C, "PMD_AAE751_001_000", "A", PmdValueType.PmdDouble, "operational current / at 55 °C / rated value");

            /// <summary>
            /// 60 °C rating.
            /// </summary>
            public static PmdDescr RatedCurrentAt60C { get; } = new PmdDescr(PmdName.RatedCurrentAt60C, "PMD_AAG004_001_000", "A", PmdValueType.PmdDouble, "operational current / at 60 °C / rated value");

            /// <summary>
            /// 65 °C rating, key PMD_ABV993_001_000, shared with Breaker3RV.
            /// </summary>
            public static PmdDescr RatedCurrentAt65C { get; } = new PmdDescr(PmdName.RatedCurrentAt65C, "PMD_ABV993_001_000", "A", PmdValueType.PmdDouble, "operational current / at 65 °C / rated value");

            /// <summary>
            /// 70 °C rating, key PMD_ABU254_001_000.
            /// </summary>
            public static PmdDescr RatedCurrentAt70C { get; } = new PmdDescr(PmdName.RatedCurrentAt70C, "PMD_ABU254_001_000", "A", PmdValueType.PmdDouble, "operational current / at 70 °C / rated value");

            // ACR739
            public static PmdDescr ResponseFactorSettingIiMax { get; } = new PmdDescr(PmdName.ResponseFactorSettingIiMax, "PMD_ACR739_001_000", "", PmdValueType.PmdDouble, "adjustable response factor setting current (Ii) / for I-tripping / maximum");

            // ACR812
            public static PmdDescr ResponseFactorSettingIiMin { get; } = new PmdDescr(PmdName.ResponseFactorSettingIiMin, "PMD_ACR812_001_000", "", PmdValueType.PmdDouble, "adjustable response factor setting current (Ii) / for I-tripping / minimum");

            /// <summary>
            /// Icu at 240 V from PMD_ABS782_001_000. Together with the 415, 440, 500 and 690 V
            /// entries below, it covers five IEC voltages, a different set from Breaker3RV's 240,
            /// 400, 500 and 690 V.
            /// </summary>
            public static PmdDescr ShortCircuitBreakingCapacityIcuAt240V { get; } = new PmdDescr(PmdName.ShortCircuitBreakingCapacityIcuAt240V, "PMD_ABS782_001_000", "kA", PmdValueType.PmdInt, "breaking capacity maximum short-circuit current (Icu) / at 240 V / rated value");

            /// <summary>
            /// Icu at 415 V, key PMD_AAF317_001_000.
            /// </summary>
            public static PmdDescr ShortCircuitBreakingCapacityIcuAt415V { get; } = new PmdDescr(PmdName.ShortCircuitBreakingCapacityIcuAt415V, "PMD_AAF317_001_000", "kA", PmdValueType.PmdInt, "breaking capacity maximum short-circuit current (Icu) / at 415 V / rated value");

            /// <summary>
            /// Icu at 440 V, key PMD_ABS785_001_000.
            /// </summary>
            public static PmdDescr ShortCircuitBreakingCapacityIcuAt440V { get; } = new PmdDescr(PmdName.ShortCircuitBreakingCapacityIcuAt440V, "PMD_ABS785_001_000", "kA", PmdValueType.PmdInt, "breaking capacity maximum short-circuit current (Icu) / at 440 V / rated value");

            /// <summary>
            /// Icu at 500 V, key PMD_AAE766_001_000.
            /// </summary>
            public static PmdDescr ShortCircuitBreakingCapacityIcuAt500V { get; } = new PmdDescr(PmdName.ShortCircuitBreakingCapacityIcuAt500V, "PMD_AAE766_001_000", "kA", PmdValueType.PmdInt, "breaking capacity maximum short-circuit current (Icu) / at 500 V / rated value");

            /// <summary>
            /// Icu at 690 V, key PMD_AAF996_001_000.
            /// </summary>
            public static PmdDescr ShortCircuitBreakingCapacityIcuAt690V { get; } = new PmdDescr(PmdName.ShortCircuitBreakingCapacityIcuAt690V, "PMD_AAF996_001_000", "kA", PmdValueType.PmdInt, "breaking capacity maximum short-circuit current (Icu) / at 690 V / rated value");

            /// <summary>
            /// UL 489 breaking capacity at 240 V, key PMD_ACK102_001_000. The UL keys in this group
            /// run PMD_ACK102, 104, 105 and 106.
            /// </summary>
            public static PmdDescr ShortCircuitBreakingCapacityUlAt240V { get; } = new PmdDescr(PmdName.ShortCircuitBreakingCapacityUlAt240V, "PMD_ACK102_001_000", "kA", PmdValueType.PmdInt, "breaking capacity current / at AC / at 240 V / according to UL 489 / rated value");

            /// <summary>
            /// UL capacity at 480 V, key PMD_ACK104_001_000.
            /// </summary>
            public static PmdDescr ShortCircuitBreakingCapacityUlAt480V { get; } = new PmdDescr(PmdName.ShortCircuitBreakingCapacityUlAt480V, "PMD_ACK104_001_000", "kA", PmdValueType.PmdInt, "breaking capacity current / at AC / at 480 V / according to UL 489 / rated value");

            /// <summary>
            /// UL capacity at 600Y/347 V, key PMD_ACK105_001_000.
            /// </summary>
            public static PmdDescr ShortCircuitBreakingCapacityUlAt600Y347V { get; } = new PmdDescr(PmdName.ShortCircuitBreakingCapacityUlAt600Y347V, "PMD_ACK105_001_000", "kA", PmdValueType.PmdInt, "breaking capacity current / at AC / at 600 Y/347 V / according to UL 489 / rated value");

            /// <summary>
            /// UL capacity at 600 V, key PMD_ACK106_001_000.
            /// </summary>
            public static PmdDescr ShortCircuitBreakingCapacityUlAt600V { get; } = new PmdDescr(PmdName.ShortCircuitBreakingCapacityUlAt600V, "PMD_ACK106_001_000", "kA", PmdValueType.PmdInt, "breaking capacity current / at AC / at 600 V / according to UL 489 / rated value");

            /// <summary>
            /// Short text as a string.
            /// </summary>
            public static PmdDescr ShortTextDe { get; } = new PmdDescr(PmdName.ShortTextDe, "PMD_ACJ987_001_000", "", PmdValueType.PmdString, "short text (abstract) / with 80 characters / maximum");

            /// <summary>
            /// Trip unit design, parsed into TripUnit3VA.
            /// </summary>
            public static PmdDescr TripUnit { get; } = new PmdDescr(PmdName.TripUnit, "PMD_AAA908_001_000", "", PmdValueType.PmdEnum, TripUnit3VA.None, PmdToEnum.GetTripUnit3VA, "design of the overcurrent release");

            /// <summary>
            /// Trip unit protection function, parsed into TripUnitFunction3VA, separate from the
            /// design above.
            /// </summary>
            public static PmdDescr TripUnitFunction { get; } = new PmdDescr(PmdName.TripUnitFunction, "PMD_AAA340_001_000", "", PmdValueType.PmdEnum, TripUnitFunction3VA.None, PmdToEnum.GetTripUnitFunction3VA, "protection function of the overcurrent release");

            /// <summary>
            /// Available Ii settings as one plain string, key PMD_ACR617_001_000, while the Ii
            /// minimum and maximum factors above are doubles.
            /// </summary>
            public static PmdDescr ValuesSettingIi { get; } = new PmdDescr(PmdName.ValuesSettingIi, "PMD_ACR617_001_000", "", PmdValueType.PmdString, "set values setting current (Ii) / for I-tripping");

            /// <summary>
            /// AC operating voltage as PmdInt from PMD_AAF808_001_000, the key Switch3LD declares
            /// as PmdDouble.
            /// </summary>
            public static PmdDescr VoltageAC { get; } = new PmdDescr(PmdName.VoltageAC, "PMD_AAF808_001_000", "V", PmdValueType.PmdInt, "operating voltage / at AC / rated value");

            /// <summary>
            /// Adjusting knob flag as PmdBool.
            /// </summary>
            public static PmdDescr WithAdjustingKnob { get; } = new PmdDescr(PmdName.WithAdjustingKnob, "PMD_ACR660_001_000", "", PmdValueType.PmdBool, "product component / adjusting knob");

            /// <summary>
            /// Communication function flag.
            /// </summary>
            public static PmdDescr WithCommunication { get; } = new PmdDescr(PmdName.WithCommunication, "PMD_AAD292_001_000", "", PmdValueType.PmdBool, "product function / communication function");

            /// <summary>
            /// Display flag.
            /// </summary>
            public static PmdDescr WithDisplay { get; } = new PmdDescr(PmdName.WithDisplay, "PMD_AAD077_001_000", "", PmdValueType.PmdBool, "product component / display");

            /// <summary>
            /// Metering flag, key PMD_ABM815_001_000.
            /// </summary>
            public static PmdDescr WithMetering { get; } = new PmdDescr(PmdName.WithMetering, "PMD_ABM815_001_000", "", PmdValueType.PmdBool, "product function / other measurement function");

            /// <summary>
            /// Lower tolerance band curve as a string, shared key PMD_ACR526_001_000.
            /// </summary>
            public static PmdDescr TrippingCurveLowerToleranceCurveFileName { get; } = new PmdDescr(PmdName.TrippingCurveLowerToleranceCurveFileName, "PMD_ACR526_001_000", "", PmdValueType.PmdString, "tripping characteristic / of the lower tolerance band");

            /// <summary>
            /// Upper tolerance band curve, shared key PMD_ACR564_001_000.
            /// </summary>
            public static PmdDescr TrippingCurveUpperToleranceCurveFileName { get; } = new PmdDescr(PmdName.TrippingCurveUpperToleranceCurveFileName, "PMD_ACR564_001_000", "", PmdValueType.PmdString, "tripping characteristic / of the upper tolerance band");

            /// <summary>
            /// Let-through energy curve at 240 V as a string, key PMD_ACR629_001_000. There is one
            /// descriptor per voltage, 240, 415, 440, 500 and 690 V, matching the voltages of the
            /// Icu entries above.
            /// </summary>
            public static PmdDescr LetThroughEnergyCurveAt240VFileName { get; } = new PmdDescr(PmdName.LetThroughEnergyCurveAt240VFileName, "PMD_ACR629_001_000", "", PmdValueType.PmdString, "let-through energy characteristic / at 240 V");

            /// <summary>
            /// 415 V curve, key PMD_ACR630_001_000.
            /// </summary>
            public static PmdDescr LetThroughEnergyCurveAt415VFileName { get; } = new PmdDescr(PmdName.LetThroughEnergyCurveAt415VFileName, "PMD_ACR630_001_000", "", PmdValueType.PmdString, "let-through energy characteristic / at 415 V");

            /// <summary>
            /// 440 V curve, key PMD_ACR631_001_000.
            /// </summary>
            public static PmdDescr LetThroughEnergyCurveAt440VFileName { get; } = new PmdDescr(PmdName.LetThroughEnergyCurveAt440VFileName, "PMD_ACR631_001_000", "", PmdValueType.PmdString, "let-through energy characteristic / at 440 V");

            /// <summary>
            /// 500 V curve, key PMD_ACR632_001_000.
            /// </summary>
            public static PmdDescr LetThroughEnergyCurveAt500VFileName { get; } = new PmdDescr(PmdName.LetThroughEnergyCurveAt500VFileName, "PMD_ACR632_001_000", "", PmdValueType.PmdString, "let-through energy characteristic / at 500 V");

            /// <summary>
            /// 690 V curve from PMD_ACR557_001_000, outside the PMD_ACR629 to PMD_ACR632 run of the
            /// other four.
            /// </summary>
            public static PmdDescr LetThroughEnergyCurveAt690VFileName { get; } = new PmdDescr(PmdName.LetThroughEnergyCurveAt690VFileName, "PMD_ACR557_001_000", "", PmdValueType.PmdString, "let-through energy characteristic / at 690 V");

            /// <summary>
            /// Temperature maximum, shared key.
            /// </summary>
            public static PmdDescr AmbientTemperatureMax { get; } = new PmdDescr(PmdName.AmbientTemperatureMax, "PMD_ABJ550_001_000", "°C", PmdValueType.PmdInt, "ambient temperature / during operation / maximum");

            /// <summary>
            /// Temperature minimum, shared key.
            /// </summary>
            public static PmdDescr AmbientTemperatureMin { get; } = new PmdDescr(PmdName.AmbientTemperatureMin, "PMD_ABJ549_001_000", "°C", PmdValueType.PmdInt, "ambient temperature / during operation / minimum");
        }

        /// <summary>
        /// Descriptors that combine a residual current type and a tripping fault current with
        /// breaker-like ratings: temperature range, factor, poles, variant, temperature-rated
        /// currents, breaking capacities, characteristics, voltage, neutral switching and width.
        /// Several entries share key, type and enum with Breaker5SY.
        /// </summary>
        public static class Rcbo5SU
        // RCBO 5SU
        {
            /// <summary>
            /// Temperature maximum, shared key.
            /// </summary>
            public static PmdDescr AmbientTemperatureMax { get; } = new PmdDescr(PmdName.AmbientTemperatureMax, "PMD_ABJ550_001_000", "°C", PmdValueType.PmdInt, "ambient temperature / during operation / maximum");

            /// <summary>
            /// Temperature minimum, shared key.
            /// </summary>
            public static PmdDescr AmbientTemperatureMin { get; } = new PmdDescr(PmdName.AmbientTemperatureMin, "PMD_ABJ549_001_000", "°C", PmdValueType.PmdInt, "ambient temperature / during operation / minimum");

            /// <summary>
            /// Factor with an empty unit string, key PMD_ACR690_001_000, shared with Fuse3NA.
            /// </summary>
            public static PmdDescr FactorI2 { get; } = new PmdDescr(PmdName.FactorI2, "PMD_ACR690_001_000", "", PmdValueType.PmdDouble, "factor tripping rule / for test current");

            /// <summary>
            /// Pole count under the shared key PMD_AAB006_001_000.
            /// </summary>
            public static PmdDescr NumberOfPoles { get; } = new PmdDescr(PmdName.NumberOfPoles, "PMD_AAB006_001_000", "", PmdValueType.PmdInt, "number of poles");

            /// <summary>
            /// Pole design, parsed into Poles with OnePlusNeutral as the enum argument, key
            /// PMD_ACC471_001_000. It sits beside the integer pole count above.
            /// </summary>
            public static PmdDescr PoleDesign { get; } = new PmdDescr(PmdName.PoleDesign, "PMD_ACC471_001_000", "", PmdValueType.PmdEnum, Poles.OnePlusNeutral, PmdToEnum.GetPoles, "design of pole");

            /// <summary>
            /// Product variant, parsed into ProductVariantRcbo. Its PmdName is ProductVariantRcbo
            /// while the property is named ProductVariant, so a search by PmdName must use the
            /// longer name.
            /// </summary>
            public static PmdDescr ProductVariant { get; } = new PmdDescr(PmdName.ProductVariantRcbo, "PMD_AAA811_001_000", "", PmdValueType.PmdEnum, ProductVariantRcbo.None, PmdToEnum.GetProductVariantRcbo, "product variations");

            /// <summary>
            /// Rated current from PMD_AAG285_001_000.
            /// </summary>
            public static PmdDescr RatedCurrent { get; } = new PmdDescr(PmdName.RatedCurrent, "PMD_AAG285_001_000", "A", PmdValueType.PmdDouble, "operational current / at AC / rated value");

            /// <summary>
            /// 30 °C rating, key PMD_ACR817_001_000, shared with Fuse3NA.
            /// </summary>
            public static PmdDescr RatedCurrentAt30C { get; } = new PmdDescr(PmdName.RatedCurrentAt30C, "PMD_ACR817_001_000", "A", PmdValueType.PmdDouble, "operational current / at 30 °C / rated value");

            /// <summary>
            /// 40 °C rating.
            /// </summary>
            public static PmdDescr RatedCurrentAt40C { get; } = new PmdDescr(PmdName.RatedCurrentAt40C, "PMD_AAG131_001_000", "A", PmdValueType.PmdDouble, "operational current / at 40 °C / rated value");

            /// <summary>
            /// 45 °C rating.
            /// </summary>
            public static PmdDescr RatedCurrentAt45C { get; } = new PmdDescr(PmdName.RatedCurrentAt45C, "PMD_ABV992_001_000", "A", PmdValueType.PmdDouble, "operational current / at 45 °C / rated value");

            /// <summary>
            /// 50 °C rating.
            /// </summary>
            public static PmdDescr RatedCurrentAt50C { get; } = new PmdDescr(PmdName.RatedCurrentAt50C, "PMD_AAE351_001_000", "A", PmdValueType.PmdDouble, "operational current / at 50 °C / rated value");

            /// <summary>
            /// 55 °C rating.
            /// </summary>
            public static PmdDescr RatedCurrentAt55C { get; } = new PmdDescr(PmdName.RatedCurrentAt55C, "PMD_AAE751_001_000", "A", PmdValueType.PmdDouble, "operational current / at 55 °C / rated value");

            /// <summary>
            /// 60 °C rating, the top of this group's series.
            /// </summary>
            public static PmdDescr RatedCurrentAt60C { get; } = new PmdDescr(PmdName.RatedCurrentAt60C, "PMD_AAG004_001_000", "A", PmdValueType.PmdDouble, "operational current / at 60 °C / rated value");

            /// <summary>
            /// Residual current type, parsed into ResidualCurrentTypeRcbo with AC as the enum
            /// argument, key PMD_AAA040_001_000.
            /// </summary>
            public static PmdDescr ResidualCurrentType { get; } = new PmdDescr(PmdName.ResidualCurrentType, "PMD_AAA040_001_000", "", PmdValueType.PmdEnum, ResidualCurrentTypeRcbo.AC, PmdToEnum.GetResidualCurrentTypeRcbo, "residual current type");

            /// <summary>
            /// Icn under EN 60898 in kA, key PMD_AAF310_001_000, shared with Breaker5SY.
            /// </summary>
            public static PmdDescr ShortCircuitBreakingCapacityIcnEn60898 { get; } = new PmdDescr(PmdName.ShortCircuitBreakingCapacityIcnEn60898, "PMD_AAF310_001_000", "kA", PmdValueType.PmdInt, "switching capacity current / according to EN 60898 / rated value");

            /// <summary>
            /// Icu under IEC 60947-2, key PMD_AAE917_001_000. The two standards give two separate
            /// capacity descriptors.
            /// </summary>
            public static PmdDescr ShortCircuitBreakingCapacityIcuIec60947 { get; } = new PmdDescr(PmdName.ShortCircuitBreakingCapacityIcuIec60947, "PMD_AAE917_001_000", "kA", PmdValueType.PmdInt, "switching capacity current / according to IEC 60947-2 / rated value");

            /// <summary>
            /// Short text as a string.
            /// </summary>
            public static PmdDescr ShortTextDe { get; } = new PmdDescr(PmdName.ShortTextDe, "PMD_ACJ987_001_000", "", PmdValueType.PmdString, "short text (abstract) / with 80 characters / maximum");

            /// <summary>
            /// Switch-off characteristic, parsed into SwitchOffCharactersticRcbo. The PmdName is
            /// SwitchOffCharacteristicRcbo while the enum and converter are spelled Characterstic,
            /// so each name must be copied as written when searching.
            /// </summary>
            public static PmdDescr SwitchOffCharacteristic { get; } = new PmdDescr(PmdName.SwitchOffCharacteristicRcbo, "PMD_ACP434_001_000", "", PmdValueType.PmdEnum, SwitchOffCharactersticRcbo.None, PmdToEnum.GetSwitchOffCharactersticRcbo, "switch-off characteristic");

            /// <summary>
            /// Rated tripping fault current in mA, as a double. Set beside the A-valued currents,
            /// 30 mA here is 0.03 A.
            /// </summary>
            public static PmdDescr TripFaultCurrent { get; } = new PmdDescr(PmdName.TripFaultCurrent, "PMD_AAB580_001_000", "mA", PmdValueType.PmdDouble, "tripping fault current / rated value");

            /// <summary>
            /// Tripping characteristic, parsed into TrippingCharacteristicClass with A as the enum
            /// argument, key PMD_AAA478_001_000, shared with Breaker5SY.
            /// </summary>
            public static PmdDescr TrippingCharacteristic { get; } = new PmdDescr(PmdName.TrippingCharacteristic, "PMD_AAA478_001_000", "", PmdValueType.PmdEnum, TrippingCharacteristicClass.A, PmdToEnum.GetTrippingCharacteristicClass, "tripping characteristic class");

            /// <summary>
            /// Supply voltage as PmdInt from PMD_AAF590_001_000.
            /// </summary>
            public static PmdDescr VoltageAC { get; } = new PmdDescr(PmdName.VoltageAC, "PMD_AAF590_001_000", "V", PmdValueType.PmdInt, "supply voltage / at AC / rated value");

            /// <summary>
            /// Neutral conductor switching as PmdBool, key PMD_AAB868_001_000.
            /// </summary>
            public static PmdDescr WithSwitchingNeutralConductor { get; } = new PmdDescr(PmdName.WithSwitchingNeutralConductor, "PMD_AAB868_001_000", "", PmdValueType.PmdBool, "product component / neutral conductor switching");

            /// <summary>
            /// Width in mm as PmdInt, key PMD_ABJ184_001_000. Its description is in German, while
            /// the other descriptions in this group are in English.
            /// </summary>
            public static PmdDescr Width { get; } = new PmdDescr(PmdName.Width, "PMD_ABJ184_001_000", "mm", PmdValueType.PmdInt, "Breite");
        }

        /// <summary>
        /// Descriptors of a breaker family: temperature-rated currents from 35 to 60 °C, three
        /// breaking capacities under different standards, single- and multi-phase voltages,
        /// characteristic and pole design, and string-valued curves. Its curve keys match
        /// Fuse3NA's.
        /// </summary>
        public static class Breaker5SY
        // Breaker 5SY
        {
            /// <summary>
            /// Pole count under the shared key.
            /// </summary>
            public static PmdDescr NumberOfPoles { get; } = new PmdDescr(PmdName.NumberOfPoles, "PMD_AAB006_001_000", "", PmdValueType.PmdInt, "number of poles");

            /// <summary>
            /// Rated current from PMD_AAG285_001_000.
            /// </summary>
            public static PmdDescr RatedCurrent { get; } = new PmdDescr(PmdName.RatedCurrent, "PMD_AAG285_001_000", "A", PmdValueType.PmdDouble, "operational current / at AC / rated value");

            /// <summary>
            /// 35 °C rating, key PMD_ABX817_001_000. No other group declares RatedCurrentAt35C, and
            /// this group has no 30 °C entry.
            /// </summary>
            public static PmdDescr RatedCurrentAt35C { get; } = new PmdDescr(PmdName.RatedCurrentAt35C, "PMD_ABX817_001_000", "A", PmdValueType.PmdDouble, "operational current / at 35 °C / rated value");

            /// <summary>
            /// 40 °C rating.
            /// </summary>
            public static PmdDescr RatedCurrentAt40C { get; } = new PmdDescr(PmdName.RatedCurrentAt40C, "PMD_AAG131_001_000", "A", PmdValueType.PmdDouble, "operational current / at 40 °C / rated value");

            /// <summary>
            /// 45 °C rating.
            /// </summary>
            public static PmdDescr RatedCurrentAt45C { get; } = new PmdDescr(PmdName.RatedCurrentAt45C, "PMD_ABV992_001_000", "A", PmdValueType.PmdDouble, "operational current / at 45 °C / rated value");

            /// <summary>
            /// 50 °C rating.
            /// </summary>
            public static PmdDescr RatedCurrentAt50C { get; } = new PmdDescr(PmdName.RatedCurrentAt50C, "PMD_AAE351_001_000", "A", PmdValueType.PmdDouble, "operational current / at 50 °C / rated value");

            /// <summary>
            /// 55 °C rating.
            /// </summary>
            public static PmdDescr RatedCurrentAt55C { get; } = new PmdDescr(PmdName.RatedCurrentAt55C, "PMD_AAE751_001_000", "A", PmdValueType.PmdDouble, "operational current / at 55 °C / rated value");

            /// <summary>
            /// 60 °C rating.
            /// </summary>
            public static PmdDescr RatedCurrentAt60C { get; } = new PmdDescr(PmdName.RatedCurrentAt60C, "PMD_AAG004_001_000", "A", PmdValueType.PmdDouble, "operational current / at 60 °C / rated value");

            /// <summary>
            /// Icu under IEC 60947-2, key PMD_AAE917_001_000.
            /// </summary>
            public static PmdDescr ShortCircuitBreakingCapacityIcuIec60947 { get; } = new PmdDescr(PmdName.ShortCircuitBreakingCapacityIcuIec60947, "PMD_AAE917_001_000", "kA", PmdValueType.PmdInt, "switching capacity current / according to IEC 60947-2 / rated value");

            /// <summary>
            /// Icn under EN 60898, key PMD_AAF310_001_000.
            /// </summary>
            public static PmdDescr ShortCircuitBreakingCapacityIcnEn60898 { get; } = new PmdDescr(PmdName.ShortCircuitBreakingCapacityIcnEn60898, "PMD_AAF310_001_000", "kA", PmdValueType.PmdInt, "switching capacity current / according to EN 60898 / rated value");

            /// <summary>
            /// UL 1077 breaking capacity in kA, key PMD_ABV146_001_000, a third capacity beside the
            /// two above.
            /// </summary>
            public static PmdDescr ShortCircuitBreakingCapacityUl { get; } = new PmdDescr(PmdName.ShortCircuitBreakingCapacityUl, "PMD_ABV146_001_000", "kA", PmdValueType.PmdInt, "breaking capacity short-circuit current (Icn) / at AC / according to UL 1077 and CSA C22.2 No.235");

            /// <summary>
            /// Temperature maximum, shared key.
            /// </summary>
            public static PmdDescr AmbientTemperatureMax { get; } = new PmdDescr(PmdName.AmbientTemperatureMax, "PMD_ABJ550_001_000", "°C", PmdValueType.PmdInt, "ambient temperature / during operation / maximum");

            /// <summary>
            /// Temperature minimum, shared key.
            /// </summary>
            public static PmdDescr AmbientTemperatureMin { get; } = new PmdDescr(PmdName.AmbientTemperatureMin, "PMD_ABJ549_001_000", "°C", PmdValueType.PmdInt, "ambient temperature / during operation / minimum");

            /// <summary>
            /// Supply voltage from PMD_AAF590_001_000. The single- and multi-phase voltages below
            /// are separate descriptors.
            /// </summary>
            public static PmdDescr VoltageAC { get; } = new PmdDescr(PmdName.VoltageAC, "PMD_AAF590_001_000", "V", PmdValueType.PmdInt, "supply voltage / at AC / rated value");

            /// <summary>
            /// Single-phase supply voltage as PmdInt; the multi-phase counterpart follows.
            /// </summary>
            public static PmdDescr VoltageOnePhaseAC { get; } = new PmdDescr(PmdName.VoltageOnePhaseAC, "PMD_ABV156_001_000", "V", PmdValueType.PmdInt, "supply voltage / with single-phase operation / at AC / rated value");
            // PMD_ABV156_001_000
            // Versorgungsspannung / bei einphasigem Betrieb / bei AC / Bemessungswert

            public static PmdDescr VoltageMultiPhaseAC { get; } = new PmdDescr(PmdName.VoltageMultiPhaseAC, "PMD_ABV157_001_000", "V", PmdValueType.PmdInt, "supply voltage / with multi-phase operation / at AC / rated value");
            // PMD_ABV157_001_000
            // Versorgungsspannung / bei mehrphasigem Betrieb / bei AC / Bemessungswert

            public static PmdDescr TrippingCharacteristic { get; } = new PmdDescr(PmdName.TrippingCharacteristic, "PMD_AAA478_001_000", "", PmdValueType.PmdEnum, TrippingCharacteristicClass.A, PmdToEnum.GetTrippingCharacteristicClass, "tripping characteristic class");

            /// <summary>
            /// Pole design, parsed into Poles with the same key, enum and converter as Rcbo5SU.
            /// </summary>
            public static PmdDescr PoleDesign { get; } = new PmdDescr(PmdName.PoleDesign, "PMD_ACC471_001_000", "", PmdValueType.PmdEnum, Poles.OnePlusNeutral, PmdToEnum.GetPoles, "design of pole");

            /// <summary>
            /// Neutral conductor switching as PmdBool.
            /// </summary>
            public static PmdDescr WithSwitchingNeutralConductor { get; } = new PmdDescr(PmdName.WithSwitchingNeutralConductor, "PMD_AAB868_001_000", "", PmdValueType.PmdBool, "product component / neutral conductor switching");

            /// <summary>
            /// Short text as a string.
            /// </summary>
            public static PmdDescr ShortTextDe { get; } = new PmdDescr(PmdName.ShortTextDe, "PMD_ACJ987_001_000", "", PmdValueType.PmdString, "short text (abstract) / with 80 characters / maximum");

            /// <summary>
            /// Lower tolerance band curve, key PMD_ACR526_001_000.
            /// </summary>
            public static PmdDescr TrippingCurveLowerToleranceCurveFileName { get; } = new PmdDescr(PmdName.TrippingCurveLowerToleranceCurveFileName, "PMD_ACR526_001_000", "", PmdValueType.PmdString, "tripping characteristic / of the lower tolerance band");

            /// <summary>
            /// Upper tolerance band curve, key PMD_ACR564_001_000.
            /// </summary>
            public static PmdDescr TrippingCurveUpperToleranceCurveFileName { get; } = new PmdDescr(PmdName.TrippingCurveUpperToleranceCurveFileName, "PMD_ACR564_001_000", "", PmdValueType.PmdString, "tripping characteristic / of the upper tolerance band");

            /// <summary>
            /// Let-through energy curve, key PMD_ACR527_001_000, shared with Fuse3NA.
            /// </summary>
            public static PmdDescr LetThroughEnergyCurveFileName { get; } = new PmdDescr(PmdName.LetThroughEnergyCurveFileName, "PMD_ACR527_001_000", "", PmdValueType.PmdString, "let-through energy characteristic");

            /// <summary>
            /// Let-through current curve, key PMD_ACR613_001_000, shared with Fuse3NA.
            /// </summary>
            public static PmdDescr LetThroughCurrentCurveFileName { get; } = new PmdDescr(PmdName.LetThroughCurrentCurveFileName, "PMD_ACR613_001_000", "", PmdValueType.PmdString, "let-through current characteristic");
        }

        /// <summary>
        /// Nine string descriptors whose keys, PMD_CPD_INTERNAL_0_001 to _009, follow a numbered
        /// scheme rather than the catalogue code format, with German descriptions. Every entry
        /// passes the trailing string "_PowerSupplyControlDevices", so they form a separate set
        /// from the device groups above.
        /// </summary>
        public static class CpdPowerSupply
        // Sitop 
        {
            /// <summary>
            /// First entry, key suffix 001. It and the next entry differ only by the index 1 or 2
            /// in the name and description.
            /// </summary>
            public static PmdDescr SitopProtDevIec_1 { get; } = new PmdDescr(PmdName.SitopProtDevIec_1, "PMD_CPD_INTERNAL_0_001", "", PmdValueType.PmdString, "bevorzugte Absicherung IEC1", "_PowerSupplyControlDevices");

            /// <summary>
            /// Second indexed entry, key suffix 002.
            /// </summary>
            public static PmdDescr SitopProtDevIec_2 { get; } = new PmdDescr(PmdName.SitopProtDevIec_2, "PMD_CPD_INTERNAL_0_002", "", PmdValueType.PmdString, "bevorzugte Absicherung IEC2", "_PowerSupplyControlDevices");

            /// <summary>
            /// Entry for 1+N/3+N, key suffix 003.
            /// </summary>
            public static PmdDescr SitopProtDevIec1N3N { get; } = new PmdDescr(PmdName.SitopProtDevIec1N3N, "PMD_CPD_INTERNAL_0_003", "", PmdValueType.PmdString, "bevorzugte Absicherung IEC 1+N/3+N", "_PowerSupplyControlDevices");

            /// <summary>
            /// Single-phase 230 V entry, key suffix 004.
            /// </summary>
            public static PmdDescr SitopProtDevIec1Ph230V { get; } = new PmdDescr(PmdName.SitopProtDevIec1Ph230V, "PMD_CPD_INTERNAL_0_004", "", PmdValueType.PmdString, "bevorzugte Absicherung IEC 1phasig 230V", "_PowerSupplyControlDevices");

            /// <summary>
            /// Single-phase UL entry, key suffix 005.
            /// </summary>
            public static PmdDescr SitopProtDevUl1Ph { get; } = new PmdDescr(PmdName.SitopProtDevUl1Ph, "PMD_CPD_INTERNAL_0_005", "", PmdValueType.PmdString, "bevorzugte Absicherung UL 1phasig", "_PowerSupplyControlDevices");

            /// <summary>
            /// First of the 400 V entries for one to three phases, key suffix 006.
            /// </summary>
            public static PmdDescr SitopProtDevIec123Ph400V_1 { get; } = new PmdDescr(PmdName.SitopProtDevIec123Ph400V_1, "PMD_CPD_INTERNAL_0_006", "", PmdValueType.PmdString, "bevorzugte Absicherung IEC1 1-/2-/3-phasig 400V", "_PowerSupplyControlDevices");

            /// <summary>
            /// Second 400 V entry, key suffix 007. Its description marks it as alternative rather
            /// than preferred.
            /// </summary>
            public static PmdDescr SitopProtDevIec123Ph400V_2 { get; } = new PmdDescr(PmdName.SitopProtDevIec123Ph400V_2, "PMD_CPD_INTERNAL_0_007", "", PmdValueType.PmdString, "alternative Absicherung IEC2 1-/2-/3-phasig 400V", "_PowerSupplyControlDevices");

            /// <summary>
            /// Two- and three-phase 400 V entry, key suffix 008.
            /// </summary>
            public static PmdDescr SitopProtDevIec23Ph400V { get; } = new PmdDescr(PmdName.SitopProtDevIec23Ph400V, "PMD_CPD_INTERNAL_0_008", "", PmdValueType.PmdString, "bevorzugte Absicherung IEC2 2-/3-phasig 400V", "_PowerSupplyControlDevices");

            /// <summary>
            /// UL 480Y/277V entry for two and three phases, key suffix 009, the last of the
            /// numbered keys.
            /// </summary>
            public static PmdDescr SitopProtDevUl23Ph480Y277V { get; } = new PmdDescr(PmdName.SitopProtDevUl23Ph480Y277V, "PMD_CPD_INTERNAL_0_009", "", PmdValueType.PmdString, "bevorzugte Absicherung UL 2-/3-phasig 480Y/277V", "_PowerSupplyControlDevices");
        }

        /// <summary>
        /// Descriptors of a starter family: temperature-rated currents from 40 to 60 °C, overload
        /// setting range, maximum starting current, Icu at 400 and 500 V, product designation, SIL,
        /// voltage range, environmental limits and short text. Its entries pass no trailing group
        /// string.
        /// </summary>
        public static class StarterET200SP
        // Dalrilin Innovations
        {
            /// <summary>
            /// 40 °C rating, shared key.
            /// </summary>
            public static PmdDescr RatedCurrentAt40C { get; } = new PmdDescr(PmdName.RatedCurrentAt40C, "PMD_AAG131_001_000", "A", PmdValueType.PmdDouble, "operational current / at 40 °C / rated value");

            /// <summary>
            /// 45 °C rating.
            /// </summary>
            public static PmdDescr RatedCurrentAt45C { get; } = new PmdDescr(PmdName.RatedCurrentAt45C, "PMD_ABV992_001_000", "A", PmdValueType.PmdDouble, "operational current / at 45 °C / rated value");

            /// <summary>
            /// 50 °C rating.
            /// </summary>
            public static PmdDescr RatedCurrentAt50C { get; } = new PmdDescr(PmdName.RatedCurrentAt50C, "PMD_AAE351_001_000", "A", PmdValueType.PmdDouble, "operational current / at 50 °C / rated value");

            /// <summary>
            /// 55 °C rating.
            /// </summary>
            public static PmdDescr RatedCurrentAt55C { get; } = new PmdDescr(PmdName.RatedCurrentAt55C, "PMD_AAE751_001_000", "A", PmdValueType.PmdDouble, "operational current / at 55 °C / rated value");

            /// <summary>
            /// 60 °C rating.
            /// </summary>
            public static PmdDescr RatedCurrentAt60C { get; } = new PmdDescr(PmdName.RatedCurrentAt60C, "PMD_AAG004_001_000", "A", PmdValueType.PmdDouble, "operational current / at 60 °C / rated value");

            /// <summary>
            /// Overload setting minimum, key PMD_AAE928_001_000.
            /// </summary>
            public static PmdDescr OverloadCurrentMin { get; } = new PmdDescr(PmdName.OverloadCurrentMin, "PMD_AAE928_001_000", "A", PmdValueType.PmdDouble, "adjustable current response value current / of the current-dependent overload release / initial value");

            /// <summary>
            /// Overload setting maximum, key PMD_AAG160_001_000.
            /// </summary>
            public static PmdDescr OverloadCurrentMax { get; } = new PmdDescr(PmdName.OverloadCurrentMax, "PMD_AAG160_001_000", "A", PmdValueType.PmdDouble, "adjustable current response value current / of the current-dependent overload release / full-scale value");

            /// <summary>
            /// Maximum starting current in A, key PMD_ACK709_001_000, declared in this group only.
            /// </summary>
            public static PmdDescr MaximumStartingAmpacity { get; } = new PmdDescr(PmdName.MaximumStartingAmpacity, "PMD_ACK709_001_000", "A", PmdValueType.PmdDouble, "ampacity / when starting / maximum");

            /// <summary>
            /// Icu at 400 V from PMD_AAF904_001_000, not Breaker3RV's PMD_ABQ353_001_000.
            /// </summary>
            public static PmdDescr ShortCircuitBreakingCapacityIcuAt400V { get; } = new PmdDescr(PmdName.ShortCircuitBreakingCapacityIcuAt400V, "PMD_AAF904_001_000", "kA", PmdValueType.PmdInt, "breaking capacity maximum short-circuit current (Icu) / at 400 V / rated value");

            /// <summary>
            /// Icu at 500 V from PMD_AAE766_001_000, as in Breaker3VA.
            /// </summary>
            public static PmdDescr ShortCircuitBreakingCapacityIcuAt500V { get; } = new PmdDescr(PmdName.ShortCircuitBreakingCapacityIcuAt500V, "PMD_AAE766_001_000", "kA", PmdValueType.PmdInt, "breaking capacity maximum short-circuit current (Icu) / at 500 V / rated value");

            /// <summary>
            /// Product designation, parsed into ProductDesignationStarter, key PMD_ABJ175_001_000.
            /// </summary>
            public static PmdDescr ProductDesignation { get; } = new PmdDescr(PmdName.ProductDesignation, "PMD_ABJ175_001_000", "", PmdValueType.PmdEnum, ProductDesignationStarter.None, PmdToEnum.GetProductDesignationStarter, "product designation");

            /// <summary>
            /// Safety integrity level as a plain string, key PMD_AAD948_001_000.
            /// </summary>
            public static PmdDescr SafetyIntegrityLevel { get; } = new PmdDescr(PmdName.SafetyIntegrityLevel, "PMD_AAD948_001_000", "", PmdValueType.PmdString, "Safety Integrity Level (SIL) / according to IEC 61508");

            /// <summary>
            /// Minimum rated operating voltage under PmdName.VoltageMin, key PMD_AAE982_001_000. A
            /// later group's VoltageMin property binds PmdName.MinVoltage instead.
            /// </summary>
            public static PmdDescr VoltageMin { get; } = new PmdDescr(PmdName.VoltageMin, "PMD_AAE982_001_000", "V", PmdValueType.PmdInt, "operating voltage / rated value / minimum");

            /// <summary>
            /// Maximum rated operating voltage, key PMD_AAE571_001_000. The two bound a range, for
            /// example 48 to 500 V.
            /// </summary>
            public static PmdDescr VoltageMax { get; } = new PmdDescr(PmdName.VoltageMax, "PMD_AAE571_001_000", "V", PmdValueType.PmdInt, "operating voltage / rated value / maximum");

            /// <summary>
            /// Temperature maximum, shared key.
            /// </summary>
            public static PmdDescr AmbientTemperatureMax { get; } = new PmdDescr(PmdName.AmbientTemperatureMax, "PMD_ABJ550_001_000", "°C", PmdValueType.PmdInt, "ambient temperature / during operation / maximum");

            /// <summary>
            /// Temperature minimum, shared key.
            /// </summary>
            public static PmdDescr AmbientTemperatureMin { get; } = new PmdDescr(PmdName.AmbientTemperatureMin, "PMD_ABJ549_001_000", "°C", PmdValueType.PmdInt, "ambient temperature / during operation / minimum");

            /// <summary>
            /// Altitude, shared key PMD_ABJ888_001_000.
            /// </summary>
            public static PmdDescr InstallationAltitudeMax { get; } = new PmdDescr(PmdName.InstallationAltitudeMax, "PMD_ABJ888_001_000", "", PmdValueType.PmdInt, "installation altitude / at height above sea level / maximum");

            /// <summary>
            /// Short text as a string.
            /// </summary>
            public static PmdDescr ShortTextDe { get; } = new PmdDescr(PmdName.ShortTextDe, "PMD_ACJ987_001_000", "", PmdValueType.PmdString, "short text (abstract) / with 80 characters / maximum");
        }

        /// <summary>
        /// Descriptors for table columns whose keys are readable text of the form PMD_MasterTable_
        /// plus a name, each passing the trailing string "_MasterTable". The key text mostly
        /// mirrors the property name after its MasterTable prefix, but not always. A key must
        /// therefore be copied as written rather than derived from the property name.
        /// </summary>
        public static class MasterTable
        {
            /// <summary>
            /// Preconfigured branch as a string.
            /// </summary>
            public static PmdDescr MasterTablePreconfiguredBranch { get; } = new PmdDescr(PmdName.MasterTablePreconfiguredBranch, "PMD_MasterTable_PreconfiguredBranch", "", PmdValueType.PmdString, "Vorkonfigurierter Abzweig", "_MasterTable");

            /// <summary>
            /// Circuit breaker MLFB as a string.
            /// </summary>
            public static PmdDescr MasterTableCircuitBreakerMLFB { get; } = new PmdDescr(PmdName.MasterTableCircuitBreakerMLFB, "PMD_MasterTable_CircuitBreakerMLFB", "", PmdValueType.PmdString, "Leistungsschalter MLFB", "_MasterTable");

            /// <summary>
            /// Switching device MLFB as a string; the description lists three kinds of device in
            /// one column.
            /// </summary>
            public static PmdDescr MasterTableSwitchingDevice { get; } = new PmdDescr(PmdName.MasterTableSwitchingDevice, "PMD_MasterTable_SwitchingDevice", "", PmdValueType.PmdString, "Schuetz / Halbleiterschuetz / Sanftstarter (Schaltgeraet) MLFB", "_MasterTable");

            /// <summary>
            /// Two-contactor entry as a string.
            /// </summary>
            public static PmdDescr MasterTableTwoContactors { get; } = new PmdDescr(PmdName.MasterTableTwoContactors, "PMD_MasterTable_TwoContactors", "", PmdValueType.PmdString, "Netzschuetz + Dreieckschuetz (2 Schuetze)", "_MasterTable");

            /// <summary>
            /// The key reads PMD_MasterTable_Ycontractor, spelled differently from the property's
            /// YContactor. The key string is the one passed to PmdDescr.
            /// </summary>
            public static PmdDescr MasterTableYContactor { get; } = new PmdDescr(PmdName.MasterTableYContactor, "PMD_MasterTable_Ycontractor", "", PmdValueType.PmdString, "Sternschuetz", "_MasterTable");

            /// <summary>
            /// Limiter as a string.
            /// </summary>
            public static PmdDescr MasterTableLimiter { get; } = new PmdDescr(PmdName.MasterTableLimiter, "PMD_MasterTable_Limiter", "", PmdValueType.PmdString, "Limiter", "_MasterTable");

            /// <summary>
            /// Overload relay as a string.
            /// </summary>
            public static PmdDescr MasterTableOverloadRelay { get; } = new PmdDescr(PmdName.MasterTableOverloadRelay, "PMD_MasterTable_OverloadRelay", "", PmdValueType.PmdString, "Ueberlastrelais", "_MasterTable");

            /// <summary>
            /// Main circuit voltage as PmdInt with an empty unit string; the volt unit appears only
            /// inside the description.
            /// </summary>
            public static PmdDescr MasterTableMainCircuitVoltage { get; } = new PmdDescr(PmdName.MasterTableMainCircuitVoltage, "PMD_MasterTable_MainCircuitVoltage", "", PmdValueType.PmdInt, "Spannung im Hauptstromkreis [V]", "_MasterTable");

            public static PmdDescr MasterTableShortCircuitBreakingCapacity { get; } = new PmdDescr(PmdName.MasterTableShortCircuitBreakingCapacity, "PMD_MasterTable_ShortCircuitBreakingCapacity", "A", PmdValueType.PmdInt, "Kurzschlussausschaltvermoegen Iq [kA]", "_MasterTable");

            /// <summary>
            /// Class as PmdInt. Unlike the TripClass strings of the relay groups, this is an
            /// integer.
            /// </summary>
            public static PmdDescr MasterTableClass { get; } = new PmdDescr(PmdName.MasterTableClass, "PMD_MasterTable_Class", "", PmdValueType.PmdInt, "Class", "_MasterTable");

            /// <summary>
            /// Allocation type as PmdInt.
            /// </summary>
            public static PmdDescr MasterTableAllocationType { get; } = new PmdDescr(PmdName.MasterTableAllocationType, "PMD_MasterTable_AllocationType", "", PmdValueType.PmdInt, "Zuordnungsart Typ", "_MasterTable");

            /// <summary>
            /// Start, kept as a string.
            /// </summary>
            public static PmdDescr MasterTableStart { get; } = new PmdDescr(PmdName.MasterTableStart, "PMD_MasterTable_Start", "", PmdValueType.PmdString, "Start", "_MasterTable");

            public static PmdDescr MasterTableStandardPower { get; } = new PmdDescr(PmdName.MasterTableStandardPower, "PMD_MasterTable_StandardPower", "W", PmdValueType.PmdDouble, "Normleistung [kW]", "_MasterTable");

            /// <summary>
            /// Standard current as a double with an empty unit string.
            /// </summary>
            public static PmdDescr MasterTableStandardCurrent { get; } = new PmdDescr(PmdName.MasterTableStandardCurrent, "PMD_MasterTable_StandardCurrent", "", PmdValueType.PmdDouble, "Normstrom nach IEC60947-4-1 [A]", "_MasterTable");

            /// <summary>
            /// Second standard current, with a key ending in StandardCurrentB. Its description
            /// matches the entry above, so only the key and PmdName tell the two apart.
            /// </summary>
            public static PmdDescr MasterTableStandardCurrentB { get; } = new PmdDescr(PmdName.MasterTableStandardCurrentB, "PMD_MasterTable_StandardCurrentB", "", PmdValueType.PmdDouble, "Normstrom nach IEC60947-4-1 [A]", "_MasterTable");

            /// <summary>
            /// Reference motor current for IE2, as a double; the IE3 entry follows.
            /// </summary>
            public static PmdDescr MasterTableMotorCurrentIE2 { get; } = new PmdDescr(PmdName.MasterTableMotorCurrentIE2, "PMD_MasterTable_MotorCurrentIE2", "", PmdValueType.PmdDouble, "Richtwert Motorstrom IE2 [A]", "_MasterTable");

            /// <summary>
            /// Reference motor current for IE3.
            /// </summary>
            public static PmdDescr MasterTableMotorCurrentIE3 { get; } = new PmdDescr(PmdName.MasterTableMotorCurrentIE3, "PMD_MasterTable_MotorCurrentIE3", "", PmdValueType.PmdDouble, "Richtwert Motorstrom IE3 [A]", "_MasterTable");

            /// <summary>
            /// First of three maximum motor current entries, for IE2, IE3 and IE4.
            /// </summary>
            public static PmdDescr MasterTableMaxMotorCurrentIE2 { get; } = new PmdDescr(PmdName.MasterTableMaxMotorCurrentIE2, "PMD_MasterTable_MaxMotorCurrentIE2", "", PmdValueType.PmdDouble, "Maximal zulÃ¤ssiger Motorstrom IE2 [A]", "_MasterTable");

            /// <summary>
            /// Maximum motor current for IE3.
            /// </summary>
            public static PmdDescr MasterTableMaxMotorCurrentIE3 { get; } = new PmdDescr(PmdName.MasterTableMaxMotorCurrentIE3, "PMD_MasterTable_MaxMotorCurrentIE3", "", PmdValueType.PmdDouble, "Maximal zulaessiger Motorstrom IE3 [A]", "_MasterTable");

            /// <summary>
            /// Maximum motor current for IE4.
            /// </summary>
            public static PmdDescr MasterTableMaxMotorCurrentIE4 { get; } = new PmdDescr(PmdName.MasterTableMaxMotorCurrentIE4, "PMD_MasterTable_MaxMotorCurrentIE4", "", PmdValueType.PmdDouble, "Maximal zulaessiger Motorstrom IE4 [A]", "_MasterTable");

            /// <summary>
            /// Fuse operating class as a plain string, where Fuse3NA parses its operating class
            /// into FuseOperatingClass.
            /// </summary>
            public static PmdDescr MasterTableOperatingClassFuse { get; } = new PmdDescr(PmdName.MasterTableOperatingClassFuse, "PMD_MasterTable_OperatingClassFuse", "", PmdValueType.PmdString, "Betriebsklasse der Sicherung", "_MasterTable");

            /// <summary>
            /// Fuse rated current as a double.
            /// </summary>
            public static PmdDescr MasterTableRatedCurrentFuse { get; } = new PmdDescr(PmdName.MasterTableRatedCurrentFuse, "PMD_MasterTable_RatedCurrentFuse", "", PmdValueType.PmdDouble, "Bemessungsstrom der Sicherung [A]", "_MasterTable");

            /// <summary>
            /// Fuse rated current per IEC 60947-4-1, a second descriptor beside the one above.
            /// </summary>
            public static PmdDescr MasterTableRatedCurrentFuseIEC { get; } = new PmdDescr(PmdName.MasterTableRatedCurrentFuseIEC, "PMD_MasterTable_RatedCurrentFuseIEC", "", PmdValueType.PmdDouble, "Bemessungsstrom der Sicherung nach IEC60947-4-1 [A]", "_MasterTable");

            /// <summary>
            /// Start value of the overload release's adjustable response current. The end value
            /// follows, and the two bound a range, for example 7 to 10 A.
            /// </summary>
            public static PmdDescr MasterTableResponseValueCurrentOverloadRelayStartValue { get; } = new PmdDescr(PmdName.MasterTableResponseValueCurrentOverloadRelayStartValue, "PMD_MasterTable_ResponseValueCurrentOverloadRelayStartValue", "", PmdValueType.PmdDouble, "einstellbarer Ansprechwert Strom / des stromabhaengigen Ueberlastausloesers / Anfangswert", "_MasterTable");

            /// <summary>
            /// End value of that range.
            /// </summary>
            public static PmdDescr MasterTableResponseValueCurrentOverloadRelayEndValue { get; } = new PmdDescr(PmdName.MasterTableResponseValueCurrentOverloadRelayEndValue, "PMD_MasterTable_ResponseValueCurrentOverloadRelayEndValue", "", PmdValueType.PmdDouble, "einstellbarer Ansprechwert Strom / des stromabhaengigen Ueberlastausloesers / Endwert", "_MasterTable");

            /// <summary>
            /// Start value of the instantaneous short-circuit release response current.
            /// </summary>
            public static PmdDescr MasterTableResponseValueInstantaneousShortCircuitReleaseStartValue { get; } = new PmdDescr(PmdName.MasterTableResponseValueInstantaneousShortCircuitReleaseStartValue, "PMD_MasterTable_ResponseValueInstantaneousShortCircuitReleaseStartValue", "", PmdValueType.PmdDouble, "einstellbarer Ansprechwert Strom / des unverzoegerten Kurzschlussausloesers / Anfangswert", "_MasterTable");

            /// <summary>
            /// End value of the short-circuit release range.
            /// </summary>
            public static PmdDescr MasterTableResponseValueInstantaneousShortCircuitReleaseEndValue { get; } = new PmdDescr(PmdName.MasterTableResponseValueInstantaneousShortCircuitReleaseEndValue, "PMD_MasterTable_ResponseValueInstantaneousShortCircuitReleaseEndValue", "", PmdValueType.PmdDouble, "einstellbarer Ansprechwert Strom / des unverzoegerten Kurzschlussausloesers / Endwert", "_MasterTable");

            /// <summary>
            /// Minimum permitted current of the MSP overload release. MSP and UELR each get one
            /// minimum plus one maximum per IE class.
            /// </summary>
            public static PmdDescr MasterTableMinimalCurrentOverloadRelayMSP { get; } = new PmdDescr(PmdName.MasterTableMinimalCurrentOverloadRelayMSP, "PMD_MasterTable_MinimalCurrentOverloadRelayMSP", "", PmdValueType.PmdDouble, "Minimal zulaessiger Stromwert Ueberlastausloeser MSP", "_MasterTable");

            /// <summary>
            /// MSP maximum for IE1 and IE2 motors together; IE3 and IE4 have their own entries.
            /// </summary>
            public static PmdDescr MasterTableMaximumCurrentOverloadRelayMSPIE1AND2 { get; } = new PmdDescr(PmdName.MasterTableMaximumCurrentOverloadRelayMSPIE1AND2, "PMD_MasterTable_MaximumCurrentOverloadRelayMSPIE1AND2", "", PmdValueType.PmdDouble, "Maximal zulaessiger Einstellbereich  Ueberlastausloeser MSP IE1/IE2 Motoren [A]", "_MasterTable");

            /// <summary>
            /// MSP maximum for IE3 motors.
            /// </summary>
            public static PmdDescr MasterTableMaximumCurrentOverloadRelayMSPIE3 { get; } = new PmdDescr(PmdName.MasterTableMaximumCurrentOverloadRelayMSPIE3, "PMD_MasterTable_MaximumCurrentOverloadRelayMSPIE3", "", PmdValueType.PmdDouble, "Maximal zulaessiger Einstellbereich  Ueberlastausloeser MSP IE3 Motoren [A]", "_MasterTable");

            /// <summary>
            /// MSP maximum for IE4 motors.
            /// </summary>
            public static PmdDescr MasterTableMaximumCurrentOverloadRelayMSPIE4 { get; } = new PmdDescr(PmdName.MasterTableMaximumCurrentOverloadRelayMSPIE4, "PMD_MasterTable_MaximumCurrentOverloadRelayMSPIE4", "", PmdValueType.PmdDouble, "Maximal zulaessiger Einstellbereich  Ueberlastausloeser MSP IE4 Motoren [A]", "_MasterTable");

            /// <summary>
            /// UELR minimum, mirroring the MSP minimum above.
            /// </summary>
            public static PmdDescr MasterTableMinimalCurrentOverloadRelayUELR { get; } = new PmdDescr(PmdName.MasterTableMinimalCurrentOverloadRelayUELR, "PMD_MasterTable_MinimalCurrentOverloadRelayUELR", "", PmdValueType.PmdDouble, "Minimal zulaessiger Stromwert Ueberlastausloeser UELR", "_MasterTable");

            /// <summary>
            /// UELR maximum for IE1 and IE2 motors.
            /// </summary>
            public static PmdDescr MasterTableMaximumCurrentOverloadRelayUELRIE1AND2 { get; } = new PmdDescr(PmdName.MasterTableMaximumCurrentOverloadRelayUELRIE1AND2, "PMD_MasterTable_MaximumCurrentOverloadRelayUELRIE1AND2", "", PmdValueType.PmdDouble, "Maximal zulaessiger Einstellbereich  Ueberlastausloeser UELR IE1/IE2 Motoren [A]", "_MasterTable");

            /// <summary>
            /// UELR maximum for IE3 motors.
            /// </summary>
            public static PmdDescr MasterTableMaximumCurrentOverloadRelayUELRIE3 { get; } = new PmdDescr(PmdName.MasterTableMaximumCurrentOverloadRelayUELRIE3, "PMD_MasterTable_MaximumCurrentOverloadRelayUELRIE3", "", PmdValueType.PmdDouble, "Maximal zulaessiger Einstellbereich  Ueberlastausloeser UELR IE3 Motoren [A]", "_MasterTable");

            /// <summary>
            /// UELR maximum for IE4 motors.
            /// </summary>
            public static PmdDescr MasterTableMaximumCurrentOverloadRelayUELRIE4 { get; } = new PmdDescr(PmdName.MasterTableMaximumCurrentOverloadRelayUELRIE4, "PMD_MasterTable_MaximumCurrentOverloadRelayUELRIE4", "", PmdValueType.PmdDouble, "Maximal zulaessiger Einstellbereich  Ueberlastausloeser UELR IE4 Motoren [A]", "_MasterTable");

            /// <summary>
            /// Start of the ESB range for MSP with IE1/IE2 motors. Each ESB quantity has a start
            /// and an end descriptor, marked von and bis in the descriptions.
            /// </summary>
            public static PmdDescr MasterTableMaximumESBMSPIE1ANDIE2StartValue { get; } = new PmdDescr(PmdName.MasterTableMaximumESBMSPIE1ANDIE2StartValue, "PMD_MasterTable_MaximumESBMSPIE1ANDIE2StartValue", "", PmdValueType.PmdDouble, "max. ESB MSP IE1/IE2 von", "_MasterTable");

            /// <summary>
            /// End of the MSP IE1/IE2 ESB range.
            /// </summary>
            public static PmdDescr MasterTableMaximumESBMSPIE1ANDIE2EndValue { get; } = new PmdDescr(PmdName.MasterTableMaximumESBMSPIE1ANDIE2EndValue, "PMD_MasterTable_MaximumESBMSPIE1ANDIE2EndValue", "", PmdValueType.PmdDouble, "max. ESB MSP IE1/IE2 bis", "_MasterTable");

            /// <summary>
            /// Start of the MSP IE3 ESB range.
            /// </summary>
            public static PmdDescr MasterTableMaximumESBMSPIE3StartValue { get; } = new PmdDescr(PmdName.MasterTableMaximumESBMSPIE3StartValue, "PMD_MasterTable_MaximumESBMSPIE3StartValue", "", PmdValueType.PmdDouble, "max. ESB MSP IE3 von", "_MasterTable");

            /// <summary>
            /// End of the MSP IE3 ESB range.
            /// </summary>
            public static PmdDescr MasterTableMaximumESBMSPIE3EndValue { get; } = new PmdDescr(PmdName.MasterTableMaximumESBMSPIE3EndValue, "PMD_MasterTable_MaximumESBMSPIE3EndValue", "", PmdValueType.PmdDouble, "max. ESB MSP IE3 bis", "_MasterTable");

            /// <summary>
            /// Start of the MSP IE4 ESB range.
            /// </summary>
            public static PmdDescr MasterTableMaximumESBMSPIE4StartValue { get; } = new PmdDescr(PmdName.MasterTableMaximumESBMSPIE4StartValue, "PMD_MasterTable_MaximumESBMSPIE4StartValue", "", PmdValueType.PmdDouble, "max. ESB MSP IE4 von", "_MasterTable");

            /// <summary>
            /// End of the MSP IE4 ESB range.
            /// </summary>
            public static PmdDescr MasterTableMaximumESBMSPIE4EndValue { get; } = new PmdDescr(PmdName.MasterTableMaximumESBMSPIE4EndValue, "PMD_MasterTable_MaximumESBMSPIE4EndValue", "", PmdValueType.PmdDouble, "max. ESB MSP IE4 bis", "_MasterTable");

            /// <summary>
            /// Start of the UELR IE1/IE2 ESB range.
            /// </summary>
            public static PmdDescr MasterTableMaximumESBUELRIE1ANDIE2StartValue { get; } = new PmdDescr(PmdName.MasterTableMaximumESBUELRIE1ANDIE2StartValue, "PMD_MasterTable_MaximumESBUELRIE1ANDIE2StartValue", "", PmdValueType.PmdDouble, "max. ESB UELR IE1/IE2 von", "_MasterTable");

            /// <summary>
            /// End of the UELR IE1/IE2 ESB range.
            /// </summary>
            public static PmdDescr MasterTableMaximumESBUELRIE1ANDIE2EndValue { get; } = new PmdDescr(PmdName.MasterTableMaximumESBUELRIE1ANDIE2EndValue, "PMD_MasterTable_MaximumESBUELRIE1ANDIE2EndValue", "", PmdValueType.PmdDouble, "max. ESB UELR IE1/IE2 bis", "_MasterTable");

            /// <summary>
            /// Start of the UELR IE3 ESB range.
            /// </summary>
            public static PmdDescr MasterTableMaximumESBUELRIE3StartValue { get; } = new PmdDescr(PmdName.MasterTableMaximumESBUELRIE3StartValue, "PMD_MasterTable_MaximumESBUELRIE3StartValue", "", PmdValueType.PmdDouble, "max. ESB UELR IE3 von", "_MasterTable");

            /// <summary>
            /// End of the UELR IE3 ESB range.
            /// </summary>
            public static PmdDescr MasterTableMaximumESBUELRIE3EndValue { get; } = new PmdDescr(PmdName.MasterTableMaximumESBUELRIE3EndValue, "PMD_MasterTable_MaximumESBUELRIE3EndValue", "", PmdValueType.PmdDouble, "max. ESB UELR IE3 bis", "_MasterTable");

            /// <summary>
            /// Start of the UELR IE4 ESB range.
            /// </summary>
            public static PmdDescr MasterTableMaximumESBUELRIE4StartValue { get; } = new PmdDescr(PmdName.MasterTableMaximumESBUELRIE4StartValue, "PMD_MasterTable_MaximumESBUELRIE4StartValue", "", PmdValueType.PmdDouble, "max. ESB UELR IE4 von", "_MasterTable");

            /// <summary>
            /// End of the UELR IE4 ESB range.
            /// </summary>
            public static PmdDescr MasterTableMaximumESBUELRIE4EndValue { get; } = new PmdDescr(PmdName.MasterTableMaximumESBUELRIE4EndValue, "PMD_MasterTable_MaximumESBUELRIE4EndValue", "", PmdValueType.PmdDouble, "max. ESB UELR IE4 bis", "_MasterTable");

            /// <summary>
            /// Size as a plain string, where several device groups parse size into enums.
            /// </summary>
            public static PmdDescr MasterTableSize { get; } = new PmdDescr(PmdName.MasterTableSize, "PMD_MasterTable_Size", "", PmdValueType.PmdString, "Baugroesse", "_MasterTable");

            /// <summary>
            /// Certificate number as a string. The general certificate and link entries are
            /// followed by contactor and overload relay variants.
            /// </summary>
            public static PmdDescr MasterTableCertificateNumber { get; } = new PmdDescr(PmdName.MasterTableCertificateNumber, "PMD_MasterTable_CertificateNumber", "", PmdValueType.PmdString, "Zertifikatsnummer", "_MasterTable");

            /// <summary>
            /// SIOS link as a string.
            /// </summary>
            public static PmdDescr MasterTableSIOSLink { get; } = new PmdDescr(PmdName.MasterTableSIOSLink, "PMD_MasterTable_SIOSLink", "", PmdValueType.PmdString, "SIOS_Link", "_MasterTable");

            /// <summary>
            /// Contactor certificate number. Its key has an underscore before Contactor, unlike the
            /// property name.
            /// </summary>
            public static PmdDescr MasterTableCertificateNumberContactor { get; } = new PmdDescr(PmdName.MasterTableCertificateNumberContactor, "PMD_MasterTable_CertificateNumber_Contactor", "", PmdValueType.PmdString, "Zertifikatsnummer Sch\u00fctz", "_MasterTable");

            /// <summary>
            /// Contactor SIOS link; its key also has an underscore before Contactor.
            /// </summary>
            public static PmdDescr MasterTableSIOSLinkContactor { get; } = new PmdDescr(PmdName.MasterTableSIOSLinkContactor, "PMD_MasterTable_SIOSLink_Contactor", "", PmdValueType.PmdString, "SIOS_Link Sch\u00fctz", "_MasterTable");

            /// <summary>
            /// Overload relay certificate number; its key ends in _OverloadRelais.
            /// </summary>
            public static PmdDescr MasterTableCertificateNumberOverloadRelais { get; } = new PmdDescr(PmdName.MasterTableCertificateNumberOverloadRelais, "PMD_MasterTable_CertificateNumber_OverloadRelais", "", PmdValueType.PmdString, "Zertifikatsnummer \u00dcLR", "_MasterTable");

            /// <summary>
            /// Overload relay SIOS link; its key ends in _OverloadRelais.
            /// </summary>
            public static PmdDescr MasterTableSIOSLinkOverloadRelais { get; } = new PmdDescr(PmdName.MasterTableSIOSLinkOverloadRelais, "PMD_MasterTable_SIOSLink_OverloadRelais", "", PmdValueType.PmdString, "SIOS_Link \u00dcLR", "_MasterTable");

            /// <summary>
            /// Maximum allowed startup current as a double. Its key uses underscores:
            /// Max_Allowed_Startup_Current.
            /// </summary>
            public static PmdDescr MasterTableMaxAllowedStartupCurrent { get; } = new PmdDescr(PmdName.MasterTableMaxAllowedStartupCurrent, "PMD_MasterTable_Max_Allowed_Startup_Current", "", PmdValueType.PmdDouble, "Maximal erlaubter Anlaufstrom [A]", "_MasterTable");

            /// <summary>
            /// Maximum allowed startup time as a double with an empty unit string; the seconds unit
            /// appears only in the description.
            /// </summary>
            public static PmdDescr MasterTableMaxAllowedStartupTime { get; } = new PmdDescr(PmdName.MasterTableMaxAllowedStartupTime, "PMD_MasterTable_Max_Allowed_Startup_Time", "", PmdValueType.PmdDouble, "Maximal erlaubte Anlaufzeit [s]", "_MasterTable");

            /// <summary>
            /// Run-up time, key PMD_MasterTable_Max_Runup_Time_Yd, which carries a Max_ prefix that
            /// the property name lacks.
            /// </summary>
            public static PmdDescr MasterTableRunupTimeYd { get; } = new PmdDescr(PmdName.MasterTableRunupTimeYd, "PMD_MasterTable_Max_Runup_Time_Yd", "", PmdValueType.PmdDouble, "Hochlaufzeit bei yD [s]", "_MasterTable");

            /// <summary>
            /// Negative rule as a plain string.
            /// </summary>
            public static PmdDescr MasterTableNegativeRule { get; } = new PmdDescr(PmdName.MasterTableNegativeRule, "PMD_MasterTable_NegativeRule", "", PmdValueType.PmdString, "Negativregel", "_MasterTable");

            /// <summary>
            /// German comment. With the six entries below, it forms one string descriptor per
            /// language code: DE, EN, ES, FR, IT, RU and ZH.
            /// </summary>
            public static PmdDescr MasterTableCommentDE { get; } = new PmdDescr(PmdName.MasterTableCommentDE, "PMD_MasterTable_CommentDE", "", PmdValueType.PmdString, "Kommentar DE", "_MasterTable");

            /// <summary>
            /// English comment.
            /// </summary>
            public static PmdDescr MasterTableCommentEN { get; } = new PmdDescr(PmdName.MasterTableCommentEN, "PMD_MasterTable_CommentEN", "", PmdValueType.PmdString, "Kommentar EN", "_MasterTable");

            /// <summary>
            /// Spanish comment.
            /// </summary>
            public static PmdDescr MasterTableCommentES { get; } = new PmdDescr(PmdName.MasterTableCommentES, "PMD_MasterTable_CommentES", "", PmdValueType.PmdString, "Kommentar ES", "_MasterTable");

            /// <summary>
            /// French comment.
            /// </summary>
            public static PmdDescr MasterTableCommentFR { get; } = new PmdDescr(PmdName.MasterTableCommentFR, "PMD_MasterTable_CommentFR", "", PmdValueType.PmdString, "Kommentar FR", "_MasterTable");

            /// <summary>
            /// Italian comment.
            /// </summary>
            public static PmdDescr MasterTableCommentIT { get; } = new PmdDescr(PmdName.MasterTableCommentIT, "PMD_MasterTable_CommentIT", "", PmdValueType.PmdString, "Kommentar IT", "_MasterTable");

            /// <summary>
            /// Russian comment.
            /// </summary>
            public static PmdDescr MasterTableCommentRU { get; } = new PmdDescr(PmdName.MasterTableCommentRU, "PMD_MasterTable_CommentRU", "", PmdValueType.PmdString, "Kommentar RU", "_MasterTable");

            /// <summary>
            /// Chinese comment.
            /// </summary>
            public static PmdDescr MasterTableCommentZH { get; } = new PmdDescr(PmdName.MasterTableCommentZH, "PMD_MasterTable_CommentZH", "", PmdValueType.PmdString, "Kommentar ZH", "_MasterTable");

            /// <summary>
            /// Running number as PmdInt.
            /// </summary>
            public static PmdDescr MasterTableCurrentNumber { get; } = new PmdDescr(PmdName.MasterTableCurrentNumber, "PMD_MasterTable_CurrentNumber", "", PmdValueType.PmdInt, "Lfd. Nummer", "_MasterTable");

            /// <summary>
            /// Footnote as a string.
            /// </summary>
            public static PmdDescr MasterTableFootNote { get; } = new PmdDescr(PmdName.MasterTableFootNote, "PMD_MasterTable_FootNote", "", PmdValueType.PmdString, "Fussnote", "_MasterTable");

            /// <summary>
            /// Pickup for 3VA as a plain string.
            /// </summary>
            public static PmdDescr MasterTablePickup3VA { get; } = new PmdDescr(PmdName.MasterTablePickup3VA, "PMD_MasterTable_Pickup3VA", "", PmdValueType.PmdString, "Pickup of 3VA", "_MasterTable");
        }

        /// <summary>
        /// Descriptors for table columns whose keys are PMD_MasterTableUl_ followed by the text
        /// after MasterTableUl_ in the property name, each passing the trailing string
        /// "_MasterTableUl". Two entries parse enums: the coordination type into
        /// CpdCoordinationType through GetCpdCoordinationType, and the construction type into
        /// UlConstructionType through a converter spelled GetUlContructionType. Ranges appear as a
        /// range value plus lower and upper bounds, for overload relays, breakers and type C
        /// breakers.
        /// </summary>
        public static class MasterTableUl
        {
            /// <summary>
            /// Ue
            /// </summary>
            public static PmdDescr MasterTableUl_UlMainCircuitVoltage { get; } = new PmdDescr(PmdName.MasterTableUl_UlMainCircuitVoltage, "PMD_MasterTableUl_UlMainCircuitVoltage", "", PmdValueType.PmdString, "Ue", "_MasterTableUl");

            /// <summary>
            /// Ue[V]
            /// </summary>
            public static PmdDescr MasterTableUl_Voltage { get; } = new PmdDescr(PmdName.MasterTableUl_Voltage, "PMD_MasterTableUl_Voltage", "", PmdValueType.PmdDouble, "Ue[V]", "_MasterTableUl");

            /// <summary>
            /// Load typ
            /// </summary>
            public static PmdDescr MasterTableUl_LoadType { get; } = new PmdDescr(PmdName.MasterTableUl_LoadType, "PMD_MasterTableUl_LoadType", "", PmdValueType.PmdString, "Load typ", "_MasterTableUl");

            /// <summary>
            /// Correlation type
            /// </summary>
            public static PmdDescr MasterTableUl_CoordinationType { get; } = new PmdDescr(PmdName.MasterTableUl_CoordinationType, "PMD_MasterTableUl_CoordinationType", "", PmdValueType.PmdEnum, CpdCoordinationType.None, PmdToEnum.GetCpdCoordinationType, "Correlation type", "_MasterTableUl");

            /// <summary>
            /// Start
            /// </summary>
            public static PmdDescr MasterTableUl_StartClass { get; } = new PmdDescr(PmdName.MasterTableUl_StartClass, "PMD_MasterTableUl_StartClass", "", PmdValueType.PmdString, "Start", "_MasterTableUl");

            /// <summary>
            /// Construction type
            /// </summary>
            public static PmdDescr MasterTableUl_ConstructionType { get; } = new PmdDescr(PmdName.MasterTableUl_ConstructionType, "PMD_MasterTableUl_ConstructionType", "", PmdValueType.PmdEnum, UlConstructionType.None, PmdToEnum.GetUlContructionType, "Construction type", "_MasterTableUl");

            /// <summary>
            /// Installation
            /// </summary>
            public static PmdDescr MasterTableUl_Installation { get; } = new PmdDescr(PmdName.MasterTableUl_Installation, "PMD_MasterTableUl_Installation", "", PmdValueType.PmdString, "Installation", "_MasterTableUl");

            /// <summary>
            /// Fuse RK1
            /// </summary>
            public static PmdDescr MasterTableUl_FuseRK1RatedCurrent { get; } = new PmdDescr(PmdName.MasterTableUl_FuseRK1RatedCurrent, "PMD_MasterTableUl_FuseRK1RatedCurrent", "", PmdValueType.PmdDouble, "Fuse RK1", "_MasterTableUl");

            /// <summary>
            /// Fuse K5
            /// </summary>
            public static PmdDescr MasterTableUl_FuseK5RatedCurrent { get; } = new PmdDescr(PmdName.MasterTableUl_FuseK5RatedCurrent, "PMD_MasterTableUl_FuseK5RatedCurrent", "", PmdValueType.PmdDouble, "Fuse K5", "_MasterTableUl");

            /// <summary>
            /// Fuse RK5
            /// </summary>
            public static PmdDescr MasterTableUl_FuseRK5RatedCurrent { get; } = new PmdDescr(PmdName.MasterTableUl_FuseRK5RatedCurrent, "PMD_MasterTableUl_FuseRK5RatedCurrent", "", PmdValueType.PmdDouble, "Fuse RK5", "_MasterTableUl");

            /// <summary>
            /// Fuse J
            /// </summary>
            public static PmdDescr MasterTableUl_FuseJRatedCurrent { get; } = new PmdDescr(PmdName.MasterTableUl_FuseJRatedCurrent, "PMD_MasterTableUl_FuseJRatedCurrent", "", PmdValueType.PmdDouble, "Fuse J", "_MasterTableUl");

            /// <summary>
            /// Fuse CC
            /// </summary>
            public static PmdDescr MasterTableUl_FuseCCRatedCurrent { get; } = new PmdDescr(PmdName.MasterTableUl_FuseCCRatedCurrent, "PMD_MasterTableUl_FuseCCRatedCurrent", "", PmdValueType.PmdDouble, "Fuse CC", "_MasterTableUl");

            /// <summary>
            /// Motor power[hp]
            /// </summary>
            public static PmdDescr MasterTableUl_Power { get; } = new PmdDescr(PmdName.MasterTableUl_Power, "PMD_MasterTableUl_Power", "", PmdValueType.PmdDouble, "Motor power[hp]", "_MasterTableUl");

            /// <summary>
            /// FLC[A]
            /// </summary>
            public static PmdDescr MasterTableUl_CurrentFlc { get; } = new PmdDescr(PmdName.MasterTableUl_CurrentFlc, "PMD_MasterTableUl_CurrentFlc", "", PmdValueType.PmdDouble, "FLC[A]", "_MasterTableUl");

            /// <summary>
            /// LRC[A]
            /// </summary>
            public static PmdDescr MasterTableUl_CurrentLRC { get; } = new PmdDescr(PmdName.MasterTableUl_CurrentLRC, "PMD_MasterTableUl_CurrentLRC", "", PmdValueType.PmdDouble, "LRC[A]", "_MasterTableUl");

            /// <summary>
            /// FLA[A]
            /// </summary>
            public static PmdDescr MasterTableUl_CurrentFla { get; } = new PmdDescr(PmdName.MasterTableUl_CurrentFla, "PMD_MasterTableUl_CurrentFla", "", PmdValueType.PmdDouble, "FLA[A]", "_MasterTableUl");

            /// <summary>
            /// FLC amount for 1M&amp;2M, as a double. The description gives it as 0.577 × FLC, so
            /// an FLC of 20 A corresponds to 11.54 A.
            /// </summary>
            public static PmdDescr MasterTableUl_FLC_For_1M_2M_577 { get; } = new PmdDescr(PmdName.MasterTableUl_FLC_For_1M_2M_577, "PMD_MasterTableUl_FLC_For_1M_2M_577", "", PmdValueType.PmdDouble, "Amount FLC for 1M&2M 0.577 x FLC", "_MasterTableUl");

            /// <summary>
            /// LRC counterpart for 1M&amp;2M, also a double with an empty unit string.
            /// </summary>
            public static PmdDescr MasterTableUl_LRC_For_1M_2M_577 { get; } = new PmdDescr(PmdName.MasterTableUl_LRC_For_1M_2M_577, "PMD_MasterTableUl_LRC_For_1M_2M_577", "", PmdValueType.PmdDouble, "Amount LRC for 1M&2M 0.577 x FLC", "_MasterTableUl");

            /// <summary>
            /// FLC amount for 1S. The description gives 0.333 × FLC, so 20 A corresponds to 6.66 A.
            /// </summary>
            public static PmdDescr MasterTableUl_FLC_For_1S_333 { get; } = new PmdDescr(PmdName.MasterTableUl_FLC_For_1S_333, "PMD_MasterTableUl_FLC_For_1S_333", "", PmdValueType.PmdDouble, "Amount FLC for 1S 0.333 x FLC", "_MasterTableUl");

            /// <summary>
            /// LRC counterpart for 1S.
            /// </summary>
            public static PmdDescr MasterTableUl_LRC_For_1S_333 { get; } = new PmdDescr(PmdName.MasterTableUl_LRC_For_1S_333, "PMD_MasterTableUl_LRC_For_1S_333", "", PmdValueType.PmdDouble, "Amount LRC for 1S 0.333 x FLC", "_MasterTableUl");

            /// <summary>
            /// Breaker
            /// </summary>
            public static PmdDescr MasterTableUl_CircuitBreakerRegex { get; } = new PmdDescr(PmdName.MasterTableUl_CircuitBreakerRegex, "PMD_MasterTableUl_CircuitBreakerRegex", "", PmdValueType.PmdString, "Breaker", "_MasterTableUl");

            /// <summary>
            /// Range for Breaker[A]
            /// </summary>
            public static PmdDescr MasterTableUl_OverloadRangeMCB { get; } = new PmdDescr(PmdName.MasterTableUl_OverloadRangeMCB, "PMD_MasterTableUl_OverloadRangeMCB", "", PmdValueType.PmdDouble, "Range for Breaker[A]", "_MasterTableUl");

            /// <summary>
            /// Range for Breaker from[A]
            /// </summary>
            public static PmdDescr MasterTableUl_OverloadLowerCurrentMCB { get; } = new PmdDescr(PmdName.MasterTableUl_OverloadLowerCurrentMCB, "PMD_MasterTableUl_OverloadLowerCurrentMCB", "", PmdValueType.PmdDouble, "Range for Breaker from[A]", "_MasterTableUl");

            /// <summary>
            /// Range for Breaker to[A]
            /// </summary>
            public static PmdDescr MasterTableUl_OverloadUpperCurrentMCB { get; } = new PmdDescr(PmdName.MasterTableUl_OverloadUpperCurrentMCB, "PMD_MasterTableUl_OverloadUpperCurrentMCB", "", PmdValueType.PmdDouble, "Range for Breaker to[A]", "_MasterTableUl");

            /// <summary>
            /// Contactor
            /// </summary>
            public static PmdDescr MasterTableUl_ContactorRegex { get; } = new PmdDescr(PmdName.MasterTableUl_ContactorRegex, "PMD_MasterTableUl_ContactorRegex", "", PmdValueType.PmdString, "Contactor", "_MasterTableUl");

            // ------------------------------- line contactor
            /// <summary>
            /// Line contactor & Delta contactor(1M&2M)
            /// </summary>
            public static PmdDescr MasterTableUl_LineDeltaContactorRegex { get; } = new PmdDescr(PmdName.MasterTableUl_LineDeltaContactorRegex, "PMD_MasterTableUl_LineDeltaContactorRegex", "", PmdValueType.PmdString, "Line contactor & Delta contactor(1M&2M)", "_MasterTableUl");

            // ------------------------------- wye contactor
            /// <summary>
            /// Wye contactor 1S
            /// </summary>
            public static PmdDescr MasterTableUl_WyeContactorRegex { get; } = new PmdDescr(PmdName.MasterTableUl_WyeContactorRegex, "PMD_MasterTableUl_WyeContactorRegex", "", PmdValueType.PmdString, "Wye contactor 1S", "_MasterTableUl");

            /// <summary>
            /// Overload relay
            /// </summary>
            public static PmdDescr MasterTableUl_OverloadRelayRegex { get; } = new PmdDescr(PmdName.MasterTableUl_OverloadRelayRegex, "PMD_MasterTableUl_OverloadRelayRegex", "", PmdValueType.PmdString, "Overload relay", "_MasterTableUl");

            /// <summary>
            /// Range for Overload relay[A]
            /// </summary>
            public static PmdDescr MasterTableUl_OverloadRangeOLR { get; } = new PmdDescr(PmdName.MasterTableUl_OverloadRangeOLR, "PMD_MasterTableUl_OverloadRangeOLR", "", PmdValueType.PmdDouble, "Range for Overload relay[A]", "_MasterTableUl");

            /// <summary>
            /// Range for Overload relay from[A]
            /// </summary>
            public static PmdDescr MasterTableUl_OverloadLowerCurrentOLR { get; } = new PmdDescr(PmdName.MasterTableUl_OverloadLowerCurrentOLR, "PMD_MasterTableUl_OverloadLowerCurrentOLR", "", PmdValueType.PmdDouble, "Range for Overload relay from[A]", "_MasterTableUl");

            /// <summary>
            /// Range for Overload relay to[A]
            /// </summary>
            public static PmdDescr MasterTableUl_OverloadUpperCurrentOLR { get; } = new PmdDescr(PmdName.MasterTableUl_OverloadUpperCurrentOLR, "PMD_MasterTableUl_OverloadUpperCurrentOLR", "", PmdValueType.PmdDouble, "Range for Overload relay to[A]", "_MasterTableUl");

            /// <summary>
            /// Standard Short Circuit Rating
            /// </summary>
            public static PmdDescr MasterTableUl_StandardShortCircuitRating { get; } = new PmdDescr(PmdName.MasterTableUl_StandardShortCircuitRating, "PMD_MasterTableUl_StandardShortCircuitRating", "", PmdValueType.PmdInt, "Standard Short Circuit Rating[kA]", "_MasterTableUl");

            /// <summary>
            /// SCCR
            /// </summary>
            public static PmdDescr MasterTableUl_ShortCircuitRating { get; } = new PmdDescr(PmdName.MasterTableUl_ShortCircuitRating, "PMD_MasterTableUl_ShortCircuitRating", "", PmdValueType.PmdInt, "SCCR[kA]", "_MasterTableUl");

            /// <summary>
            /// AWG
            /// </summary>
            public static PmdDescr MasterTableUl_AWG { get; } = new PmdDescr(PmdName.MasterTableUl_AWG, "PMD_MasterTableUl_AWG", "", PmdValueType.PmdString, "AWG", "_MasterTableUl");

            /// <summary>
            /// Certificate for Contactor
            /// </summary>
            public static PmdDescr MasterTableUl_CertificateContactor { get; } = new PmdDescr(PmdName.MasterTableUl_CertificateContactor, "PMD_MasterTableUl_CertificateContactor", "", PmdValueType.PmdString, "Certificate for Contactor", "_MasterTableUl");

            /// <summary>
            /// SIOS Link Contactor
            /// </summary>
            public static PmdDescr MasterTableUl_SIOSLinkContactor { get; } = new PmdDescr(PmdName.MasterTableUl_SIOSLinkContactor, "PMD_MasterTableUl_SIOSLinkContactor", "", PmdValueType.PmdString, "SIOS Link Contactor", "_MasterTableUl");

            /// <summary>
            /// Certificate for Breaker 1
            /// </summary>
            public static PmdDescr MasterTableUl_CertificateBreaker1 { get; } = new PmdDescr(PmdName.MasterTableUl_CertificateBreaker1, "PMD_MasterTableUl_CertificateBreaker1", "", PmdValueType.PmdString, "Certificate for Breaker 1", "_MasterTableUl");

            /// <summary>
            /// SIOS Link Breaker 1
            /// </summary>
            public static PmdDescr MasterTableUl_SIOSLinkBreaker1 { get; } = new PmdDescr(PmdName.MasterTableUl_SIOSLinkBreaker1, "PMD_MasterTableUl_SIOSLinkBreaker1", "", PmdValueType.PmdString, "SIOS Link Breaker 1", "_MasterTableUl");

            /// <summary>
            /// Certificate for Breaker 2
            /// </summary>
            public static PmdDescr MasterTableUl_CertificateBreaker2 { get; } = new PmdDescr(PmdName.MasterTableUl_CertificateBreaker2, "PMD_MasterTableUl_CertificateBreaker2", "", PmdValueType.PmdString, "Certificate for Breaker 2", "_MasterTableUl");

            /// <summary>
            /// SIOS Link Breaker 2
            /// </summary>
            public static PmdDescr MasterTableUl_SIOSLinkBreaker2 { get; } = new PmdDescr(PmdName.MasterTableUl_SIOSLinkBreaker2, "PMD_MasterTableUl_SIOSLinkBreaker2", "", PmdValueType.PmdString, "SIOS Link Breaker 2", "_MasterTableUl");

            /// <summary>
            /// Certificate for Overload relay
            /// </summary>
            public static PmdDescr MasterTableUl_CertificateOverloadRelay { get; } = new PmdDescr(PmdName.MasterTableUl_CertificateOverloadRelay, "PMD_MasterTableUl_CertificateOverloadRelay", "", PmdValueType.PmdString, "Certificate for Overload relay", "_MasterTableUl");

            /// <summary>
            /// SIOS Link Overload relay
            /// </summary>
            public static PmdDescr MasterTableUl_SIOSLinkOverloadRelay { get; } = new PmdDescr(PmdName.MasterTableUl_SIOSLinkOverloadRelay, "PMD_MasterTableUl_SIOSLinkOverloadRelay", "", PmdValueType.PmdString, "SIOS Link Overload relay", "_MasterTableUl");

            /// <summary>
            /// Certificate for Accessories
            /// </summary>
            public static PmdDescr MasterTableUl_CertificateAccessories { get; } = new PmdDescr(PmdName.MasterTableUl_CertificateAccessories, "PMD_MasterTableUl_CertificateAccessories", "", PmdValueType.PmdString, "Certificate for Accessories", "_MasterTableUl");

            /// <summary>
            /// SIOS Link Accessories
            /// </summary>
            public static PmdDescr MasterTableUl_SIOSLinkAccessories { get; } = new PmdDescr(PmdName.MasterTableUl_SIOSLinkAccessories, "PMD_MasterTableUl_SIOSLinkAccessories", "", PmdValueType.PmdString, "SIOS Link Accessories", "_MasterTableUl");

            /// <summary>
            /// Comment DE
            /// </summary>
            public static PmdDescr MasterTableUl_CommentDe { get; } = new PmdDescr(PmdName.MasterTableUl_CommentDe, "PMD_MasterTableUl_CommentDe", "", PmdValueType.PmdString, "Comment DE", "_MasterTableUl");

            /// <summary>
            /// Comment EN
            /// </summary>
            public static PmdDescr MasterTableUl_CommentEn { get; } = new PmdDescr(PmdName.MasterTableUl_CommentEn, "PMD_MasterTableUl_CommentEn", "", PmdValueType.PmdString, "Comment EN", "_MasterTableUl");

            /// <summary>
            /// Comment ES
            /// </summary>
            public static PmdDescr MasterTableUl_CommentEs { get; } = new PmdDescr(PmdName.MasterTableUl_CommentEs, "PMD_MasterTableUl_CommentEs", "", PmdValueType.PmdString, "Comment ES", "_MasterTableUl");

            /// <summary>
            /// Comment FR
            /// </summary>
            public static PmdDescr MasterTableUl_CommentFr { get; } = new PmdDescr(PmdName.MasterTableUl_CommentFr, "PMD_MasterTableUl_CommentFr", "", PmdValueType.PmdString, "Comment FR", "_MasterTableUl");

            /// <summary>
            /// Comment IT
            /// </summary>
            public static PmdDescr MasterTableUl_CommentIt { get; } = new PmdDescr(PmdName.MasterTableUl_CommentIt, "PMD_MasterTableUl_CommentIt", "", PmdValueType.PmdString, "Comment IT", "_MasterTableUl");

            /// <summary>
            /// Comment RU
            /// </summary>
            public static PmdDescr MasterTableUl_CommentRu { get; } = new PmdDescr(PmdName.MasterTableUl_CommentRu, "PMD_MasterTableUl_CommentRu", "", PmdValueType.PmdString, "Comment RU", "_MasterTableUl");

            /// <summary>
            /// Comment ZH
            /// </summary>
            public static PmdDescr MasterTableUl_CommentZh { get; } = new PmdDescr(PmdName.MasterTableUl_CommentZh, "PMD_MasterTableUl_CommentZh", "", PmdValueType.PmdString, "Comment ZH", "_MasterTableUl");

            /// <summary>
            /// Range for Breaker(type C) [A]
            /// </summary>
            public static PmdDescr MasterTableUl_RangeMCB_C { get; } = new PmdDescr(PmdName.MasterTableUl_RangeMCB_C, "PMD_MasterTableUl_RangeMCB_C", "", PmdValueType.PmdDouble, "Range for Breaker(type C) [A]", "_MasterTableUl");

            /// <summary>
            /// Range for Breaker from(type C) [A]
            /// </summary>
            public static PmdDescr MasterTableUl_LowerCurrentMCB_C { get; } = new PmdDescr(PmdName.MasterTableUl_LowerCurrentMCB_C, "PMD_MasterTableUl_LowerCurrentMCB_C", "", PmdValueType.PmdDouble, "Range for Breaker from(type C) [A]", "_MasterTableUl");

            /// <summary>
            /// Range for Breaker to(type C) [A]
            /// </summary>
            public static PmdDescr MasterTableUl_UpperCurrentMCB_C { get; } = new PmdDescr(PmdName.MasterTableUl_UpperCurrentMCB_C, "PMD_MasterTableUl_UpperCurrentMCB_C", "", PmdValueType.PmdDouble, "Range for Breaker to(type C) [A]", "_MasterTableUl");

            /// <summary>
            /// Fuse L
            /// </summary>
            public static PmdDescr MasterTableUl_FuseLRatedCurrent { get; } = new PmdDescr(PmdName.MasterTableUl_FuseLRatedCurrent, "PMD_MasterTableUl_FuseLRatedCurrent", "", PmdValueType.PmdDouble, "Fuse L", "_MasterTableUl");

            /// <summary>
            /// SCCR Combination[kA]
            /// </summary>
            public static PmdDescr MasterTableUl_ShortCircuitRatingFused { get; } = new PmdDescr(PmdName.MasterTableUl_ShortCircuitRatingFused, "PMD_MasterTableUl_ShortCircuitRatingFused", "", PmdValueType.PmdDouble, "SCCR Combination[kA]", "_MasterTableUl");
        }


        // Sinamics Protective Device
        public static class SinamicsProtDev
        {
            /// <summary>
            /// Keys in this group are uppercase words after PMD_ rather than catalogue codes, and
            /// each description repeats its key without the PMD_ prefix. This first entry holds the
            /// count of protective devices as PmdInt.
            /// </summary>
            public static PmdDescr SinamicsCountProtDev { get; } = new PmdDescr(PmdName.SinamicsCountProtDev, "PMD_OCPD_NUMBER_REQUIRED", "", PmdValueType.PmdInt, "OCPD_NUMBER_REQUIRED", "_SinamicsProtDev");

            /// <summary>
            /// Phase count parsed into an enum with One as the enum argument, not kept as an
            /// integer.
            /// </summary>
            public static PmdDescr SinamicsCountPhase { get; } = new PmdDescr(PmdName.SinamicsCountPhase, "PMD_INV_PHASES", "", PmdValueType.PmdEnum, PhasesSinamicsProtDevices.One, PmdToEnum.GetPhasesSinamicsProtDevices, "INV_PHASES", "_SinamicsProtDev");

            /// <summary>
            /// Standard parsed into NetStandard with IEC as the enum argument, key PMD_IEC_NEC.
            /// </summary>
            public static PmdDescr SinamicsNorm { get; } = new PmdDescr(PmdName.SinamicsNorm, "PMD_IEC_NEC", "", PmdValueType.PmdEnum, NetStandard.IEC, PmdToEnum.GetNetStandard, "IEC_NEC", "_SinamicsProtDev");

            /// <summary>
            /// Product as a plain string.
            /// </summary>
            public static PmdDescr SinamicsProduct { get; } = new PmdDescr(PmdName.SinamicsProduct, "PMD_INV_PRODUCT", "", PmdValueType.PmdString, "INV_PRODUCT", "_SinamicsProtDev");

            /// <summary>
            /// Protective device MLFB as a string.
            /// </summary>
            public static PmdDescr SinamicsProtDevMlfb { get; } = new PmdDescr(PmdName.SinamicsProtDevMlfb, "PMD_OCPD_MLFB", "", PmdValueType.PmdString, "OCPD_MLFB", "_SinamicsProtDev");

            /// <summary>
            /// Rated power as PmdInt with unit W, so on this scale 5.5 kW reads as 5500.
            /// </summary>
            public static PmdDescr SinamicsRatedPower { get; } = new PmdDescr(PmdName.SinamicsRatedPower, "PMD_INV_RATED_POWER", "W", PmdValueType.PmdInt, "INV_RATED_POWER", "_SinamicsProtDev");

            /// <summary>
            /// Frame size as a plain string, where Breaker3VA holds an integer FrameSize.
            /// </summary>
            public static PmdDescr SinamicsSize { get; } = new PmdDescr(PmdName.SinamicsSize, "PMD_INV_FRAMESIZE", "", PmdValueType.PmdString, "INV_FRAMESIZE", "_SinamicsProtDev");

            /// <summary>
            /// VfdMlfb as a string, key PMD_INV_MLFB.
            /// </summary>
            public static PmdDescr SinamicsVfdMlfb { get; } = new PmdDescr(PmdName.SinamicsVfdMlfb, "PMD_INV_MLFB", "", PmdValueType.PmdString, "INV_MLFB", "_SinamicsProtDev");

            /// <summary>
            /// Reuses Breaker3RV's PmdName for Icu at 240 V, but with key PMD_ICC_240V and unit
            /// string A rather than kA. On that scale, 65 kA reads as 65000.
            /// </summary>
            public static PmdDescr ShortCircuitBreakingCapacityIcuAt240V { get; } = new PmdDescr(PmdName.ShortCircuitBreakingCapacityIcuAt240V, "PMD_ICC_240V", "A", PmdValueType.PmdInt, "ICC_240V", "_SinamicsProtDev");

            /// <summary>
            /// Icu at 400 V, key PMD_ICC_400V, unit A.
            /// </summary>
            public static PmdDescr ShortCircuitBreakingCapacityIcuAt400V { get; } = new PmdDescr(PmdName.ShortCircuitBreakingCapacityIcuAt400V, "PMD_ICC_400V", "A", PmdValueType.PmdInt, "ICC_400V", "_SinamicsProtDev");

            /// <summary>
            /// Icu at 415 V, key PMD_ICC_415V. The ICC keys map to the Icu PmdNames and the SCCR
            /// keys to the UL ones.
            /// </summary>
            public static PmdDescr ShortCircuitBreakingCapacityIcuAt415V { get; } = new PmdDescr(PmdName.ShortCircuitBreakingCapacityIcuAt415V, "PMD_ICC_415V", "A", PmdValueType.PmdInt, "ICC_415V", "_SinamicsProtDev");

            /// <summary>
            /// 480 V value under ShortCircuitBreakingCapacityIcuAt480V, a PmdName that no other
            /// group uses.
            /// </summary>
            public static PmdDescr ShortCircuitBreakingCapacityIcuAt480V { get; } = new PmdDescr(PmdName.ShortCircuitBreakingCapacityIcuAt480V, "PMD_ICC_480V", "A", PmdValueType.PmdInt, "ICC_480V", "_SinamicsProtDev");

            /// <summary>
            /// UL 480 V value from PMD_SCCR_480V.
            /// </summary>
            public static PmdDescr ShortCircuitBreakingCapacityUlAt480V { get; } = new PmdDescr(PmdName.ShortCircuitBreakingCapacityUlAt480V, "PMD_SCCR_480V", "A", PmdValueType.PmdInt, "SCCR_480V", "_SinamicsProtDev");

            /// <summary>
            /// UL 480Y/277 V value from PMD_SCCR_480Y_277V.
            /// </summary>
            public static PmdDescr ShortCircuitBreakingCapacityUlAt480Y277V { get; } = new PmdDescr(PmdName.ShortCircuitBreakingCapacityUlAt480Y277V, "PMD_SCCR_480Y_277V", "A", PmdValueType.PmdInt, "SCCR_480Y_277V", "_SinamicsProtDev");

            /// <summary>
            /// Icu at 500 V from PMD_ICC_500V, placed after SCCR entries; the order has no effect.
            /// </summary>
            public static PmdDescr ShortCircuitBreakingCapacityIcuAt500V { get; } = new PmdDescr(PmdName.ShortCircuitBreakingCapacityIcuAt500V, "PMD_ICC_500V", "A", PmdValueType.PmdInt, "ICC_500V", "_SinamicsProtDev");

            /// <summary>
            /// UL 240 V value from PMD_SCCR_240V.
            /// </summary>
            public static PmdDescr ShortCircuitBreakingCapacityUlAt240V { get; } = new PmdDescr(PmdName.ShortCircuitBreakingCapacityUlAt240V, "PMD_SCCR_240V", "A", PmdValueType.PmdInt, "SCCR_240V", "_SinamicsProtDev");

            /// <summary>
            /// UL 600 V value from PMD_SCCR_600V.
            /// </summary>
            public static PmdDescr ShortCircuitBreakingCapacityUlAt600V { get; } = new PmdDescr(PmdName.ShortCircuitBreakingCapacityUlAt600V, "PMD_SCCR_600V", "A", PmdValueType.PmdInt, "SCCR_600V", "_SinamicsProtDev");

            /// <summary>
            /// UL 600Y/347 V value from PMD_SCCR_600Y_347V.
            /// </summary>
            public static PmdDescr ShortCircuitBreakingCapacityUlAt600Y347V { get; } = new PmdDescr(PmdName.ShortCircuitBreakingCapacityUlAt600Y347V, "PMD_SCCR_600Y_347V", "A", PmdValueType.PmdInt, "SCCR_600Y_347V", "_SinamicsProtDev");

            /// <summary>
            /// Note as a string, under a PmdName member that differs from the property name Note.
            /// </summary>
            public static PmdDescr Note { get; } = new PmdDescr(PmdName.SinamicsNote, "PMD_NOTE", "", PmdValueType.PmdString, "NOTE", "_SinamicsProtDev");

            /// <summary>
            /// Single-phase input current in A; the PmdName member differs from the property name.
            /// </summary>
            public static PmdDescr InputCurrentOnePhase { get; } = new PmdDescr(PmdName.SinamicsInputCurrentOnePhase, "PMD_INV_INPUT_CURRENT_1PH", "A", PmdValueType.PmdDouble, "INV_INPUT_CURRENT_1PH", "_SinamicsProtDev");

            /// <summary>
            /// Three-phase input current in A, a separate descriptor from the single-phase one.
            /// </summary>
            public static PmdDescr InputCurrentThreePhase { get; } = new PmdDescr(PmdName.SinamicsInputCurrentThreePhase, "PMD_INV_INPUT_CURRENT_3PH", "A", PmdValueType.PmdDouble, "INV_INPUT_CURRENT_3PH", "_SinamicsProtDev");

            /// <summary>
            /// Minimum voltage under PmdName.MinVoltage, whereas the starter group's VoltageMin
            /// property uses PmdName.VoltageMin.
            /// </summary>
            public static PmdDescr VoltageMin { get; } = new PmdDescr(PmdName.MinVoltage, "PMD_INV_VOLTAGE_MIN", "V", PmdValueType.PmdInt, "INV_VOLTAGE_MIN", "_SinamicsProtDev");

            /// <summary>
            /// Maximum voltage under PmdName.MaxVoltage.
            /// </summary>
            public static PmdDescr VoltageMax { get; } = new PmdDescr(PmdName.MaxVoltage, "PMD_INV_VOLTAGE_MAX", "V", PmdValueType.PmdInt, "INV_VOLTAGE_MAX", "_SinamicsProtDev");

            /// <summary>
            /// Minimum enclosure volume in m³. The ft³ entry below is a separate descriptor; at
            /// about 35.3 ft³ per m³, 0.1 m³ pairs with about 3.53 ft³.
            /// </summary>
            public static PmdDescr MinEnclosureVolumeM { get; } = new PmdDescr(PmdName.SinamicsMinEnclosureVolumeM, "PMD_MIN_ENCL_VOL_M3", "m³", PmdValueType.PmdDouble, "MIN_ENCL_VOL_M3", "_SinamicsProtDev");

            /// <summary>
            /// Minimum enclosure volume in ft³.
            /// </summary>
            public static PmdDescr MinEnclosureVolumeFt { get; } = new PmdDescr(PmdName.SinamicsMinEnclosureVolumeFt, "PMD_MIN_ENCL_VOL_FT3", "ft³", PmdValueType.PmdDouble, "MIN_ENCL_VOL_FT3", "_SinamicsProtDev");

            /// <summary>
            /// Bool stating whether the protective device must be suitable for line protection.
            /// </summary>
            public static PmdDescr ProtDeviceSuitableForLineProtection { get; } = new PmdDescr(PmdName.SinamicsProtDeviceSuitableForLineProtection, "PMD_NOTE_OCPD_MUST_BE_SUITABLE_FOR_LINEPROTECTION", "", PmdValueType.PmdBool, "NOTE_OCPD_MUST_BE_SUITABLE_FOR_LINEPROTECTION", "_SinamicsProtDev");

            /// <summary>
            /// Protective device rated current as a double with an empty unit string.
            /// </summary>
            public static PmdDescr ProtDeviceRatedCurrent { get; } = new PmdDescr(PmdName.SinamicsProtDeviceRatedCurrent, "PMD_OCPD_RATED_CURRENT", "", PmdValueType.PmdDouble, "OCPD_RATED_CURRENT", "_SinamicsProtDev");

            /// <summary>
            /// IP class parsed into an enum with IP20 as the enum argument, bound to the same
            /// PmdName.ProtectionClassIP as Switch3LD. Unlike the rest of this group, it passes no
            /// trailing group string.
            /// </summary>
            public static PmdDescr VfdProtectionClassIP { get; } = new PmdDescr(PmdName.ProtectionClassIP, "PMD_INV_PROTECTION_CLASS", "", PmdValueType.PmdEnum, ProtectionClassIPSinamics.IP20, PmdToEnum.GetProtectionClassIPSinamics, "INV_PROTECTION_CLASS");
        }
        /// <summary>
        /// Descriptors with German descriptions, each passing a trailing group string. They cover
        /// temperature and altitude limits, phase count, supply voltage and three min/max AC
        /// voltage pairs, input currents at nine rated input voltages, connection, supply type and
        /// network form.
        /// </summary>
        public static class Sitop
        // Sitop 
        {
            /// <summary>
            /// Maximum ambient temperature from PMD_ABT961_001_000 with an empty unit string,
            /// rather than the PMD_ABJ550_001_000 in °C used by the device groups above.
            /// </summary>
            public static PmdDescr AmbientTemperatureMax { get; } = new PmdDescr(PmdName.AmbientTemperatureMax, "PMD_ABT961_001_000", "", PmdValueType.PmdInt, "Umgebungstemperatur / während Betrieb / Endwert", "_Sitop");

            /// <summary>
            /// Minimum ambient temperature from PMD_ABT960_001_000, also with an empty unit string.
            /// </summary>
            public static PmdDescr AmbientTemperatureMin { get; } = new PmdDescr(PmdName.AmbientTemperatureMin, "PMD_ABT960_001_000", "", PmdValueType.PmdInt, "Umgebungstemperatur / während Betrieb / Anfangswert", "_Sitop");

            /// <summary>
            /// Altitude from PMD_ABJ888_001_000, the same key the relay and contactor groups use.
            /// </summary>
            public static PmdDescr InstallationAltitudeMax { get; } = new PmdDescr(PmdName.InstallationAltitudeMax, "PMD_ABJ888_001_000", "", PmdValueType.PmdInt, "Aufstellungshöhe / bei Höhe über NN / maximal", "_Sitop");

            /// <summary>
            /// PmdName.NumberOfPoles bound to PMD_AAA336_001_000, which is described as a phase
            /// count, rather than to the PMD_AAB006_001_000 pole-count key.
            /// </summary>
            public static PmdDescr NumberOfPoles { get; } = new PmdDescr(PmdName.NumberOfPoles, "PMD_AAA336_001_000", "", PmdValueType.PmdInt, "Phasenzahl", "_Sitop");

            /// <summary>
            /// Supply voltage at 50 Hz from PMD_AAF748_001_000, under PmdName.VoltageAC; the
            /// property name is spelled VoltageAc.
            /// </summary>
            public static PmdDescr VoltageAc { get; } = new PmdDescr(PmdName.VoltageAC, "PMD_AAF748_001_000", "V", PmdValueType.PmdInt, "Versorgungsspannung / bei 50 Hz / Bemessungswert", "_Sitop");

            /// <summary>
            /// Maximum AC voltage without an index. The entries indexed 1 and 2 below are further
            /// ranges, each maximum paired with the minimum of the same index.
            /// </summary>
            public static PmdDescr VoltageACMax0 { get; } = new PmdDescr(PmdName.VoltageACMax0, "PMD_ABT970_001_000", "V", PmdValueType.PmdInt, "Versorgungsspannung / bei AC / maximaler Nennwert", "_Sitop");

            /// <summary>
            /// Maximum of range 1, key PMD_ABJ869_001_000.
            /// </summary>
            public static PmdDescr VoltageACMax1 { get; } = new PmdDescr(PmdName.VoltageACMax1, "PMD_ABJ869_001_000", "V", PmdValueType.PmdInt, "Versorgungsspannung / 1 / bei AC / maximaler Nennwert", "_Sitop");

            /// <summary>
            /// Maximum of range 2, key PMD_ABU060_001_000.
            /// </summary>
            public static PmdDescr VoltageACMax2 { get; } = new PmdDescr(PmdName.VoltageACMax2, "PMD_ABU060_001_000", "V", PmdValueType.PmdInt, "Versorgungsspannung / 2 / bei AC / maximaler Nennwert", "_Sitop");

            /// <summary>
            /// Minimum of the unindexed range, key PMD_ABT971_001_000.
            /// </summary>
            public static PmdDescr VoltageACMin0 { get; } = new PmdDescr(PmdName.VoltageACMin0, "PMD_ABT971_001_000", "V", PmdValueType.PmdInt, "Versorgungsspannung / bei AC / minimaler Nennwert", "_Sitop");

            /// <summary>
            /// Minimum of range 1, key PMD_ABJ866_001_000.
            /// </summary>
            public static PmdDescr VoltageACMin1 { get; } = new PmdDescr(PmdName.VoltageACMin1, "PMD_ABJ866_001_000", "V", PmdValueType.PmdInt, "Versorgungsspannung / 1 / bei AC / minimaler Nennwert", "_Sitop");

            /// <summary>
            /// Minimum of range 2, key PMD_ABU061_001_000.
            /// </summary>
            public static PmdDescr VoltageACMin2 { get; } = new PmdDescr(PmdName.VoltageACMin2, "PMD_ABU061_001_000", "V", PmdValueType.PmdInt, "Versorgungsspannung / 2 / bei AC / minimaler Nennwert", "_Sitop");

            /// <summary>
            /// Input current at a 100 V rated input voltage, as a double in A. There is one
            /// descriptor per voltage from 100 to 500 V, so an unlisted voltage such as 380 V has
            /// no descriptor.
            /// </summary>
            public static PmdDescr RatedCurrent100V { get; } = new PmdDescr(PmdName.RatedCurrent100V, "PMD_ABU748_001_000", "A", PmdValueType.PmdDouble, "Eingangsstrom / bei Nennwert der Eingangsspannung 100 V / Nennwert", "_Sitop");

            /// <summary>
            /// Input current at 110 V.
            /// </summary>
            public static PmdDescr RatedCurrent110V { get; } = new PmdDescr(PmdName.RatedCurrent110V, "PMD_AAF431_001_000", "A", PmdValueType.PmdDouble, "Eingangsstrom / bei Nennwert der Eingangsspannung 110 V / Nennwert", "_Sitop");

            /// <summary>
            /// Input current at 120 V.
            /// </summary>
            public static PmdDescr RatedCurrent120V { get; } = new PmdDescr(PmdName.RatedCurrent120V, "PMD_AAG450_001_000", "A", PmdValueType.PmdDouble, "Eingangsstrom / bei Nennwert der Eingangsspannung 120 V / Nennwert", "_Sitop");

            /// <summary>
            /// Input current at 220 V.
            /// </summary>
            public static PmdDescr RatedCurrent220V { get; } = new PmdDescr(PmdName.RatedCurrent220V, "PMD_AAE218_001_000", "A", PmdValueType.PmdDouble, "Eingangsstrom / bei Nennwert der Eingangsspannung 220 V / Nennwert", "_Sitop");

            /// <summary>
            /// Input current at 230 V.
            /// </summary>
            public static PmdDescr RatedCurrent230V { get; } = new PmdDescr(PmdName.RatedCurrent230V, "PMD_AAE437_001_000", "A", PmdValueType.PmdDouble, "Eingangsstrom / bei Nennwert der Eingangsspannung 230 V / Nennwert", "_Sitop");

            /// <summary>
            /// Input current at 240 V.
            /// </summary>
            public static PmdDescr RatedCurrent240V { get; } = new PmdDescr(PmdName.RatedCurrent240V, "PMD_ABV777_001_000", "A", PmdValueType.PmdDouble, "Eingangsstrom / bei Nennwert der Eingangsspannung 240 V / Nennwert", "_Sitop");

            /// <summary>
            /// Input current at 400 V.
            /// </summary>
            public static PmdDescr RatedCurrent400V { get; } = new PmdDescr(PmdName.RatedCurrent400V, "PMD_AAG119_001_000", "A", PmdValueType.PmdDouble, "Eingangsstrom / bei Nennwert der Eingangsspannung 400 V / Nennwert", "_Sitop");

            /// <summary>
            /// Input current at 420 V.
            /// </summary>
            public static PmdDescr RatedCurrent420V { get; } = new PmdDescr(PmdName.RatedCurrent420V, "PMD_AAG081_001_000", "A", PmdValueType.PmdDouble, "Eingangsstrom / bei Nennwert der Eingangsspannung 420 V / Nennwert", "_Sitop");

            /// <summary>
            /// Input current at 500 V, the top of the series.
            /// </summary>
            public static PmdDescr RatedCurrent500V { get; } = new PmdDescr(PmdName.RatedCurrent500V, "PMD_ABN769_001_000", "A", PmdValueType.PmdDouble, "Eingangsstrom / bei Nennwert der Eingangsspannung 500 V / Nennwert", "_Sitop");

            /// <summary>
            /// Connection parsed into this group's own enum from PMD_AAA581_001_000. The fuse
            /// holder groups bind PmdName.ConnectionType to PMD_AAD322_001_000.
            /// </summary>
            public static PmdDescr ConnectionType { get; } = new PmdDescr(PmdName.ConnectionType, "PMD_AAA581_001_000", "", PmdValueType.PmdEnum, ConnectionTypeSitop.None, PmdToEnum.GetConnectionTypeSitop, "Ausführung des elektrischen Anschlusses", "_Sitop");

            /// <summary>
            /// Power supply type as a plain string.
            /// </summary>
            public static PmdDescr PowerSupplyType { get; } = new PmdDescr(PmdName.PowerSupplyType, "PMD_AAA350_001_000", "", PmdValueType.PmdString, "Typ der Stromversorgung", "_Sitop");

            /// <summary>
            /// Network form parsed into an enum with AC_1_2_3 as the enum argument.
            /// </summary>
            public static PmdDescr PhaseConnections { get; } = new PmdDescr(PmdName.PhaseConnections, "PMD_AAA455_001_000", "", PmdValueType.PmdEnum, PhasesSitop.AC_1_2_3, PmdToEnum.GetPhasesSitop, "Form des Stromnetzwerks", "_Sitop");
        }

        /// <summary>
        /// Five string descriptors passing the trailing string "_TestData", each key identical to
        /// its property name.
        /// </summary>
        public static class TestData
        {
            /// <summary>
            /// Key PMD_TESTDATA_F and description descrF follow the property's letter; the G to J
            /// entries repeat the pattern.
            /// </summary>
            public static PmdDescr PMD_TESTDATA_F { get; } = new PmdDescr(PmdName.TestDataF, "PMD_TESTDATA_F", "", PmdValueType.PmdString, "descrF", "_TestData");
            /// <summary>
            /// Same pattern for letter G.
            /// </summary>
            public static PmdDescr PMD_TESTDATA_G { get; } = new PmdDescr(PmdName.TestDataG, "PMD_TESTDATA_G", "", PmdValueType.PmdString, "descrG", "_TestData");
            /// <summary>
            /// Same pattern for letter H.
            /// </summary>
            public static PmdDescr PMD_TESTDATA_H { get; } = new PmdDescr(PmdName.TestDataH, "PMD_TESTDATA_H", "", PmdValueType.PmdString, "descrH", "_TestData");
            /// <summary>
            /// Same pattern for letter I.
            /// </summary>
            public static PmdDescr PMD_TESTDATA_I { get; } = new PmdDescr(PmdName.TestDataI, "PMD_TESTDATA_I", "", PmdValueType.PmdString, "descrI", "_TestData");
            /// <summary>
            /// Same pattern for letter J.
            /// </summary>
            public static PmdDescr PMD_TESTDATA_J { get; } = new PmdDescr(PmdName.TestDataJ, "PMD_TESTDATA_J", "", PmdValueType.PmdString, "descrJ", "_TestData");
        }
    }
}
