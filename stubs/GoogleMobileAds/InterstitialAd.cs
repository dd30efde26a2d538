// Stand-in for the interstitial-ad SDK (GoogleMobileAds.Api): no ad network is reached. LoadAd loads at
// once; Show prints and then raises AdClosed.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public class InterstitialAd
    {
        private string m_AdUnitId;
        private bool m_Loaded;

        // Loading never fails here, so this is never raised.
        public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad
        {
            add { }
            remove { }
        }

        public event EventHandler<EventArgs> AdClosed;

        public InterstitialAd(string adUnitId)
        {
            m_AdUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            m_Loaded = true;
        }

        public bool IsLoaded()
        {
            return m_Loaded;
        }

        public void Show()
        {
            Console.WriteLine("InterstitialAd.Show " + m_AdUnitId);
            m_Loaded = false;
            if (AdClosed != null)
            {
                AdClosed(this, EventArgs.Empty);
            }
        }

        public void Destroy()
        {
            m_Loaded = false;
        }
    }
}
