namespace Siemens.Dalrilin.CPD.DeviceSelection;

using System.Collections.Generic;
using Siemens.Dalrilin.CPD.Common;

/// <summary>
/// Base class for the selection of a protection device for SITOP devices
/// </summary>
public abstract class SitopProtectionFilterTest : BaseFilterTest
{
    /// <summary>
    /// Protection device type.
    /// </summary>
    public ShortCircuitProtectionDeviceType ProtectionDeviceType { get; set; }

    /// <summary>
    /// Holds the protective devices for the given eCl@ss MLFBs.
    /// </summary>
    protected readonly Dictionary<string, IList<string>> m_MlfbToProtDevs;

    /// <summary>
    /// Initializes a new instance of the <see cref="SitopProtectionFilterTest"/> class.
    /// </summary>
    protected SitopProtectionFilterTest() 
    {
        // Source: eCatalog_DeviceList_20211019_DB.xlsx
        m_MlfbToProtDevs =
            new Dictionary<string, IList<string>>()
            {
                /*  eCl@ss MLFB,  SirQ,     SirQ2,      DOR,        DOR2,       SirS1,      SIRS2,      COR,        21 RDCO,    27RDC */
                { "6EP13211LD00", new List<string>() { "5SY41107", "5SY41166", "5SY45107", "", "", "", "", "", ""} },       // OK
                { "6EP13215BA00", new List<string>() { "5SY41107", "5SY41166", "5SY45107", "", "", "", "", "", ""} },       // OK
                { "6EP13221LD00", new List<string>() { "5SY41107", "5SY41166", "5SY45107", "", "", "", "", "", ""} },       // OK
                { "6EP13222BA00", new List<string>() { "5SY41067", "5SY45067", "", "", "", "", "", "", ""} },               // OK
                { "6EP13225BA10", new List<string>() { "5SY41107", "5SY41166", "5SY45107", "", "", "", "", "", ""} },       // OK
                { "6EP13232BA00", new List<string>() { "5SY41107", "", "5SY45107", "", "", "", "", "", ""} },               // OK
                { "6EP13311LD00", new List<string>() { "5SY41107", "5SY41166", "5SY45107", "", "", "", "", "", ""} },       // OK
                { "6EP13315BA00", new List<string>() { "5SY41107", "5SY41166", "5SY45107", "", "", "", "", "", ""} },       // OK
                { "6EP13315BA10", new List<string>() { "5SY41107", "5SY41166", "5SY45107", "", "", "", "", "", ""} },       // OK
                { "6EP13321LB00", new List<string>() { "5SY41037", "", "5SY45037", "", "", "", "", "", "",} },              // OK
                { "6EP13321LD00", new List<string>() { "5SY41107", "5SY41166", "5SY45107", "", "", "", "", "", "",} },      // OK
                { "6EP13321LD10", new List<string>() { "5SY41107", "5SY41166", "5SY45107", "", "", "", "", "", "",} },      // OK
                { "6EP13321SH71", new List<string>() { "5SY41107", "5SY41166", "5SY45107", "", "", "", "", "", "",} },      // OK
                { "6EP13322BA20", new List<string>() { "5SY41037", "", "5SY45037", "", "", "", "", "", ""} },               // OK
                { "6EP13324BA00", new List<string>() { "5SY41067", "5SY41106", "5SY45067", "", "", "", "", "", ""} },       // OK
                { "6EP13325BA00", new List<string>() { "5SY41107", "5SY41166", "5SY45107", "", "", "", "", "", ""} },       // OK
                { "6EP13325BA10", new List<string>() { "5SY41107", "5SY41166", "5SY45107", "", "", "", "", "", ""} },       // OK
                { "6EP13325BA20", new List<string>() { "5SY41107", "5SY41166", "5SY45107", "", "", "", "", "", ""} },       // OK
                { "6EP13331LB00", new List<string>() { "5SY41067", "", "5SY45037", "", "", "", "", "", ""} },               // OK
                { "6EP13331LD00", new List<string>() { "5SY41107", "5SY41166", "5SY45107", "", "", "", "", "", ""} },       // OK
                { "6EP13332BA20", new List<string>() { "5SY41067", "", "5SY45037", "", "", "", "", "", ""} },               // OK
                { "6EP13333BA10", new List<string>() { "5SY41067", "5SY41106", "5SY45067", "3RV20111EA10", "3RV27111ED10", "5SY42067", "5SY42106", "3RV20111DA10", "3RV27111DD10" } },
                { "6EP13333BA108AC0", new List<string>() { "5SY41067", "5SY41106", "5SY45067", "3RV20111EA10", "3RV27111ED10", "5SY42067", "5SY42106", "3RV20111DA10", "3RV27111DD10" } },
                { "6EP13334BA00", new List<string>() { "5SY41107", "5SY41166", "5SY45107", "", "", "", "", "", ""} },
                { "6EP13337CA00", new List<string>() { "5SY41067", "5SY41066", "5SY45067", "", "", "", "", "", ""} },           // 5SY41067 (Ecatalog) != 5SY41064 (DALRILIN_PLM)
                { "6EP13341LB00", new List<string>() { "5SY41107", "", "5SY45107", "", "", "", "", "", ""} },
                { "6EP13341LD00", new List<string>() { "5SY41107", "5SY41166", "5SY45107", "", "", "", "", "", ""} },
                { "6EP13342AA010AB0", new List<string>() { "5SY41107", "", "5SY45107", "", "", "", "", "", ""} },
                { "6EP13342BA20", new List<string>() { "5SY41107", "", "5SY45107", "", "", "", "", "", ""} },
                { "6EP13343BA10", new List<string>() { "5SY41067", "5SY41106", "5SY45067", "3RV20111EA10", "3RV27111ED10", "5SY42067", "5SY42106", "3RV20111DA10", "3RV27111DD10" } },
                { "6EP13343BA108AB0", new List<string>() { "5SY41067", "5SY41106", "5SY45067", "3RV20111EA10", "3RV27111ED10", "5SY42067", "5SY42106", "3RV20111DA10", "3RV27111DD10" } },  // 5SY41067 (Ecatalog) != 5SY41064 (DALRILIN_PLM)
                { "6EP13347CA00", new List<string>() { "5SY41067", "5SY41066", "5SY45067", "", "", "", "", "", ""} },           // 5SY41067 (Ecatalog) != 5SY41064 (DALRILIN_PLM)
                { "6EP13361LB00", new List<string>() { "5SY41107", "", "5SY45107", "", "", "", "", "", ""} },
                { "6EP13362BA10", new List<string>() { "5SY41107", "", "3RV24111JA10", "3RV24111FA10", "", "", "", "", ""} },
                { "6EP13363BA10", new List<string>() { "5SY41107", "", "5SY45107", "", "3RV27111HD10", "", "5SY42107", "", "3RV27111ED10" } },
                { "6EP14330AA00", new List<string>() { "5SY43067", "5SY43066", "5SY46067", "", "", "3RV20111DA10", "", "", "3RV27111DD10" } },    // 5SY43067 (Ecatalog) != 5SY43064 (DALRILIN_PLM)
                { "6EP14332BA20", new List<string>() { "5SY43037", "5SY43067", "5SY46107", "", "", "3RV20111DA10", "5SY43107", "5SY43167", "3RV27111DD10" } },  // 5SY43067 (Ecatalog) != 5SY43064 (DALRILIN_PLM)
                { "6EP14342BA20", new List<string>() { "5SY43037", "5SY43067", "5SY46107", "", "", "3RV20111DA10", "5SY43107", "5SY43167", "3RV27111DD10" } },  // 5SY43067 (Ecatalog) != 5SY43064 (DALRILIN_PLM)
                { "6EP14362BA10", new List<string>() { "5SY43067", "", "5SY46107", "", "", "3RV20111DA10", "5SY43107", "5SY43167", "3RV27111DD10" } },  // 5SY43067 (Ecatalog) != 5SY43064 (DALRILIN_PLM)
                { "6EP14372BA20", new List<string>() { "5SY43107", "5SY43167", "5SY46107", "", "", "3RV20111DA10", "", "", "3RV27111DD10" } },
                { "6EP19672AA00", new List<string>() { "5SY41107", "5SY42107", "5SY45107", "", "", "5SY43107", "", "", ""} },
                { "6EP33106SB000AY0", new List<string>() { "5SY41027", "5SY41066", "5SY45027", "", "", "", "", "", ""} },
                { "6EP33116SB000AY0", new List<string>() { "5SY41067", "5SY41106", "5SY45067", "", "", "", "", "", ""} },
                { "6EP33206SB000AY0", new List<string>() { "5SY41027", "5SY41066", "5SY45027", "", "", "", "", "", ""} },       // OK
                { "6EP33216SB000AY0", new List<string>() { "5SY41027", "5SY41066", "5SY45027", "", "", "", "", "", ""} },       // OK
                { "6EP33216SB100AY0", new List<string>() { "5SY41027", "5SY41066", "5SY45027", "", "", "", "", "", ""} },       // OK
                { "6EP33217SB000AX0", new List<string>() { "5SY41047", "5SY41066", "5SY45067", "3RV20111EA10", "3RV27111ED10", "5SY41067", "5SY41107", "", ""} },
                { "6EP33226SB000AY0", new List<string>() { "5SY41067", "5SY41106", "5SY45067", "", "", "", "", "", ""} },
                { "6EP33226SB100AY0", new List<string>() { "5SY41067", "5SY41106", "5SY45067", "", "", "", "", "", ""} },
                { "6EP33230SA000BY0", new List<string>() { "5SY41067", "5SY41107", "5SY45067", "", "", "", "", "", ""} },
                { "6EP33237SB000AX0", new List<string>() { "5SY41047", "5SY41066", "5SY45067", "3RV20111EA10", "3RV27111ED10", "5SY41067", "", "", ""} },
                { "6EP33247SB003AX0", new List<string>() { "5SY41047", "5SY41066", "5SY45067", "3RV20111EA10", "3RV27111ED10", "5SY41067", "5SY41107", "", ""} },
                { "6EP33306SB000AY0", new List<string>() { "5SY41027", "5SY41066", "5SY45067", "", "", "", "", "", ""} },
                { "6EP33316SB000AY0", new List<string>() { "5SY41027", "5SY41066", "5SY45067", "", "", "", "", "", ""} },
                { "6EP33317SB000AX0", new List<string>() { "5SY41047", "5SY41066", "5SY45067", "3RV20111EA10", "3RV27111ED10", "5SY41067", "5SY41107", "", ""} },
                { "6EP33320TA000AY0", new List<string>() { "5SY41167", "5SY41166", "5SY45167", "", "", "", "", "", ""} },
                { "6EP33326SB000AY0", new List<string>() { "5SY41067", "5SY41106", "5SY45067", "", "", "", "", "", ""} },
                { "6EP33327SB000AX0", new List<string>() { "5SY41047", "5SY41066", "5SY45067", "3RV20111EA10", "3RV27111ED10", "5SY41067", "5SY41107", "", ""} },
                { "6EP33336SB000AY0", new List<string>() { "5SY41067", "5SY41106", "5SY45067", "", "", "", "", "", ""} },
                { "6EP33336SC000AY0", new List<string>() { "5SY41067", "5SY41106", "5SY45067", "", "", "", "", "", ""} },
                { "6EP33337LB000AX0", new List<string>() { "5SY41047", "5SY41066", "5SY45067", "3RV20111EA10", "3RV27111ED10", "5SY41067", "5SY41107", "", ""} },
                { "6EP33337SB000AX0", new List<string>() { "5SY41047", "5SY41066", "5SY45067", "3RV20111EA10", "3RV27111ED10", "5SY41067", "5SY41107", "", ""} },
                { "6EP33337SC000AX0", new List<string>() { "5SY41047", "5SY41066", "5SY45067", "3RV20111EA10", "3RV27111ED10", "5SY41067", "5SY41107", "", ""} },
                { "6EP33338SB000AY0", new List<string>() { "5SY41067", "5SY41106", "5SY45067", "3RV20111EA10", "3RV27111ED10", "", "", "", ""} },
                { "6EP33347SB003AX0", new List<string>() { "5SY41047", "5SY41066", "5SY45067", "3RV20111EA10", "3RV27111ED10", "5SY41067", "5SY41107", "", ""} },
                { "6EP33347SC003AX0", new List<string>() { "5SY41047", "5SY41066", "5SY45067", "3RV20111EA10", "3RV27111ED10", "5SY41067", "5SY41107", "", ""} },
                { "6EP33348SB000AY0", new List<string>() { "5SY41067", "5SY41106", "5SY45067", "3RV20111EA10", "3RV27111ED10", "", "", "", ""} },
                { "6EP33367SB003AX0", new List<string>() { "5SY41067", "5SY41106", "5SY45067", "3RV20111HA10", "3RV27111HD10", "5SY41066", "5SY41107", "", ""} },
                { "6EP33367SC003AX0", new List<string>() { "5SY41067", "5SY41106", "5SY45067", "3RV20111HA10", "3RV27111HD10", "5SY41066", "5SY41107", "", ""} },
                { "6EP33368MB002CY0", new List<string>() { "5SY41107", "5SY41167", "5SY45107", "5SY41207", "5SJ41107HG41", "5SY42107", "5SY42167", "5SY42207", "3NW11000HG/ 3NW75130HG" } },
                { "6EP33378SB000AY0", new List<string>() { "5SY41167", "3RV24214BA10", "5SY45167", "3RV24111JA10", "", "5SY42167", "", "", ""} },
                { "6EP33378SC000AY0", new List<string>() { "5SY41167", "3RV24214BA10", "5SY45167", "3RV24111JA10", "", "5SY42167", "", "", ""} },
                { "6EP33430SA000AY0", new List<string>() { "5SY41067", "5SY41107", "5SY45067", "", "", "", "", "", ""} },
                { "6EP33440SB000AY0", new List<string>() { "5SY41107", "5SY41167", "5SY45107", "", "", "", "", "", ""} },
                { "6EP33447SB003AX0", new List<string>() { "5SY41047", "5SY41066", "5SY45067", "3RV20111EA10", "3RV27111ED10", "5SY41067", "5SY41107", "", ""} },
                { "6EP33467SB003AX0", new List<string>() { "5SY41067", "5SY41106", "5SY45067", "3RV20111HA10", "3RV27111HD10", "5SY41066", "5SY41107", "", ""} },
                { "6EP34248UB000AY0", new List<string>() { "5SY43067", "5SY43107", "5SY46067", "", "", "5SY43167", "3RV20111DA10", "", "3RV27111DD10" } },
                { "6EP34337SB000AX0", new List<string>() { "5SY43047", "5SY43067", "5SY46107", "", "", "3RV20111EA10", "5SY43107", "", "3RV27111ED10" } },
                { "6EP34337SC000AX0", new List<string>() { "5SY43047", "5SY43067", "5SY46107", "", "", "3RV20111EA10", "5SY43107", "", "3RV27111ED10" } },
                { "6EP34347SB003AX0", new List<string>() { "5SY43047", "5SY43067", "5SY46107", "", "", "3RV20111EA10", "5SY43107", "5SY43167", "3RV27111ED10" } },
                { "6EP34347SC003AX0", new List<string>() { "5SY43047", "5SY43067", "5SY46107", "", "", "3RV20111EA10", "5SY43107", "5SY43167", "3RV27111ED10" } },
                { "6EP34367SB003AX0", new List<string>() { "5SY43047", "5SY43067", "5SY46107", "", "", "3RV20111EA10", "5SY43107", "5SY43167", "3RV27111ED10" } },
                { "6EP34367SC003AX0", new List<string>() { "5SY43047", "5SY43067", "5SY46107", "", "", "3RV20111EA10", "5SY43107", "5SY43167", "3RV27111ED10" } },
                { "6EP34368MB002CY0", new List<string>() { "5SY43067", "5SY43107", "5SY46067", "", "", "5SY43167", "3RV20111DA10", "", "3RV27111DD10" } },
                { "6EP34368SB000AY0", new List<string>() { "5SY43067", "5SY43107", "5SY46067", "", "", "5SY43167", "3RV20111DA10", "", "3RV27111DD10" } },
                { "6EP34368SB002AY0", new List<string>() { "5SY43067", "5SY43107", "5SY46067", "", "", "5SY43167", "3RV20111DA10", "", "3RV27111DD10" } },
                { "6EP34368UB000AY0", new List<string>() { "5SY43067", "5SY43107", "5SY46067", "", "", "5SY43167", "3RV20111DA10", "", "3RV27111DD10" } },
                { "6EP34377SB003AX0", new List<string>() { "5SY43047", "5SY43067", "5SY46107", "", "", "3RV20111EA10", "5SY43107", "5SY43167", "3RV27111ED10" } },
                { "6EP34378MB002CY0", new List<string>() { "5SY43107", "5SY43167", "5SY46107", "", "", "", "3RV20111DA10", "", "3RV27111DD10" } },
                { "6EP34378SB000AY0", new List<string>() { "5SY43107", "5SY43167", "5SY46107", "", "", "", "3RV20111DA10", "", "3RV27111DD10" } },
                { "6EP34378SB002AY0", new List<string>() { "5SY43107", "5SY43167", "5SY46107", "", "", "", "3RV20111DA10", "", "3RV27111DD10" } },
                { "6EP34378UB000AY0", new List<string>() { "5SY43107", "5SY43167", "5SY46107", "", "", "", "3RV20111DA10", "", "3RV27111DD10" } },
                { "6EP34447SB003AX0", new List<string>() { "5SY43047", "5SY43067", "5SY46107", "", "", "3RV20111EA10", "5SY43107", "5SY43167", "3RV27111ED10" } },
                { "6EP34467SB003AX0", new List<string>() { "5SY43047", "5SY43067", "5SY46107", "", "", "3RV20111EA10", "5SY43107", "5SY43167", "3RV27111ED10" } },
                { "6EP34468SB000AY0", new List<string>() { "5SY43107", "5SY43167", "5SY46107", "", "", "", "3RV20111DA10", "", "3RV27111DD10" } },
                { "6EP34468SB100AY0", new List<string>() { "5SY43107", "5SY43167", "5SY46107", "", "", "", "3RV20111DA10", "", "3RV27111DD10" } },
                { "6EP34477SB003AX0", new List<string>() { "5SY43047", "5SY43067", "5SY46107", "", "", "3RV20111EA10", "5SY43107", "5SY43167", "3RV27111ED10" } },
                { "6EP34478SB000AY0", new List<string>() { "5SY43107", "5SY43167", "5SY46107", "", "", "", "3RV20111DA10", "", "3RV27111DD10" } },
                { "6EP43330SB000AY0", new List<string>() { "5SY41067", "", "5SY45067", "", "", "", "", "", ""} },
                { "6EP44360SB000AY0", new List<string>() { "5SY43067", "5SY43107", "5SY46067", "", "", "5SY43167", "3RV20111DA10", "", "3RV27111DD10" } },
                { "6EP71336AB000BN0", new List<string>() { "5SY41037", "5SY41066", "5SY45037", "", "", "", "", "", ""} },
                { "6EP71336AE000BN0", new List<string>() { "5SY41067", "5SY41106", "5SY45067", "", "", "", "", "", ""} },
                { "6ES71484PC000HA0", new List<string>() { "", "", "", "", "", "", "3RV20111DA10", "", "3RV27111DD10" } },     // OK
                { "6ES73071BA010AA0", new List<string>() { "5SY41037", "", "5SY45037", "", "", "", "", "", ""} },      // OK
                { "6ES73071EA010AA0", new List<string>() { "5SY41067", "", "5SY45067", "", "", "", "", "", ""} },      // OK
                { "6ES73071EA800AA0", new List<string>() { "5SY41107", "5SY41068", "5SY45107", "", "", "", "", "", ""} },      // OK
                { "6ES73071KA020AA0", new List<string>() { "5SY41107", "", "5SY45107", "", "", "", "", "", ""} }              // OK
            };
    }
}
