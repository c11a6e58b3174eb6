// Stand-in for the HHConverter hand-converter library (an outside library that cannot be had here):
// reads one hand history of a site into a Hand. The text sites share one line parser driven by a few
// regexes per site; the XML sites (iPoker, Merge) share one round walker.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace HHConverter
{
    public static class SiteParsers
    {
        private const RegexOptions Opt = RegexOptions.Multiline | RegexOptions.IgnoreCase;
        private const string ActionLine = @"^(?<p>.+?):? (?<v>folds?|checks?|calls?|bets?|raises?|(?:is |goes )?all-?in)\b(?<r>.*)$";
        private static readonly string[] StreetNames = { "Preflop", "Flop", "Turn", "River" };
        private static readonly string[] Verbs = { "folds", "checks", "calls", "bets", "raises", "all-in" };

        // Regexes per text site: game line (id, g), table, button (seat number or name), seat (n, p, s),
        // dealt to hero (p, c), street start, result line (p with c for shown cards or a for an amount won).
        public static Hand processPartyPokerHand(string text) => ParseText("PartyPoker", text,
            @"Game (?<id>\d+) \*+\s+(?<g>.+?) - ", @"^Table (.+?)(?: \(|$)", @"^Seat (\d+) is the button",
            @"^Seat (?<n>\d+): (?<p>\S+) \( (?<s>[^)]+)\)", @"^Dealt to (?<p>\S+) \[(?<c>[^\]]+)\]",
            @"^\*\* Dealing (?:Flop|Turn|River) \*\*", @"^(?<p>\S+) (?:shows \[(?<c>[^\]]+)\]|wins (?<a>.+?) from)");

        public static Hand processPokerStarsHand(string text) => ParseText("PokerStars", text,
            @"^PokerStars (?:Zoom |Home Game )?(?:Hand|Game) #(?<id>\d+):\s*(?<g>.+?) - \d", @"^Table '([^']+)'", @"Seat #(\d+) is the button",
            @"^Seat (?<n>\d+): (?<p>.+?) \((?<s>[^)]*?) in chips", @"^Dealt to (?<p>.+?) \[(?<c>[^\]]+)\]",
            @"^\*\*\* (?:FLOP|TURN|RIVER) \*\*\*", @"^(?<p>.+?)(?:: shows \[(?<c>[^\]]+)\]| collected (?<a>\S+) from)");

        public static Hand processOnGameHand(string text) => ParseText("OnGame", text,
            @"History for hand (?<id>\S+)[\s\S]*?^Table: .+? \((?<g>[^,)]+)", @"^Table: (.+?) \[", @"^Button: seat (\d+)",
            @"^Seat (?<n>\d+): (?<p>.+?) \((?<s>[^)]+)\)", @"^Dealing to (?<p>.+?): \[(?<c>[^\]]+)\]",
            @"^--- Dealing (?:flop|turn|river)", @"^(?:(?<p>.+?) shows \[(?<c>[^\]]+)\]|Main pot: (?<a>\S+) won by (?<p>.+?) \()");

        public static Hand processPrimaHand(string text) => ParseText("Prima", text,
            @"Game ID (?<id>\d+)[\s\S]*?^\*\* Table .+? \*\* (?<g>.+?) \*\*", @"^\*\* Table (.+?) \*\*", @"^(\S+) is the dealer",
            @"^Seat (?<n>\d+): (?<p>\S+) \((?<s>[^)]+)\)", @"^\*\* Dealing card to (?<p>\S+): (?<c>.+)",
            @"^\*\* Dealing the (?:flop|turn|river)", @"^(?<p>\S+) (?:shows (?<c>.+)|wins (?<a>\S+))");

        // <session><general><nickname/></general><game gamecode><general><gametype/><tablename/><players><player seat name chips dealer win/>
        // <round no="0..4"><cards type player/><action player type(iPoker code) sum/></round></game></session>
        public static Hand processIPokerHand(string text)
        {
            XElement x = Xml(text), g = x.Descendants("game").First();
            var h = new Hand { Site = "iPoker", HandId = Att(g, "gamecode"), Game = Val(g, "gametype"), Table = Val(g, "tablename"), Hero = Val(x, "nickname") };
            Seats(h, g.Descendants("player"), "name", "chips");
            Rounds(h, g.Elements("round"), r => (int)Num(Att(r, "no")) - 1, "action", "sum");
            foreach (XElement p in g.Descendants("player").Where(p => Num(Att(p, "win")) > 0))
                Result(h, Att(p, "name"), "", Att(p, "win"));
            return Finish(h, Att(g.Descendants("player").FirstOrDefault(p => Att(p, "dealer") == "1"), "seat"));
        }

        // <game id hero><description stakes limit game table/><players dealer><player seat nickname balance/></players>
        // <round id="BLINDS|PREFLOP|FLOP|TURN|RIVER|SHOWDOWN"><cards type player/><event type player(seat) amount/></round>
        // <winners><winner player amount/></winners></game>
        public static Hand processMergeHand(string text)
        {
            XElement g = Xml(text).Descendants("game").First(), d = g.Element("description") ?? g;
            var h = new Hand { Site = "Merge", HandId = Att(g, "id"), Table = Att(d, "table") };
            h.Game = string.Join(" ", new[] { Att(d, "stakes"), Att(d, "limit"), Att(d, "game") }.Where(t => t != ""));
            Seats(h, g.Descendants("player"), "nickname", "balance");
            h.Hero = Who(h, Att(g, "hero"));
            var rounds = new[] { "BLINDS", "PREFLOP", "FLOP", "TURN", "RIVER" };
            Rounds(h, g.Elements("round"), r => Array.IndexOf(rounds, Att(r, "id").ToUpperInvariant()) - 1, "event", "amount");
            foreach (XElement w in g.Descendants("winner"))
                Result(h, Who(h, Att(w, "player")), "", Att(w, "amount"));
            return Finish(h, Att(g.Element("players"), "dealer"));
        }

        private static Hand ParseText(string site, string text, params string[] rx)
        {
            text = text.Replace("\r", "");
            Match m = Regex.Match(text, rx[0], Opt);
            var h = new Hand { Site = site, HandId = m.Groups["id"].Value, Game = m.Groups["g"].Value.Trim() };
            h.Table = Regex.Match(text, rx[1], Opt).Groups[1].Value.Trim();
            Street st = At(h, 0);
            foreach (string line in text.Split('\n').Select(l => l.Trim()))
            {
                if (line.StartsWith("*** SUMMARY"))
                    break;
                if ((m = Regex.Match(line, rx[3], Opt)).Success)
                {
                    if (Find(h, m.Groups["p"].Value) == null)
                        h.Seats.Add(new Seat { Number = int.Parse(m.Groups["n"].Value), Name = m.Groups["p"].Value, Stack = Num(m.Groups["s"].Value) });
                }
                else if ((m = Regex.Match(line, rx[4], Opt)).Success)
                {
                    h.Hero = m.Groups["p"].Value;
                    h.HeroCards = Cards(m.Groups["c"].Value);
                }
                else if (Regex.IsMatch(line, rx[5], Opt))
                {
                    st = At(h, h.Streets.Count);
                    st.Board.AddRange(Cards(line).Except(Board(h)).ToList());
                }
                else if ((m = Regex.Match(line, rx[6], Opt)).Success && Find(h, m.Groups["p"].Value) != null)
                    Result(h, m.Groups["p"].Value, m.Groups["c"].Value, m.Groups["a"].Value);
                else if ((m = Regex.Match(line, ActionLine, Opt)).Success)
                    Act(h, st, m.Groups["p"].Value, m.Groups["v"].Value, m.Groups["r"].Value);
            }
            return Finish(h, Regex.Match(text, rx[2], Opt).Groups[1].Value);
        }

        private static void Rounds(Hand h, IEnumerable<XElement> rounds, Func<XElement, int> index, string action, string amount)
        {
            foreach (XElement r in rounds)
            {
                Street st = At(h, Math.Max(0, index(r)));
                foreach (XElement e in r.Elements())
                {
                    string p = Who(h, Att(e, "player"));
                    List<string> cs = Cards(e.Value);
                    if (e.Name.LocalName == action)
                        Act(h, st, p, Att(e, "type"), Att(e, amount));
                    else if (e.Name.LocalName != "cards")
                        continue;
                    else if (p == "")
                        st.Board.AddRange(cs.Except(Board(h)).ToList());
                    else if (p == h.Hero && h.HeroCards.Count == 0)
                        h.HeroCards = cs;
                    else if (cs.Count > 0)
                        Result(h, p, e.Value, "");
                }
            }
        }

        private static void Act(Hand h, Street st, string player, string verb, string rest)
        {
            if (int.TryParse(verb, out int code)) // iPoker action codes
                verb = code == 23 ? "raise" : code >= 0 && code < 8 ? "fold,blind,blind,call,check,bet,blind,all-in".Split(',')[code] : "";
            verb = verb.ToLowerInvariant();
            verb = Regex.IsMatch(verb, "all[-_ ]?in") ? "all-in" : verb.TrimEnd('s') + "s";
            if (Verbs.Contains(verb) && Find(h, player) != null)
                st.Actions.Add(new PlayerAction { Player = player, Verb = verb, Amount = Num(rest), AllIn = verb == "all-in" || Regex.IsMatch(rest, "all[-_ ]?in", Opt) });
        }

        private static void Result(Hand h, string player, string cards, string amount)
        {
            List<string> cs = Cards(cards);
            h.Results.Add(new PlayerAction { Player = player, Verb = cs.Count > 0 ? "shows" : "wins", Cards = cs, Amount = cs.Count > 0 ? 0 : Num(amount) });
        }

        private static Hand Finish(Hand h, string button)
        {
            h.ButtonSeat = Find(h, button)?.Number ?? 0;
            h.Currency = h.Game.Contains("$") ? "$" : "";
            return h;
        }

        private static void Seats(Hand h, IEnumerable<XElement> players, string name, string stack)
        {
            foreach (XElement p in players)
                h.Seats.Add(new Seat { Number = (int)Num(Att(p, "seat")), Name = Att(p, name), Stack = Num(Att(p, stack)) });
        }

        private static Street At(Hand h, int i)
        {
            while (h.Streets.Count <= i)
                h.Streets.Add(new Street { Name = h.Streets.Count < 4 ? StreetNames[h.Streets.Count] : "Street " + (h.Streets.Count + 1) });
            return h.Streets[i];
        }

        private static IEnumerable<string> Board(Hand h) => h.Streets.SelectMany(s => s.Board);

        private static Seat Find(Hand h, string key) => h.Seats.FirstOrDefault(s => s.Name == key || s.Number.ToString() == key);

        private static string Who(Hand h, string key) => Find(h, key)?.Name ?? key;

        // The last number in the text: "$0.50 to $0.75" gives 0.75, "( $50.00 USD )" gives 50.
        private static decimal Num(string s)
        {
            MatchCollection ms = Regex.Matches(s ?? "", @"\d[\d,]*(?:\.\d+)?");
            return ms.Count == 0 ? 0 : decimal.Parse(ms[ms.Count - 1].Value.Replace(",", ""), CultureInfo.InvariantCulture);
        }

        // Cards as "Ah"; reads "Ah", "10h" and iPoker's suit-first "HA", "H10".
        private static List<string> Cards(string s) => Regex.Matches(s ?? "", @"(?<!\w)(?:(10|[2-9TJQKA])([cdhs])|([CDHS])(10|[2-9TJQKA]))(?!\w)")
            .Cast<Match>().Select(m => (m.Groups[1].Value + m.Groups[4].Value).Replace("10", "T") + (m.Groups[2].Value + m.Groups[3].Value).ToLowerInvariant())
            .Distinct().ToList();

        private static XElement Xml(string text) => XElement.Parse("<r>" + Regex.Replace(text, @"<\?xml[^>]*\?>", "") + "</r>");

        private static string Att(XElement e, string name) => (string)e?.Attribute(name) ?? "";

        private static string Val(XElement e, string name) => e.Descendants(name).FirstOrDefault()?.Value.Trim() ?? "";
    }
}
