/*
 * Resolves the order number, both without short options and as short options, of the primary
 * frequency-converter article on a device's axis. The device id is followed through the project to
 * its axis, then its converter, then its article list. A missing link anywhere along that chain
 * returns a result holding two empty strings.
 */
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.DQ.Infrastructure.Factories.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Converter.Infrastructure.Factories.FrequencyConverter
{
    public class FreqConvDqInfoFactory : IFreqConvDqInfoFactory
    {
        public IReadOnlyProject Project { get; }

        public FreqConvDqInfoFactory(IReadOnlyProject project)
        {
            this.Project = project;
        }

        public FreqConvDqInfo Create(string deviceId)
        {
            var defaultResult = new FreqConvDqInfo(string.Empty, string.Empty);

            if (string.IsNullOrEmpty(deviceId))
            {
                return defaultResult;
            }

            // The axis id serves only as an existence check, and an empty id ends the lookup
            // before the axis itself is fetched.
            var axisId = Project.GetAxisIdByDevice(deviceId);
            if (string.IsNullOrEmpty(axisId))
            {
                return defaultResult;
            }

            var axis = Project.GetAxisByDevice(deviceId);

            if (axis is null)
            {
                return defaultResult;
            }

            var freqConverter = axis.GetFrequencyConverter();

            if (freqConverter is null)
            {
                return defaultResult;
            }

            var articles = freqConverter.GetArticles();
            if (articles is null) { return defaultResult; }

            // Only the first article whose type is PrimaryProduct counts, and articles of any
            // other type are ignored.
            var freqConvArticle = articles.FirstOrDefault(x => x.Type is ArticleType.PrimaryProduct);
            if (freqConvArticle is null) { return defaultResult; }

            return new FreqConvDqInfo(freqConvArticle.OrderNumberWithoutShortOptions, freqConvArticle.ShortOptions);
        }
    }
}
