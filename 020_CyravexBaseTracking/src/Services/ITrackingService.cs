/*
 * Single entry point for sending a tracking event that has already been built.
 */
using Cyravex.Base.Tracking.Models;

namespace Cyravex.Base.Tracking.Services;

public interface ITrackingService
{
    void TrackEvent(Base.Tracking.Models.Tracking tracking);
}
