using System.Linq;
using UnityEngine.Purchasing;
using Xunit;

namespace Tests
{
    public class SettingsTests
    {
        /// <summary>
        /// Product id of the remove-ads purchase, as saved in pretend.txt.
        /// </summary>
        private const string Product = "com.example.pretend.removeads";

        [Fact]
        public void MusicFollowsTheSceneAndSettingsAreKept()
        {
            var data = Play.NewDataFolder();
            var game = Play.Start(data);
            var output = Play.Output(() => { Play.Load(1); Play.Load(1); Play.Load(0); });
            // Loading scene 1 twice starts gameplay music only once, and returning to scene 0
            // switches to menu music.
            Assert.Equal(1, output.Split('\n').Count(x => x.Contains("[sound] bg_kids_gameplay")));
            Assert.Contains("[sound] bg_kids_menu", output);

            game.m_menu.ToggleSound();
            Assert.True(game.m_menu.m_soundOffBtn.activeSelf);
            game.m_locale.SetLanguage("zh");
            // Pausing the app is sent before the rebuild, and the next Start reads back sound off
            // and zh.
            UnityEngine.Player.Send("OnApplicationPause", true);

            game = Play.Start(data);
            Assert.False(game.m_pretend.IsSoundOn);
            Assert.True(game.m_menu.m_soundOffBtn.activeSelf);
            Assert.Equal("zh", game.m_locale.Lang);
        }

        [Fact]
        public void MenuButtonsOpenLinksAndScenes()
        {
            var game = Play.Start(Play.NewDataFolder());
            Assert.Contains("[open url] https://play.google.com/store/apps/details?id=com.example.moregames", Play.Output(game.m_menu.OnMoreGames1));
            UnityEngine.Application.platform = UnityEngine.RuntimePlatform.IPhonePlayer;
            // On iPhone the same button opens an App Store link instead.
            Assert.Contains("[open url] https://itunes.apple.com/", Play.Output(game.m_menu.OnMoreGames1));
            Assert.True(game.m_menu.m_storeBtns[0].activeSelf);
            game.m_menu.ToGame();
            Play.Run(0.2f);
            Assert.Equal(1, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);

            // With IAP off the store button is hidden and ads are not shown.
            game = Play.Start(Play.NewDataFolder(), null, x => x.m_pretend.m_iapOn = false);
            Assert.False(game.m_menu.m_storeBtns[0].activeSelf);
            Assert.False(game.m_pretend.ShouldShowAds());
        }

        [Fact]
        public void StorePopupBuysOnlyWhenTheStorePays()
        {
            var data = Play.NewDataFolder();
            var game = Play.Start(data);
            game.m_menu.RemoveAds();
            Assert.True(game.m_storeView.gameObject.activeSelf);
            Assert.Equal("PLAY WITHOUT ADS", game.m_storeView.m_desc.text);
            Assert.Equal("$1.99", game.m_storeView.m_price.text);
            Assert.Same(game.m_pretend.m_lockScenesProducts[0].BgPopUp, game.m_storeView.m_bg.sprite);

            // The store has not accepted payment yet, so the purchase fails: ads stay on and the
            // popup stays open.
            game.m_storeView.Purchase();
            Assert.True(game.m_pretend.ShouldShowAds());
            Assert.True(game.m_storeView.gameObject.activeSelf);

            // Once the store accepts payment the purchase closes the popup, turns ads off and
            // saves the product id.
            StandInStore.AcceptPayment(Product);
            game.m_storeView.Purchase();
            Assert.False(game.m_storeView.gameObject.activeSelf);
            Assert.False(game.m_pretend.ShouldShowAds());
            Assert.Contains(Product, System.IO.File.ReadAllText(System.IO.Path.Combine(data, "pretend.txt")));
            // Loading scenes 0 and 1 in turn makes four changes with no interstitial, and the
            // cross-promo popup is also kept away.
            Assert.DoesNotContain("interstitial", Play.Output(() => { for (int i = 0; i < 4; i++) Play.Load(i % 2); }));
            Play.Run(2);
            Assert.False(game.m_popup.IsVisible());
            Assert.Contains("restor", Play.Output(game.m_menu.RestorePurchase));
        }

        [Fact]
        public void InterstitialEveryThirdChangeNotCountingTheRatePrompt()
        {
            // A counter of 4 places the rate prompt on the fourth change.
            var game = Play.Start(Play.NewDataFolder(), null, x => x.m_rate.m_showCounter = 4);
            var shown = Enumerable.Range(1, 8).Where(i =>
            {
                // Odd i loads scene 1 and even i loads scene 0, so every step is a real change.
                var output = Play.Output(() => Play.Load(i % 2));
                if (i == 4)
                {
                    Assert.True(game.m_rate.m_viewObj.activeSelf);
                    // Answering "no" ends the prompt so later changes are counted for
                    // interstitials again.
                    game.m_rate.OnButtonPress("no");
                    Play.Run(0.5f);
                }
                return output.Contains("interstitial admob_interstitial shown");
            }).ToArray();
            // The opening scene and changes 1 to 3 are counted; the prompt at change 4 is not,
            // and once it is answered the changes count again.
            Assert.Equal(new[] { 2, 6 }, shown);
        }
    }
}
