/*
 * LOL layer that lists LOLEvent as its events and refines a raw event into the member whose
 * lighting should play for the active player. GetEvent starts from the event's own type. For the
 * handled types it swaps in a more specific member, or DefaultLight when the event is not the
 * player's or their team's. Any other type passes through unchanged. Team membership for
 * objectives comes from the supplied player list.
 */
using Game.Core.Entity.LOL;
using System.Collections.Generic;
using Evrenor.ClassLib;

namespace Game.Core.Option.LOL
{
    public class LoLEventOper : GameRunOper
    {

        public override JsonResult GetEventList()
        {
            return new JsonResult() { Tag = typeof(LOLEvent).GetDatas() };
        }
        /// <summary>
        /// activeplayername is compared by exact string equality with the killer, acer or
        /// recipient. team is the active player's side, compared with the TeamType of the player
        /// found in lOLGameData.
        /// </summary>
        public LOLEvent GetEvent(LOLEventDetail info, string activeplayername, TeamType team, List<LOLPlayer> lOLGameData)
        {
            var result = info.LOLEvent;
            switch (result)
            {
                case LOLEvent.ChampionKill:
                    // Kills by anyone else fall back to the default light.
                    if (info.KillerName != activeplayername)
                        result = LOLEvent.DefaultLight;
                    break;
                case LOLEvent.Multikill:
                    if (info.KillerName == activeplayername)
                    {
                        // Streak 1 gives ChampionKill, 2 Multikill, 3 TripleKill, 4 Quadrakill and
                        // 5 Ace. Any other streak, for example 6, keeps Multikill.
                        switch (info.KillStreak)
                        {
                            case 1:
                                result = LOLEvent.ChampionKill;
                                break;
                            case 2:
                                result = LOLEvent.Multikill;
                                break;
                            case 3:
                                result = LOLEvent.TripleKill;
                                break;
                            case 4:
                                result = LOLEvent.Quadrakill;
                                break;
                            case 5:
                                result = LOLEvent.Ace;
                                break;
                        }
                    }
                    else
                    {
                        result = LOLEvent.DefaultLight;
                    }

                    break;
                case LOLEvent.DragonKill:
                    // The match is exact and case-sensitive: "water" or a null type leaves
                    // DragonKill unchanged.
                    switch (info.DragonType)
                    {
                        case "Water":
                            result = LOLEvent.WaterKill;
                            break;
                        case "Air":
                            result = LOLEvent.AirKill;
                            break;
                        case "Earth":
                            result = LOLEvent.EarthKill;
                            break;
                        case "Fire":
                            result = LOLEvent.FireKill;
                            break;
                        case "Elder":
                            result = LOLEvent.ElderKill;
                            break;
                    }
                    break;
                case LOLEvent.GameEnd:
                    // A win on ORDER gives BuleVictory, while a win on any other team stays
                    // GameEnd. Any non-"Win" result gives BuleDefeat on ORDER and RedDefeat
                    // otherwise.
                    if (info.Result == "Win")
                    {
                        if (team == TeamType.ORDER)
                        {
                            result = LOLEvent.BuleVictory;
                        }
                        else
                        {
                            result = LOLEvent.GameEnd;
                        }
                    }
                    else
                    {
                        if (team == TeamType.ORDER)
                        {
                            result = LOLEvent.BuleDefeat;
                        }
                        else
                        {
                            result = LOLEvent.RedDefeat;
                        }
                    }
                    break;
                case LOLEvent.Ace:
                    // Only an ace by the active player keeps Ace; any other acer gives the default
                    // light.
                    if (info.Acer == activeplayername)
                    {
                        result = LOLEvent.Ace;
                    }
                    else
                    {
                        result = LOLEvent.DefaultLight;
                    }
                    break;
                case LOLEvent.FirstBlood:
                    // First blood counts only when the active player is the Recipient.
                    if (info.Recipient != activeplayername)
                        result = LOLEvent.DefaultLight;
                    break;
                case LOLEvent.FirstBrick:
                    // Find returns the first player, in list order, who is the killer or in
                    // Assisters. That player's team decides ally versus enemy milestone, and no
                    // match gives DefaultLight. Example: a killer whose team differs from team
                    // gives EnemyFirstBrick.
                    var lolData = lOLGameData.Find(x => x.summonerName == info.KillerName || info.Assisters.Contains(x.summonerName));
                    if (lolData != null)
                    {
                        if (team == lolData.TeamType)
                        {
                            result = LOLEvent.FirstBrick;
                        }
                        else
                        {
                            result = LOLEvent.EnemyFirstBrick;
                        }
                    }
                    else
                    {
                        result = LOLEvent.DefaultLight;
                    }

                    break;
                case LOLEvent.TurretKilled:
                    // Same lookup as FirstBrick, reusing lolData: an allied taker gives
                    // TurretKilled, any other gives EnemyTurretKilled.
                    lolData = lOLGameData.Find(x => x.summonerName == info.KillerName || info.Assisters.Contains(x.summonerName));
                    if (lolData != null)
                    {
                        if (team == lolData.TeamType)
                        {
                            result = LOLEvent.TurretKilled;
                        }
                        else
                        {
                            result = LOLEvent.EnemyTurretKilled;
                        }
                    }
                    else
                    {
                        result = LOLEvent.DefaultLight;
                    }
                    break;
            }
            return result;
        }
    }

}
