// Stand-in for the HHConverter hand-converter library (an outside library that cannot be had here):
// writes a parsed Hand as forum markup. All forums share one writer; a table gives each its markup.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace HHConverter
{
    public static class HandConverter
    {
        private const string BbCode = "[b]|[/b]|[color=black]{0}[/color]|[color=red]{0}[/color]|[color=red]{0}[/color]|[color=black]{0}[/color]|\r\n";

        // bold on | bold off | clubs | diamonds | hearts | spades | line end
        private static readonly Dictionary<Forum, string> Markup = new Dictionary<Forum, string>
        {
            { Forum.TwoPlus2, BbCode },
            { Forum.BetThePot, BbCode },
            { Forum.PartTimePoker, BbCode },
            { Forum.PokerXFactor, BbCode },
            { Forum.Pocket5, "[B]|[/B]|[COLOR=\"Black\"]{0}[/COLOR]|[COLOR=\"Red\"]{0}[/COLOR]|[COLOR=\"Red\"]{0}[/COLOR]|[COLOR=\"Black\"]{0}[/COLOR]|\r\n" },
            { Forum.CardRunners, "[b]|[/b]|[black]{0}[/black]|[red]{0}[/red]|[red]{0}[/red]|[black]{0}[/black]|\r\n" },
            { Forum.Facebook, "||{0}|{0}|{0}|{0}|\r\n" },
            { Forum.IntelliPoker, "<b>|</b>|<font color=\"black\">{0}</font>|<font color=\"red\">{0}</font>|<font color=\"red\">{0}</font>|<font color=\"black\">{0}</font>|<br />\r\n" },
        };

        public static string ConvertToTwoPlusTwo(Hand hand, ConvertSettings settings) => Write(hand, settings, Forum.TwoPlus2);
        public static string ConvertToPocket5(Hand hand, ConvertSettings settings) => Write(hand, settings, Forum.Pocket5);
        public static string ConvertToCardRunners(Hand hand, ConvertSettings settings) => Write(hand, settings, Forum.CardRunners);
        public static string ConvertToFacebook(Hand hand, ConvertSettings settings) => Write(hand, settings, Forum.Facebook);
        public static string ConvertToIntelliPoker(Hand hand, ConvertSettings settings) => Write(hand, settings, Forum.IntelliPoker);
        public static string ConvertToBetThePot(Hand hand, ConvertSettings settings) => Write(hand, settings, Forum.BetThePot);
        public static string ConvertToPartTime(Hand hand, ConvertSettings settings) => Write(hand, settings, Forum.PartTimePoker);
        public static string ConvertToPokerXFactor(Hand hand, ConvertSettings settings) => Write(hand, settings, Forum.PokerXFactor);

        private static string Write(Hand h, ConvertSettings s, Forum f)
        {
            string[] m = Markup[f].Split('|');
            Dictionary<string, string> pos = Positions(h);
            Func<string, string> name = p => s.HideHero && p == h.Hero ? "Hero" : s.UseRealPlayerNames || !pos.ContainsKey(p) ? p : pos[p];
            Func<IEnumerable<string>, string> cards = cs => string.Join(" ", cs.Select(c => string.Format(m[2 + "cdhs".IndexOf(c[1])], c)));
            Func<decimal, string> money = a => h.Currency + a.ToString(h.Currency == "" ? "0.##" : "0.00", CultureInfo.InvariantCulture);
            Func<PlayerAction, string> say = a => name(a.Player) + " " + a.Verb + (a.Verb == "raises" ? " to" : "")
                + (a.Cards.Count > 0 ? " " + cards(a.Cards) : "") + (a.Amount > 0 ? " " + money(a.Amount) : "")
                + (a.AllIn && a.Verb != "all-in" ? " (all-in)" : "");
            var sb = new StringBuilder();
            Action<string> line = t => sb.Append(t).Append(m[6]);

            line(m[0] + h.Site + " - " + h.Game + m[1]);
            line("Hand #" + h.HandId + (h.Table == "" ? "" : ", Table " + h.Table) + ", " + h.Seats.Count + " players");
            line("");
            foreach (Seat seat in h.Seats)
            {
                string n = name(seat.Name), p = pos[seat.Name];
                line((n == p ? n : n + " (" + p + ")") + ": " + money(seat.Stack));
            }
            int left = h.Seats.Count;
            var board = new List<string>();
            foreach (Street st in h.Streets)
            {
                board.AddRange(st.Board);
                line("");
                line((m[0] + st.Name + ":" + m[1] + " (" + left + " players) " + cards(board)).TrimEnd());
                if (st == h.Streets[0] && h.HeroCards.Count > 0)
                    line("Dealt to " + name(h.Hero) + " " + cards(h.HeroCards));
                if (st.Actions.Count > 0)
                    line(string.Join(", ", st.Actions.Select(say)));
                left -= st.Actions.Count(a => a.Verb == "folds");
            }
            if (s.ShowResults && h.Results.Count > 0)
            {
                line("");
                line(m[0] + "Results:" + m[1]);
                h.Results.ForEach(r => line(say(r)));
            }
            return sb.ToString();
        }

        // Position labels counted from the button: BTN, SB, BB, UTG.., MP, CO; "Seat N" when the button is unknown.
        private static Dictionary<string, string> Positions(Hand h)
        {
            bool known = h.ButtonSeat > 0;
            List<Seat> order = h.Seats.OrderBy(x => (x.Number - h.ButtonSeat + 1000) % 1000).ToList();
            int n = order.Count, k = n - 3;
            var r = new Dictionary<string, string>();
            for (int i = 0; i < n; i++)
            {
                int j = i - 3;
                r[order[i].Name] = !known ? "Seat " + order[i].Number
                    : i == 0 ? "BTN" : i == 1 ? (n == 2 ? "BB" : "SB") : i == 2 ? "BB"
                    : k <= 3 ? new[] { "UTG", "MP", "CO" }[3 - k + j]
                    : j == k - 1 ? "CO" : j == k - 2 ? "MP" : j == 0 ? "UTG" : "UTG+" + j;
            }
            return r;
        }
    }
}
