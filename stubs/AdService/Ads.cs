// Stand-in for the mobile ad service behind AdManager: no network and no real ads; it prints each ad as it is
// shown or hidden.
using System;

namespace AdService
{
	/// <summary>The banner of one ad unit: made once, then shown and hidden.</summary>
	public class BannerAd
	{
		private readonly string adUnitId;

		public BannerAd(string adUnitId)
		{
			this.adUnitId = adUnitId;
		}

		public void Show()
		{
			Console.WriteLine("[ad] banner " + adUnitId + " shown");
		}

		public void Hide()
		{
			Console.WriteLine("[ad] banner " + adUnitId + " hidden");
		}
	}

	/// <summary>A fullscreen ad of one ad unit: loaded, then shown once.</summary>
	public class FullscreenAd
	{
		private readonly string adUnitId;
		private bool loaded;

		public FullscreenAd(string adUnitId)
		{
			this.adUnitId = adUnitId;
		}

		public void Load()
		{
			loaded = true;
		}

		public void Show()
		{
			if (loaded)
			{
				loaded = false;
				Console.WriteLine("[ad] fullscreen " + adUnitId + " shown");
			}
		}
	}
}
