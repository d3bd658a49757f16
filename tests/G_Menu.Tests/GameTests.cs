/*
 * Checks that LOLRunOper turns live match data into light events only for match events it has not
 * seen before.
 */
using Game.Core.Entity.LOL;
using Game.Core.Option.LOL;
using Xunit;

namespace G_Menu.Tests
{
    public class GameTests
    {
        /// <summary>
        /// Builds a match in loose JSON (unquoted keys, single quotes): the player Me on team
        /// CHAOS, one foe on ORDER, and the given events.
        /// </summary>
        private static string Match(string events) =>
            "{activePlayer:{summonerName:'Me'},allPlayers:[{summonerName:'Me',team:'CHAOS'},{summonerName:'Foe',team:'ORDER'}],events:{Events:[" + events + "]}}";

        [Fact]
        public void OnlyNewMatchEventsBecomeThePlayersLightEvents()
        {
            LOLRunOper game = new LOLRunOper();
            string start = "{EventID:0,EventName:'GameStart'},{EventID:1,EventName:'ChampionKill',KillerName:'Me'}";

            Assert.Empty(game.ReadGameData(Match(start)));
            // Events 0 and 1 were already seen on the first read, so only events 2, 3 and 4 count:
            // the foe's kill, Me's triple kill and the won game.
            var events = game.ReadGameData(Match(start + ",{EventID:2,EventName:'ChampionKill',KillerName:'Foe'},"
                + "{EventID:3,EventName:'Multikill',KillerName:'Me',KillStreak:3},{EventID:4,EventName:'GameEnd',Result:'Win'}"));

            Assert.Equal(new[] { LOLEvent.DefaultLight, LOLEvent.TripleKill, LOLEvent.GameEnd }, events);
        }
    }
}
