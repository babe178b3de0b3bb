/*
 * Ties together the store, ads, sound, language, cross-promotion and rate prompt for the whole
 * game. StartSystem fetches the other systems and applies the persisted language and volume. Only
 * when m_iapOn is set does it start the store with the products from m_lockScenesProducts, and it
 * sets up reward, interstitial and banner ads if ads should show. OnChangeScene switches
 * background music, drives the rate prompt counter and advances the interstitial interval.
 * Purchases arrive through ReceiveMessage, which records lock products in PtdPersister and saves.
 * Most members read fields filled by StartSystem, so it must run first.
 */
using System;
using System.Collections.Generic;
using Norvelix.Core;
using Norvelix.Generic;
using Norvelix.Monetization;
using Norvelix.Pretend;
using UnityEngine;
using KidozSDK;
using Norvelix.Monetization.Store;
using Norvelix.Audio;
using UnityEngine.SceneManagement;
using Norvelix.Locale;
using Norvelix.Serialization;
using Norvelix;

namespace Dravatia.Pretend {
	public class NordetorPtdSystem : PtdSystem, Norvelix.Generic.IObserver<PostPurchaseSuccessEv> {
		/// <summary>
		/// Sound names for the menu and gameplay music that OnChangeScene switches between.
		/// </summary>
		const string m_bgmMenu = "bg_kids_menu";
		const string m_bgmGame = "bg_kids_gameplay";

		[Header("More Games Link")]
		public string MoreAndroid1 = "https://play.google.com/store/apps/details?id=com.example.moregames&hl=en";
		public string MoreIOS1 = "https://itunes.apple.com/us/app/example-more-games/id000000000?mt=8";

		[Header("IAP")]
		public bool m_iapOn;
		[Header("ADS")]
		[ConditionalHide("m_iapOn", true)]
		public KidozData m_kidozData;

		[Header("REWARDED")]
		[ConditionalHide("m_iapOn", true)]
		public RewardFBData m_rewardFb;
		[ConditionalHide("m_iapOn", true)]
		public UnityAdData m_rewardUnity;
		[ConditionalHide("m_iapOn", true)]
		public RewardAdmobData m_rewardAdmob;
		[ConditionalHide("m_iapOn", true)]
		public RewardKidozData m_rewardKidoz;

		[Header("INTERSTITIAL")]
		[ConditionalHide("m_iapOn", true)]
		public int m_interstitialAdsFrequency = 3;
		[ConditionalHide("m_iapOn", true)]
		public InterstitialKidozData m_interstitialKidoz;
		[ConditionalHide("m_iapOn", true)]
		public InterstitialAdmobData m_interstitialAdmob;
		[ConditionalHide("m_iapOn", true)]
		public InterstitialFBData m_interstitialFacebook;
		[ConditionalHide("m_iapOn", true)]
		public InterstitialAppLovinData m_interstitialAppLovin;
		[ConditionalHide("m_iapOn", true)]
		public UnityAdData m_interstitialUnity;

		[ConditionalHide("m_iapOn", true)]
		public List<LockedStoreData> m_lockScenesProducts = new List<LockedStoreData>();

		AdSystem m_adsSystem;
		AdInterstitialManager m_interstitialManager;
		SfxManager m_sfxManager;
		GamePersisters m_persisters;
		PtdPersister m_ptdPersister;
		StoreManager m_store;

        [Header("BANNER")]
        public BannerAdmobData m_bannerAdmob;
        public bool m_hideBanner;
        private GoogleMobileAds.Api.BannerView m_banner;
					
        NordetorPtdStoreView m_storeView;
		CrossPromo.CrossPromoManager m_crossPromoManager;
		RateGameSystem.RateGameManager m_rateGameManager;


		/// <summary>
		/// The iOS link on an iPhone, else the Android link.
		/// </summary>
		public string MoreGameLink{
			get {
				return Application.platform == RuntimePlatform.IPhonePlayer ? MoreIOS1 : MoreAndroid1;
			}
		}

		public bool IsPaidVersion{
			get { 
				return !m_iapOn;
			} 
		}

		#region implemented abstract members of CavSystem

		public override void StartSystem(CavEngine gameEngine) {
			base.StartSystem(gameEngine);

			m_store = gameEngine.GetSystem<StoreManager>();
			// Registers for purchase messages, which arrive in ReceiveMessage.
			m_store.Messenger.AddObserver(this);
			m_storeView = m_store.View as NordetorPtdStoreView;

			m_adsSystem = gameEngine.GetSystem<AdSystem>();
			m_interstitialManager = m_adsSystem.GetManager<AdInterstitialManager>();

			m_persisters = gameEngine.GetSystem<GamePersisters>();
			m_ptdPersister = m_persisters.GetPersister<PtdPersister>();
			var localization = gameEngine.GetSystem<LocalizationManager>();
			localization.Lang = m_ptdPersister.Language;

			m_sfxManager = gameEngine.GetSystem<AudioSystem>().GetManager<SfxManager>();
			m_sfxManager.Volume = m_ptdPersister.SoundVolume;

			m_crossPromoManager = gameEngine.GetSystem<CrossPromo.CrossPromoManager>();
			// Cross-promotion is told the current ad state now, and again after a lock product is
			// bought.
			m_crossPromoManager.SetAdsStatus(ShouldShowAds());

			m_rateGameManager = gameEngine.GetSystem<RateGameSystem.RateGameManager>();

			if(m_iapOn)
			{
				// The store is started only once; later calls reuse it.
				if (!m_store.HasInitialized) {
					print("init store");
					List<StoreProductData> products = new List<StoreProductData>();
					for(int i = 0; i < m_lockScenesProducts.Count; ++i)
						products.Add(m_lockScenesProducts[i].ProductData);
					m_store.InitStore(products, StoreType.Unity);
				}
				if(ShouldShowAds()) 
				{ 
					var rewardManager = m_adsSystem.GetManager<AdRewardManager>();
					// Each reward network is added only if its data has m_shouldLoad set.
					if(m_rewardFb.m_shouldLoad) 
					{
						rewardManager.Add(new FBAdsReward(m_rewardFb, rewardManager));
					}
					if(m_rewardUnity.m_shouldLoad) 
					{
						UnityEngine.Advertisements.Advertisement.Initialize(m_rewardUnity.GameId);
						rewardManager.Add(new UnityAdReward(m_rewardUnity.m_showOrder));
					}
					if(m_rewardAdmob.m_shouldLoad) 
					{
						rewardManager.Add(new AdMobReward(m_rewardAdmob));
					}
					if (m_kidozData.m_shouldLoad)
					{        
						rewardManager.Add(new KidozReward(m_rewardKidoz.m_showOrder));
					}

					// Interstitials and the banner are set up only while the interstitial manager
					// is still uninitialized.
					if(!m_interstitialManager.HasInitialized) {
						m_interstitialManager.Init(m_interstitialAdsFrequency);
						if (m_kidozData.m_shouldLoad)
						{        
							Kidoz.Create();
							Kidoz.init(m_kidozData.m_publisherId, m_kidozData.m_securityToken);
							// The Kidoz interstitial is added later, from the init success
							// callback, and not during this call.
							Kidoz.initSuccess += (obj) =>
							{
								print("kidoz init success, init interstitial");
								m_interstitialManager.Add(new KidozInterstitial(m_interstitialKidoz.m_showOrder));
							};
						}
						if(m_interstitialAdmob.m_shouldLoad) 
						{
							m_interstitialManager.Add(new AdMobInterstitial(m_interstitialAdmob));
						}
						if(m_interstitialFacebook.m_shouldLoad) 
						{
							m_interstitialManager.Add(new FBAdsInterstitial(m_interstitialFacebook, m_interstitialManager));
						}
						if(m_interstitialAppLovin.m_shouldLoad) 
						{
							m_interstitialManager.Add(new AppLovinInterstitial(m_interstitialAppLovin));
						}
						if(m_interstitialUnity.m_shouldLoad) 
						{
							m_interstitialManager.Add(new UnityAdInterstitial(m_interstitialUnity));
						}
						// Unless m_hideBanner is set, a bottom banner is created from the trimmed
						// app and unit ids and then loaded; load failures are only printed.
						if(!m_hideBanner) {
                            GoogleMobileAds.Api.MobileAds.Initialize(m_bannerAdmob.AppId.Trim());
                            GoogleMobileAds.Api.AdRequest request = new GoogleMobileAds.Api.AdRequest.Builder().Build();
                            m_banner = new GoogleMobileAds.Api.BannerView(m_bannerAdmob.UnitId.Trim(), GoogleMobileAds.Api.AdSize.SmartBanner, GoogleMobileAds.Api.AdPosition.Bottom);
                            m_banner.OnAdFailedToLoad += (sender, e) => {
                                print(e.Message);
							};
							m_banner.LoadAd(request);
							

						}
				   }
				}
			}
		}

		public override void OnChangeScene(int index) {
			base.OnChangeScene(index);
			// Scene 0 plays the menu music. Other scenes stop it and start the gameplay music only
			// if it is not already playing, so the gameplay music carries on across game scenes.
			if(index == 0) {
				m_sfxManager.StopAudioByName(m_bgmGame);
				m_sfxManager.PlaySound(m_bgmMenu, -1);
			} else {
				m_sfxManager.StopAudioByName(m_bgmMenu);
				if(m_sfxManager.IsSoundPlaying(m_bgmGame) == false) {
					m_sfxManager.PlaySound(m_bgmGame, -1);
				}
			}

			bool rate=false;
			// When this check is enabled, the rate prompt shows once the counter is exceeded and
			// showing is not stopped; otherwise, unless showing is stopped, the counter grows by
			// one.
			if (m_rateGameManager.m_checkCounterOnChangeScene)
			{
				if ( m_rateGameManager.IsExceedCounter() && !m_rateGameManager.IsStopShowRate() )
				{
					m_rateGameManager.Show (false);
					rate = true;
				}
				else if ( !m_rateGameManager.IsStopShowRate() ) {
					m_rateGameManager.AddCount ();
				}
			}

			// The interstitial interval advances only when ads should show and no rate prompt
			// opened on this change.
			if(ShouldShowAds() == false)
				return;
			if(rate) return;

			m_interstitialManager.AddInterval();
		}

		public override bool CanOpenScene(string sceneId) {
			return true;
		}
		#endregion

		#region IObserver implementation

		public void ReceiveMessage(PostPurchaseSuccessEv ev) {
			// Only purchases that match a lock product are recorded and update the ad state, but
			// all persisters are saved for every purchase message.
			LockedStoreData lockData = m_lockScenesProducts.Find(x => x.ProductData.m_id == ev.PurchaseId);
			if(lockData != null) {
				m_ptdPersister.SetProduct(lockData.ProductData.m_id);
				m_crossPromoManager.SetAdsStatus(ShouldShowAds());
			}
			m_persisters.SaveAll();
		}
		#endregion

		#region ExtensionMethods

		public bool IsSoundOn{
			get { 
				return m_sfxManager.Volume > 0 ;
			}
			// True sets the volume to 1 and false sets it to 0, and the new volume is also written
			// to PtdPersister.SoundVolume.
			set { 
				m_sfxManager.Volume = value ? 1 : 0;
				m_ptdPersister.SoundVolume = m_sfxManager.Volume;
			}
		}

		/// <summary>
		/// Ads show only when IAP is on, ads are not removed and no product is owned.
		/// </summary>
		public bool ShouldShowAds() {
			if(m_iapOn == false) return false;
			if(m_ptdPersister.AdsRemoved) return false;
			if(m_ptdPersister.HasAnyProduct()) return false;
			return true;
		}

		public void RestorePurchase() {
			m_store.RestorePurchase();
		}

		public void RemoveAds() {
			// Opens the store popup for the first entry of m_lockScenesProducts.
			m_storeView.Show(m_lockScenesProducts[0]);
		}
		#endregion
	}
}
