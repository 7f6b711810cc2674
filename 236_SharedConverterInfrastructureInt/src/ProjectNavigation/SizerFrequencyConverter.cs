/*
 * Frequency converter node that only forwards its object id to SizerConverter.
 */
namespace Shared.Converter.Infrastructure.Interfaces.ProjectNavigation;

using System;

public class SizerFrequencyConverter : SizerConverter
{
    public SizerFrequencyConverter(String objectId) : base(objectId)
    {
    }
}
