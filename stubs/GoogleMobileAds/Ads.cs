// Stand-in for the mobile ads SDK, not the SDK: no network and no ad content; a banner prints when
// it is shown or hidden, and an interstitial is loaded once requested and prints when shown.
using System;

namespace GoogleMobileAds.Api {

	public class AdRequest {
		public class Builder {
			public AdRequest Build() {
				return new AdRequest();
			}
		}
	}

	public class AdSize {
		public static readonly AdSize Banner = new AdSize();
	}

	public class AdFailedToLoadEventArgs : EventArgs {
	}

	public class CustomNativeEventArgs : EventArgs {
	}

	public class BannerView {
		public BannerView(string adUnitId, AdSize adSize, AdPosition position) {
		}

		public void LoadAd(AdRequest request) {
		}

		public void Show() {
			Console.WriteLine("banner shown");
		}

		public void Hide() {
			Console.WriteLine("banner hidden");
		}
	}

	public class InterstitialAd {
		bool loaded;

		public InterstitialAd(string adUnitId) {
		}

		public void LoadAd(AdRequest request) {
			loaded = true;
		}

		public bool IsLoaded() {
			return loaded;
		}

		public void Show() {
			Console.WriteLine("interstitial shown");
		}
	}
}
