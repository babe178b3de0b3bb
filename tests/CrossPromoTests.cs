/*
 * Checks the cross-promo feature. A list is fetched from a URL and stored as crosspromo.txt, with
 * its images kept under a crosspromo folder. The stored list is what a later run shows when its
 * fetch fails or cannot be parsed. The banner fills its icon slots on the menu and hides during
 * play, and a popup steps through its entries on the menu unless ads are off. The persister's
 * comparisons and fetch interval are also checked on a bare instance.
 */
using System.Collections.Generic;
using System.IO;
using CrossPromo;
using UnityEngine;
using Xunit;
using IconData = CrossPromo.CrossPromoPersisterData.IconData;

namespace Tests
{
    public class CrossPromoTests
    {
        [Fact]
        public void ListIsFetchedStoredAndKeptAcrossRuns()
        {
            var data = Play.NewDataFolder();
            var game = Play.Start(data);

            // The stored file must match the fetched list text exactly.
            Assert.Equal(File.ReadAllText(new System.Uri(Play.ListUrl).LocalPath), File.ReadAllText(Path.Combine(data, "crosspromo.txt")));
            Assert.True(File.Exists(Path.Combine(data, "crosspromo", "banner2.png")));
            Assert.True(File.Exists(Path.Combine(data, "crosspromo", "popup1.png")));
            Assert.True(game.m_banner.IsVisible());
            // Two banners take two slots placed mirror-wise about x = 0, and the third slot is
            // hidden.
            Assert.Equal(-game.m_banner.m_icons[0].GetX(), game.m_banner.m_icons[1].GetX());
            Assert.False(game.m_banner.m_icons[2].gameObject.activeSelf);

            // A second run with a list that fails shows the stored banners and keeps the list.
            game = Play.Start(data, "file:///nowhere/list.json");
            Play.Run(2);
            Assert.True(game.m_banner.IsVisible());
            Assert.Contains("banner1", File.ReadAllText(Path.Combine(data, "crosspromo.txt")));

            // An iPhone fetches the iOS list, and a strip with fewer slots than banners lays out its own.
            game = Play.Start(Play.NewDataFolder(), "file:///nowhere/list.json", x =>
            {
                Application.platform = RuntimePlatform.IPhonePlayer;
                x.m_crossPromo.m_jsonUrlIOS = Play.ListUrl;
                x.m_banner.m_icons.RemoveRange(1, 2);
                ((RectTransform)x.m_banner.m_icons[0].transform).anchoredPosition = new Vector2(50, 0);
            });
            Assert.True(game.m_banner.IsVisible());
            Assert.Equal(0, game.m_banner.m_icons[0].GetX());
        }

        [Fact]
        public void BannerHidesInPlayAndPopupCyclesOnTheMenu()
        {
            var game = Play.Start(Play.NewDataFolder());
            // Each banner icon opens the URL of its own entry when pressed.
            Assert.Contains("[open url] https://example.com/banner2", Play.Output(() => game.m_banner.m_icons[1].OnPress()));

            Play.Load(1);
            // The banner hides on scene 1. Back on scene 0 the popup is not shown at once, only
            // after two more seconds of frames.
            Assert.False(game.m_banner.IsVisible());
            Play.Load(0);
            Assert.False(game.m_popup.IsVisible());
            Play.Run(2);
            Assert.True(game.m_banner.IsVisible());
            Assert.True(game.m_popup.IsVisible());
            // Pressing the popup opens its entry's URL and closes the popup.
            Assert.Contains("https://example.com/popup1", Play.Output(() => game.m_popup.m_icon.OnPress()));
            Assert.False(game.m_popup.IsVisible());

            // Each Show(0) moves on to the next entry, popup2 and then back to popup1, so the two
            // entries alternate.
            game.m_popup.Show(0);
            Assert.Contains("https://example.com/popup2", Play.Output(() => game.m_popup.m_icon.OnPress()));
            game.m_popup.Show(0);
            Assert.Contains("https://example.com/popup1", Play.Output(() => game.m_popup.m_icon.OnPress()));

            // With ads off the popup stays away; the banner does not.
            game.m_crossPromo.SetAdsStatus(false);
            Play.Load(1);
            Play.Load(0);
            Play.Run(2);
            Assert.True(game.m_banner.IsVisible());
            Assert.False(game.m_popup.IsVisible());
            game.m_crossPromo.SetAdsStatus(true);
            Play.Load(1);
            Play.Load(0);
            Play.Run(2);
            Assert.True(game.m_popup.IsVisible());
        }

        [Fact]
        public void FailedOrMalformedListsKeepTheStoredOneAndFailuresRetry()
        {
            var data = Play.NewDataFolder();
            var bad = Path.Combine(data, "bad.json");
            Play.Start(data);
            var stored = File.ReadAllText(Path.Combine(data, "crosspromo.txt"));

            // Text that is not JSON leaves the stored list unchanged.
            File.WriteAllText(bad, "{ not json");
            Play.Start(data, new System.Uri(bad).ToString());
            Assert.Equal(stored, File.ReadAllText(Path.Combine(data, "crosspromo.txt")));

            // A failed fetch is tried again at the next menu visit; a parsed one waits the interval.
            var game = Play.Start(data, "file:///nowhere/list.json");
            // A failed fetch is logged, and the next return to the menu tries again.
            Assert.Contains("Json Load Failed", Play.Output(() => { Play.Load(1); Play.Load(0); }));
            game = Play.Start(data);
            // After a successful fetch, the next menu visit is refused as too soon.
            Assert.Contains("interval too short", Play.Output(() => { Play.Load(1); Play.Load(0); }));

            // An empty string, unlike null, is passed through as the URL, and DownloadJson reports
            // it as empty.
            game = Play.Start(data, "");
            Assert.Contains("empty json url", Play.Output(() => game.m_crossPromo.DownloadJson()));
        }

        [Fact]
        public void StoredDataComparesBySlotOrBySearch()
        {
            var persister = new GameObject().AddComponent<CrossPromoPersister>();
            var a = new IconData { img = "a.png", url = "a" };
            var b = new IconData { img = "b.png", url = "b" };
            var stored = new List<IconData> { a, b };

            // With a slot index, only that slot is compared, by value. With -1 the whole list is
            // searched. An index past the end (5 with two entries) still finds a.
            Assert.True(persister.IsInStoredData(stored, new IconData { img = "b.png", url = "b" }, 1));
            Assert.False(persister.IsInStoredData(stored, b, 0));
            Assert.True(persister.IsInStoredData(stored, b, -1));
            Assert.True(persister.IsInStoredData(stored, a, 5));
            // The URL counts as well as the image, so a matching image with another URL is not
            // found.
            Assert.False(persister.IsInStoredData(stored, new IconData { img = "a.png", url = "other" }, -1));
            // Lists of different lengths are not similar.
            Assert.False(persister.IsTotalDataSimilar(stored, new List<IconData> { a }));

            // The first check within 3600 s passes and the second fails; OnLoadFailed clears this,
            // so the next check passes again.
            Assert.True(persister.IsIntervalValid(3600));
            Assert.False(persister.IsIntervalValid(3600));
            persister.OnLoadFailed();
            Assert.True(persister.IsIntervalValid(3600));
        }
    }
}
