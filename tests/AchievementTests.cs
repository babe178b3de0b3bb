/*
 * Exercises the achievements panel of the example game. Achievement cells are copied from a
 * template under one parent, and each unlock ticks its cell and fills a heart counter toward a
 * reward. The third unlock resets that counter, shows the reward group and tells gift observers. A
 * second Start on the same data folder shows what was kept. Further facts cover showing the panel
 * per scene, drag scrolling and the chosen language.
 */
using System.Collections.Generic;
using System.Linq;
using Dravatia.Pretend;
using Norvelix.Pretend;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Tests
{
    public class AchievementTests
    {
        /// <summary>
        /// Records gift ids in the order they arrive, so an assertion can check that exactly one
        /// gift was handed out.
        /// </summary>
        private class GiftObserver : IAchievementGiftObserver
        {
            public readonly List<string> m_gifts = new List<string>();

            public void OnObtainedGift(string id) => m_gifts.Add(id);
        }

        /// <summary>
        /// The cells are the template's siblings under one parent, found in hierarchy order;
        /// passing true also returns inactive ones.
        /// </summary>
        private static List<NordetorPtdAchievementCell> Cells(Example.Scenes game)
        {
            return game.m_achievements.m_templateCell.transform.parent.gameObject.GetComponentsInChildren<NordetorPtdAchievementCell>(true).ToList();
        }

        [Fact]
        public void AchievementsTickGiveHeartsAndGiftsAndAreKept()
        {
            var data = Play.NewDataFolder();
            var game = Play.Start(data);
            var cells = Cells(game);
            // One cell per entry of Example.Scenes.Achievements, in the same order, so cell 0 is
            // the cooking one and cell 1 the bath one.
            Assert.Equal(Example.Scenes.Achievements, cells.Select(x => x.Id));
            Assert.Equal("Cook a meal", cells[0].m_txtDesc.text);
            Assert.NotSame(cells[0].m_txtDesc, cells[1].m_txtDesc);
            Assert.False(game.m_achievements.m_view.activeSelf);

            Play.Load(1);
            var observer = new GiftObserver();
            game.m_achievements.AddGiftObserver(observer);
            game.m_achievements.AddAchievement("ach_bath");
            Assert.True(cells[1].m_imgTick.gameObject.activeSelf);
            Assert.Equal("1/3", game.m_achievements.m_txtHeart.text);
            // Play.Output captures the console, so the first unlock of ach_cook is seen to play
            // the unlock sound.
            Assert.Contains("[sound] unlock_achievement", Play.Output(() => game.m_achievements.AddAchievement("ach_cook")));
            // Adding ach_cook a second time leaves the counter at 2/3, so a repeated unlock is not
            // counted twice.
            game.m_achievements.AddAchievement("ach_cook");
            Assert.Equal("2/3", game.m_achievements.m_txtHeart.text);
            Assert.False(game.m_achievements.m_groupReward.activeSelf);
            // Third unlock: the counter wraps from 2/3 to 0/3, the reward group appears and the
            // observer receives gift_hat once.
            game.m_achievements.AddAchievement("ach_feed");
            Assert.Equal("0/3", game.m_achievements.m_txtHeart.text);
            Assert.True(game.m_achievements.m_groupReward.activeSelf);
            Assert.Equal(new[] { "gift_hat" }, observer.m_gifts);
            Assert.True(game.m_achievements.HasObtainedGift("gift_hat"));
            UnityEngine.Application.Quit();

            // Rebuilt on the same data folder, so the ticks, the gift and the counter below are
            // read back from what was stored.
            game = Play.Start(data);
            Play.Load(1);
            // Cell 3 comes back ticked while cell 2 stays clear, so each kept unlock ticks only
            // its own cell.
            Assert.True(Cells(game)[3].m_imgTick.gameObject.activeSelf);
            Assert.False(Cells(game)[2].m_imgTick.gameObject.activeSelf);
            Assert.True(game.m_achievements.HasObtainedGift("gift_hat"));
            Assert.Equal("0/3", game.m_achievements.m_txtHeart.text);
        }

        [Fact]
        public void ViewTogglesScrollsAndHidesOnListedScenes()
        {
            // Scene 1 is added to the hidden list before the first frame, so the panel stays
            // inactive there. Calling OnChangeScene(2) directly shows it again.
            var game = Play.Start(Play.NewDataFolder(), null, x => x.m_achievements.m_hiddenOnSpesificScene.Add(1));
            Assert.False(game.m_achievements.gameObject.activeSelf);
            Play.Load(1);
            Assert.False(game.m_achievements.gameObject.activeSelf);
            game.m_achievements.OnChangeScene(2);
            Assert.True(game.m_achievements.gameObject.activeSelf);

            // Each ToggleShow flips the view and plays the matching paper sound: open first, then
            // close.
            Assert.Contains("paper_open", Play.Output(game.m_achievements.ToggleShow));
            Assert.True(game.m_achievements.m_view.activeSelf);
            Assert.Contains("paper_close", Play.Output(game.m_achievements.ToggleShow));

            // Seven cells scroll at most 4 * 116 + 4 * 5 - 58 = 426.
            var list = game.m_achievements.m_templateCell.transform.parent.GetComponent<RectTransform>();
            // A 300 drag stays in range. The next 300 would reach 600 and is clamped to 426, and
            // the -900 drag is clamped at 0.
            list.GetComponent<IBeginDragHandler>().OnBeginDrag(new PointerEventData());
            list.GetComponent<IDragHandler>().OnDrag(new PointerEventData { delta = new Vector2(0, 300) });
            Assert.Equal(300, list.anchoredPosition.y);
            list.GetComponent<IDragHandler>().OnDrag(new PointerEventData { delta = new Vector2(0, 300) });
            Assert.Equal(426, list.anchoredPosition.y);
            list.GetComponent<IDragHandler>().OnDrag(new PointerEventData { delta = new Vector2(0, -900) });
            Assert.Equal(0, list.anchoredPosition.y);
        }

        [Fact]
        public void LanguageIsChosenKeptAndFollowedByTexts()
        {
            var data = Play.NewDataFolder();
            var game = Play.Start(data);
            game.m_locale.Show(true);
            // Choosing a language closes the locale panel, and lookups use the new language at
            // once.
            game.m_locale.SetLanguage("zh");
            Assert.False(game.m_locale.gameObject.activeSelf);
            Assert.Equal("做一顿饭", game.m_locale.GetLocalizedText("ach_cook"));
            UnityEngine.Application.Quit();

            // A new run on the same folder starts in zh, and cell texts are built in it.
            game = Play.Start(data);
            Assert.Equal("zh", game.m_locale.Lang);
            Assert.Equal("做一顿饭", Cells(game)[0].m_txtDesc.text);
        }
    }
}
