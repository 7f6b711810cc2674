// Resource class of the product-data texts (the generated designer file is not in the tree); its resource set ships empty.
namespace Desktop.Common.Infrastructure.DataResources
{
    /// <summary>
    /// Strongly typed access to the product-data texts resource set.
    /// </summary>
    internal class DataTexts
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal DataTexts()
        {
        }

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("Desktop.Common.Infrastructure.DataResources.DataTexts", typeof(DataTexts).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture { get; set; }
    }
}
