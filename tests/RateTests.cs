/*
 * Checks the rate prompt. It appears after a set count of scene changes, and "ok" opens the store
 * page for the platform and is kept across runs. "close" hides the prompt after a delay but it
 * returns on the next change, and "no" stops further prompts without opening a link.
 */
using Xunit;

namespace Tests
{
    public class RateTests
    {
        [Fact]
        public void PromptShowsAfterThreeCountedChangesAndAnswersAreKept()
        {
            var data = Play.NewDataFolder();
            var game = Play.Start(data);
            Play.Load(1);
            // Two changes are not enough; the third change, back to scene 1, shows the prompt.
            Play.Load(0);
            Assert.False(game.m_rate.m_viewObj.activeSelf);
            Play.Load(1);
            Assert.True(game.m_rate.m_viewObj.activeSelf);

            Assert.Contains("[open url] https://play.google.com/store/apps/details?id=com.example.pretend", Play.Output(() =>
            {
                game.m_rate.OnButtonPress("ok");
                // Half a second of frames lets the prompt finish closing.
                Play.Run(0.5f);
            }));
            Assert.False(game.m_rate.m_viewObj.activeSelf);
            UnityEngine.Application.Quit();

            // The "ok" answer was kept, so the prompt stays away on the same data folder.
            game = Play.Start(data);
            Play.Load(1);
            Assert.False(game.m_rate.m_viewObj.activeSelf);
        }

        [Fact]
        public void CloseOnlyHidesAndNoStopsWithoutTheLink()
        {
            // With a counter of 1, the first change shows the prompt.
            var game = Play.Start(Play.NewDataFolder(), null, x => x.m_rate.m_showCounter = 1);
            Play.Load(1);
            Assert.True(game.m_rate.m_viewObj.activeSelf);
            game.m_rate.OnButtonPress("close");
            Play.Run(0.2f);
            // Still shown 0.2 s after "close" and gone by 0.5 s, so the hide happens after a
            // delay.
            Assert.True(game.m_rate.m_viewObj.activeSelf);
            Play.Run(0.3f);
            Assert.False(game.m_rate.m_viewObj.activeSelf);
            Play.Load(0);
            // "close" only hides, so the next change brings the prompt back.
            Assert.True(game.m_rate.m_viewObj.activeSelf);

            Assert.DoesNotContain("open url", Play.Output(() =>
            {
                game.m_rate.OnButtonPress("no");
                Play.Run(0.5f);
            }));
            Assert.True(game.m_rate.IsStopShowRate());
            game.m_rate.Show(false);
            Assert.False(game.m_rate.m_viewObj.activeSelf);

            game = Play.Start(Play.NewDataFolder(), null, x =>
            {
                x.m_rate.m_showCounter = 1;
                x.m_rate.m_rateGameUrlIOS = "https://example.com/rate-ios";
                // On iPhone the iOS rating URL is used instead of the Play Store one.
                UnityEngine.Application.platform = UnityEngine.RuntimePlatform.IPhonePlayer;
            });
            Play.Load(1);
            Assert.Contains("[open url] https://example.com/rate-ios", Play.Output(() =>
            {
                game.m_rate.OnButtonPress("ok");
                Play.Run(0.5f);
            }));
        }
    }
}
