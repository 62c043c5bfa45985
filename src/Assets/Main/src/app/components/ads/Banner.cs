/*
 * Wraps a Google Mobile Ads banner whose visibility depends on two flags: whether the caller wants
 * it shown and whether an ad has loaded. InitBanner must run first to create the hidden view and
 * hook its events. ShowBanner then either requests an ad or shows the loaded one, and the load
 * callback shows it if still wanted.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;
namespace Assets.Main.src.app.components.ads
{
	public class Banner
	{
		private BannerView m_Banner;
		private bool m_BannerLoaded;
		private float m_InitTime;
		private bool m_ShowBanner;
		public Banner()
		{
			this.m_InitTime = Time.time;
		}
		public bool IsEnabled()
		{
			return this.m_ShowBanner && this.m_BannerLoaded;
		}
		public void ShowBanner()
		{
			if (!this.CanShowBanner())
			{
				return;
			}
			if (!this.m_BannerLoaded)
			{
				// ShowBanner needs InitBanner to have run first, since m_Banner is used here
				// without a null check.
				this.LoadBanner();
			}
			else
			{
				this.m_Banner.Show();
			}
			this.m_ShowBanner = true;
		}
		public void HideBanner()
		{
			if (this.m_Banner != null)
			{
				this.m_Banner.Hide();
			}
			this.m_ShowBanner = false;
		}
		public void InitBanner()
		{
			if (this.m_Banner == null)
			{
				this.m_Banner = new BannerView("YOUR_AD_UNIT_ID", AdSize.SmartBanner, AdPosition.BottomRight);
				this.m_Banner.OnAdLoaded += new EventHandler<EventArgs>(this.AdMobBannerLoaded);
				this.m_Banner.OnAdClosed += new EventHandler<EventArgs>(this.AdMobBannerClosed);
				this.m_Banner.Hide();
			}
		}
		public void AdMobBannerLoaded(object sender, EventArgs args)
		{
			this.m_BannerLoaded = true;
			if (this.m_ShowBanner)
			{
				// Shows an ad that finished loading after ShowBanner was called.
				this.m_Banner.Show();
			}
		}
		public void AdMobBannerClosed(object sender, EventArgs args)
		{
			// Counting a closed ad as unloaded makes the next ShowBanner request a fresh one.
			this.m_BannerLoaded = false;
		}
		public int BannerSize()
		{
			if (this.m_Banner == null)
			{
				return 0;
			}
			// Heights are compared in 160-dpi units: at 320 dpi and 1280 px, 400 scales to 800 and
			// 720 to 1440, so this returns 100.
			if (Screen.height <= (int)(400f * (Screen.dpi / 160f)))
			{
				return Mathf.RoundToInt(32f * Screen.dpi / 160f);
			}
			if (Screen.height <= (int)(720f * (Screen.dpi / 160f)))
			{
				return Mathf.RoundToInt(50f * Screen.dpi / 160f);
			}
			return Mathf.RoundToInt(90f * Screen.dpi / 160f);
		}
		public bool CanShowBanner()
		{
			return Banner.IsBannerEnabled() && !this.IsBannerSaveZone();
		}
		public bool IsBannerSaveZone()
		{
			return false;
		}
		public static bool IsBannerEnabled()
		{
			return true;
		}
		private void LoadBanner()
		{
			// IsEnabled reports false until AdMobBannerLoaded fires for this request.
			this.m_BannerLoaded = false;
			AdRequest request = new AdRequest.Builder().AddTestDevice("YOUR_TEST_DEVICE_ID").Build();
			this.m_Banner.LoadAd(request);
		}
	}
}
