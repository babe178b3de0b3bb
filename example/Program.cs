// The start: plays Unity's part for the game. It builds the scenes, runs frames and presses the
// buttons that Unity's onClick would call, and the game prints what it does.
// Arguments: [cross-promo list URL] [data folder]; without them it writes a list of its own.
using System;
using System.IO;
using Norvelix.Pretend;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace Example
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Application.persistentDataPath = args.Length > 1 ? args[1] : Path.Combine(Path.GetTempPath(), "pretend-example");
            var listUrl = args.Length > 0 ? args[0] : Scenes.WriteList(Path.Combine(Path.GetTempPath(), "pretend-example-list"));
            Console.WriteLine("data folder: " + Application.persistentDataPath + ", cross-promo list: " + listUrl);

            Step("start: the engine and the menu");
            var game = Scenes.Build(listUrl);
            Run(3);
            Console.WriteLine("language: " + game.m_locale.Lang + ", sound on: " + game.m_pretend.IsSoundOn);
            Console.WriteLine("banner shown: " + game.m_banner.IsVisible() + ", icons at " + game.m_banner.m_icons[0].GetX() + " and " + game.m_banner.m_icons[1].GetX());

            Step("tap the first banner");
            game.m_banner.m_icons[0].OnPress();

            Step("sound off, then on");
            game.m_menu.ToggleSound();
            Console.WriteLine("sound on: " + game.m_pretend.IsSoundOn + ", sound-off button shown: " + game.m_menu.m_soundOffBtn.activeSelf);
            game.m_menu.ToggleSound();
            Console.WriteLine("sound on: " + game.m_pretend.IsSoundOn + ", sound-off button shown: " + game.m_menu.m_soundOffBtn.activeSelf);

            Step("remove ads: the store popup, and a purchase");
            game.m_menu.RemoveAds();
            Console.WriteLine("store popup: " + game.m_storeView.m_desc.text + " " + game.m_storeView.m_price.text + ", shown: " + game.m_storeView.gameObject.activeSelf);
            game.m_storeView.Purchase();
            Console.WriteLine("ads shown: " + game.m_pretend.ShouldShowAds());
            game.m_storeView.ShowStoreView(false);
            game.m_menu.RestorePurchase();

            Step("more games");
            game.m_menu.OnMoreGames1();

            Step("language picker");
            game.m_locale.Show(true);
            game.m_locale.SetLanguage(game.m_locale.Lang == "en" ? "zh" : "en");
            Console.WriteLine("language: " + game.m_locale.Lang + ", picker shown: " + game.m_locale.gameObject.activeSelf + ", ach_cook: " + game.m_locale.GetLocalizedText("ach_cook"));

            Step("play");
            game.m_menu.ToGame();
            Run(1);
            Console.WriteLine("banner shown: " + game.m_banner.IsVisible() + ", achievements shown: " + game.m_achievements.gameObject.activeSelf);
            foreach (var pair in new[] { new[] { "b_1", "a_2" }, new[] { "c_1", "d_1" }, new[] { "a_1", "c_1" }, new[] { "a_1" } })
            {
                game.PutInPlace(pair);
                Console.WriteLine("mix " + string.Join(" and ", pair));
                game.m_play.BroadcastEvent(new BaseSenderEv("button", "ev_mix"));
            }
            game.m_play.BroadcastEvent(new BaseSenderEv("button", "ev_turn"));

            Step("achievements");
            game.m_achievements.ToggleShow();
            foreach (var id in new[] { "ach_cook", "ach_bath", "ach_dress", "ach_cook" })
            {
                game.m_achievements.AddAchievement(id);
                Console.WriteLine("added " + id + ": hearts " + game.m_achievements.m_txtHeart.text + ", gift shown: " + game.m_achievements.m_groupReward.activeSelf);
            }
            var list = game.m_achievements.m_templateCell.transform.parent;
            var drag = list.GetComponent<IDragHandler>();
            list.GetComponent<IBeginDragHandler>().OnBeginDrag(new PointerEventData());
            drag.OnDrag(new PointerEventData { delta = new Vector2(0, 150) });
            list.GetComponent<IEndDragHandler>().OnEndDrag(new PointerEventData());
            Run(1);
            Console.WriteLine("list scrolled to " + list.GetComponent<RectTransform>().anchoredPosition.y);
            game.m_achievements.ToggleShow();

            Step("back to the menu: the popup");
            SceneManager.LoadScene(0);
            Run(3);
            Console.WriteLine("popup shown: " + game.m_popup.IsVisible());
            if (game.m_popup.IsVisible())
            {
                game.m_popup.m_icon.OnPress();
            }

            Step("more scene changes: interstitials and the rate prompt");
            for (int i = 0; i < 4 && !game.m_rate.m_viewObj.activeSelf; i++)
            {
                SceneManager.LoadScene(i % 2 == 0 ? 1 : 0);
                Run(1);
            }
            Console.WriteLine("rate prompt shown: " + game.m_rate.m_viewObj.activeSelf);
            if (game.m_rate.m_viewObj.activeSelf)
            {
                game.m_rate.OnButtonPress("ok");
                Run(1);
            }

            Step("quit");
            Application.Quit();
        }

        private static void Step(string name)
        {
            Console.WriteLine();
            Console.WriteLine("== " + name);
        }

        /// <summary>
        /// Runs frames of a tenth of a second.
        /// </summary>
        private static void Run(float seconds)
        {
            for (int i = 0; i < seconds * 10; i++)
            {
                Player.Frame(0.1f);
            }
        }
    }
}
