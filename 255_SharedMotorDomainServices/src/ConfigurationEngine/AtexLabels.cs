namespace Shared.Motor.DomainServices.ConfigurationEngine;

/// <summary>
/// Contains the predefined labels of Atex.
/// </summary>
public static class AtexLabels
{
    /// <summary>
    /// Ex II 2G Ex db IIB T4 Gb
    /// </summary>
    public const string ExII2GExdbIIBT4Gb = "Ex II 2G Ex db IIB T4 Gb";

    /// <summary>
    /// Ex II 2G Ex db eb IIB T4 Gb
    /// </summary>
    public const string ExII2GExdbebIIBT4Gb = "Ex II 2G Ex db eb IIB T4 Gb";

    /// <summary>
    /// Ex II 2G Ex eb IIB T3 Gb
    /// </summary>
    public const string ExII2GExebIIBT3Gb = "Ex II 2G Ex eb IIB T3 Gb";

    /// <summary>
    /// Ex II 2G Ex db IIC T4 Gb
    /// </summary>
    public const string ExII2GExdbIICT4Gb = "Ex II 2G Ex db IIC T4 Gb";

    /// <summary>
    /// Ex II 2G Ex db eb IIC T4
    /// </summary>
    public const string ExII2GExdbebIICT4 = "Ex II 2G Ex db eb IIC T4";

    /// <summary>
    /// Ex II 2G Ex eb IIC T3 Gb
    /// </summary>
    public const string ExII2GExebIICT3Gb = "Ex II 2G Ex eb IIC T3 Gb";

    /// <summary>
    /// Ex II 3G Ex ec IIB T3 Gc
    /// </summary>
    public const string ExII3GExecIIBT3Gc = "Ex II 3G Ex ec IIB T3 Gc";

    /// <summary>
    /// Ex II 3G Ex ec IIC T3 Gc
    /// </summary>
    public const string ExII3GExecIICT3Gc = "Ex II 3G Ex ec IIC T3 Gc";

    /// <summary>
    /// Ex II 2D Ex tb IIIC T 120°C Db
    /// </summary>
    public const string ExII2DExtbIIICT120CDb = "Ex II 2D Ex tb IIIC T 120°C Db";


    /// <summary>
    /// Ex II 3D Ex tc IIIB T120°C Dc
    /// </summary>
    public const string ExII3DExtcIIIBT120CDc = "Ex II 3D Ex tc IIIB T120°C Dc";

    /// <summary>
    /// Ex II 2G Ex db IIB T4 Gb // Ex II 2D Ex tb IIIC T130°C Db
    /// </summary>
    public const string ExII2GExdbIIBT4Gb_ExII2DExtbIIICT130CDb = "Ex II 2G Ex db IIB T4 Gb // Ex II 2D Ex tb IIIC T130°C Db";

    /// <summary>
    /// Ex II 2G Ex db eb IIB T4 Gb // Ex II 2D Ex tb IIIC T130°C Db
    /// </summary>
    public const string ExII2GExdbebIIBT4Gb_ExII2DExtbIIICT130CDb = "Ex II 2G Ex db eb IIB T4 Gb // Ex II 2D Ex tb IIIC T130°C Db";

    /// <summary>
    /// Ex II 2G Ex eb IIB T3 Gb // Ex II 2D Ex tb IIIC T130°C Db
    /// </summary>
    public const string ExII2GExebIIBT3Gb_ExII2DExtbIIICT130CDb = "Ex II 2G Ex eb IIB T3 Gb // Ex II 2D Ex tb IIIC T130°C Db";

    /// <summary>
    /// Ex II 2G Ex db IIC T4 Gb // Ex II 2D Ex tb IIIC T130°C Db
    /// </summary>
    public const string ExII2GExdbIICT4Gb_ExII2DExtbIIICT130CDb = "Ex II 2G Ex db IIC T4 Gb // Ex II 2D Ex tb IIIC T130°C Db";

    /// <summary>
    /// Ex II 2G Ex db eb IIC T4 // Ex II 2D Ex tb IIIC T130°C Db
    /// </summary>
    public const string ExII2GExdbebIICT4_ExII2DExtbIIICT130CDb = "Ex II 2G Ex db eb IIC T4 // Ex II 2D Ex tb IIIC T130°C Db";

    /// <summary>
    /// Ex II 2G Ex eb IIC T3 Gb // Ex II 2D Ex tb IIIC T130°C Db
    /// </summary>
    public const string ExII2GExebIICT3Gb_ExII2DExtbIIICT130CDb = "Ex II 2G Ex eb IIC T3 Gb // Ex II 2D Ex tb IIIC T130°C Db";

    /// <summary>
    /// Ex II 3G Ex ec IIB T3 Gc // Ex II 3D Ex tc IIIB T130°C Dc
    /// </summary>
    public const string ExII3GExecIIBT3Gc_ExII3DExtcIIIBT130CDc = "Ex II 3G Ex ec IIB T3 Gc // Ex II 3D Ex tc IIIB T130°C Dc";

    /// <summary>
    /// Ex II 3G Ex ec IIC T3 Gc // Ex II 3D Ex tc IIIB T130°C Dc
    /// </summary>
    public const string ExII3GExecIICT3Gc_ExII3DExtcIIIBT130CDc = "Ex II 3G Ex ec IIC T3 Gc // Ex II 3D Ex tc IIIB T130°C Dc";

    /// <summary>
    /// Ex II 3G Ex nA IIB T3 Gc
    /// </summary>
    public const string ExII3GExnAIIBT3Gc = "Ex II 3G Ex nA IIB T3 Gc";

    /// <summary>
    /// Ex II 3G Ex tc IIB T3 Dc
    /// </summary>
    public const string ExII3GExtcIIBT3Dc = "Ex II 3G Ex tc IIB T3 Dc";
}
