/*
 * Event data for an ad that failed to load, carrying the failure message as text.
 */
using System;

namespace GoogleMobileAds.Api
{
    public class AdFailedToLoadEventArgs : EventArgs
    {
        public String Message { get; set; }
        public AdFailedToLoadEventArgs() {}
    }
}  // namespace GoogleMobileAds.Api
