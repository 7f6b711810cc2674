namespace Cyravex.Business.SelectionTool.Model
{
    /// <summary>
    /// Names of the properties that device types, articles and devices carry (product data keys and device values);
    /// each name is the key itself.
    /// </summary>
    public static class DeviceTypePropertyIdentifier
    {
        public const string AccessoryFor = nameof(AccessoryFor);
        public const string CamDisc1000PointsNumber = nameof(CamDisc1000PointsNumber);
        public const string CamDisc10000PointsNumber = nameof(CamDisc10000PointsNumber);
        public const string CamDisc600SegmentsNumber = nameof(CamDisc600SegmentsNumber);
        public const string CamDisc6000SegmentsNumber = nameof(CamDisc6000SegmentsNumber);
        public const string CamOcNumber = DeviceProperties.Keys.CamOcNumber;
        public const string CamTrackNumber = DeviceProperties.Keys.CamTrackNumber;
        public const string CreatedBySizer = nameof(CreatedBySizer);
        public const string IgnoreCheckForWrongArticle = DeviceProperties.Keys.IgnoreCheckForWrongArticle;
        public const string SynchronizationAxisNumber = DeviceProperties.Keys.SynchronizationAxisNumber;
    }
}
