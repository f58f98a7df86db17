// Stand-in for the Google Mobile Ads SDK, not rebuilt: no ad network; every load succeeds at once.
using System;

namespace GoogleMobileAds.Api {

	public class AdRequest {
		public class Builder {
			public AdRequest Build () {
				return new AdRequest();
			}
		}
	}

	public class AdSize {
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public enum AdPosition { Bottom }

	public class AdFailedToLoadEventArgs : EventArgs {}

	public class BannerView {
		public event EventHandler<EventArgs> OnAdLoaded;
		public bool isShown;

		public BannerView (string adUnitId, AdSize adSize, AdPosition position) {}

		/// <summary>
		/// This stub raises OnAdLoaded at once, inside the call; the real SDK loads over the
		/// network and raises it later.
		/// </summary>
		public void LoadAd (AdRequest request) {
			isShown = true;
			OnAdLoaded?.Invoke(this, EventArgs.Empty);
		}

		public void Show () {
			isShown = true;
		}

		public void Hide () {
			isShown = false;
		}

		public void Destroy () {
			isShown = false;
		}
	}

	public class InterstitialAd {
		bool loaded;

		public InterstitialAd (string adUnitId) {}

		public void LoadAd (AdRequest request) {
			loaded = true;
		}

		public bool IsLoaded () {
			return loaded;
		}

		public void Show () {}

		public void Destroy () {
			loaded = false;
		}
	}
}
