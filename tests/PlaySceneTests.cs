/*
 * Checks the play scene's event components through the events that game.m_events records, which
 * include each broadcast event itself. FormulaController answers ev_mix with a success or fail
 * event for the pair of items in the place. RandomNumber sends a random ball event on start and on
 * ev_turn. Neither reacts while m_isActive is false.
 */
using Dravatia.GhostTown;
using Dravatia.Gumball;
using Norvelix.Pretend;
using Xunit;

namespace Tests
{
    public class PlaySceneTests
    {
        [Fact]
        public void FormulaMatchesThePairInThePlace()
        {
            var game = Play.Start(Play.NewDataFolder());
            Play.Load(1);
            // Each case gives the items put in the place and the event expected after ev_mix. A
            // known pair gives its success event, an unknown pair gives ev_potionfail, and a
            // single item adds nothing.
            var cases = new[]
            {
                (new[] { "b_1", "a_2" }, "ev_potionsuccess0"),
                (new[] { "c_1", "d_1" }, "ev_potionsuccess1"),
                (new[] { "a_1", "c_1" }, "ev_potionfail"),
                (new[] { "a_1" }, null)
            };
            foreach (var (names, expected) in cases)
            {
                game.PutInPlace(names);
                // Cleared before each broadcast, so the list holds only that broadcast's events.
                game.m_events.m_events.Clear();
                game.m_play.BroadcastEvent(new BaseSenderEv("button", "ev_mix"));
                Assert.Equal(expected == null ? new[] { "ev_mix" } : new[] { "ev_mix", expected }, game.m_events.m_events);
            }

            // Another event, or a sender the receiver names that is not this one, is not matched.
            game.m_events.m_events.Clear();
            game.m_play.BroadcastEvent(new BaseSenderEv("button", "ev_stir"));
            // The receiver now names sender "spoon", so the ev_mix from "button" is no longer
            // matched.
            game.m_place.parent.GetComponent<FormulaController>().m_formulaControllerEv.m_senderId = "spoon";
            game.m_play.BroadcastEvent(new BaseSenderEv("button", "ev_mix"));
            Assert.Equal(new[] { "ev_stir", "ev_mix" }, game.m_events.m_events);
        }

        [Fact]
        public void RandomNumberOnStartAndOnItsEvent()
        {
            var game = Play.Start(Play.NewDataFolder());
            Play.Load(1);
            // Entry 0 is the start event, with a ball number from 1 to 3.
            Assert.Matches("^ev_startrandom[123]$", game.m_events.m_events[0]);
            game.m_play.BroadcastEvent(new BaseSenderEv("button", "ev_turn"));
            // Index 2 because entry 1 is the ev_turn broadcast itself.
            Assert.Matches("^ev_ball[123]$", game.m_events.m_events[2]);
        }

        [Fact]
        public void InactiveComponentsDoNothing()
        {
            var game = Play.Start(Play.NewDataFolder());
            Play.Load(1);
            var root = game.m_play.gameObject;
            var gumball = root.GetComponentInChildren<RandomNumber>();
            gumball.m_isActive = false;
            root.GetComponentInChildren<FormulaController>().m_isActive = false;
            game.PutInPlace("a_1", "b_1");
            game.m_events.m_events.Clear();
            // Calling OnStartGame directly also sends nothing while the component is inactive.
            gumball.OnStartGame();
            game.m_play.BroadcastEvent(new BaseSenderEv("button", "ev_turn"));
            game.m_play.BroadcastEvent(new BaseSenderEv("button", "ev_mix"));
            Assert.Equal(new[] { "ev_turn", "ev_mix" }, game.m_events.m_events);
        }
    }
}
