// Stand-in for the HHConverter hand-converter library (an outside library that cannot be had here):
// the hand model that SiteParsers fills and HandConverter writes out, and the convert settings.
using System.Collections.Generic;

namespace HHConverter
{
    public enum Forum { Default, TwoPlus2, Pocket5, CardRunners, Facebook, IntelliPoker, BetThePot, PartTimePoker, PokerXFactor }

    public class ConvertSettings
    {
        public bool UseRealPlayerNames { get; set; }
        public bool ShowResults { get; set; }
        public bool HideHero { get; set; }
    }

    public class Seat
    {
        public int Number { get; set; }
        public string Name { get; set; }
        public decimal Stack { get; set; }
    }

    // Verb: folds, checks, calls, bets, raises (Amount is the total raised to), all-in; in Results: shows, wins.
    public class PlayerAction
    {
        public string Player { get; set; }
        public string Verb { get; set; }
        public decimal Amount { get; set; }
        public bool AllIn { get; set; }
        public List<string> Cards { get; set; } = new List<string>();
    }

    public class Street
    {
        public string Name { get; set; }
        public List<string> Board { get; } = new List<string>(); // the cards new on this street
        public List<PlayerAction> Actions { get; } = new List<PlayerAction>();
    }

    public class Hand
    {
        public string Site { get; set; } = "";
        public string HandId { get; set; } = "";
        public string Game { get; set; } = "";
        public string Table { get; set; } = "";
        public string Currency { get; set; } = "";
        public int ButtonSeat { get; set; }
        public List<Seat> Seats { get; } = new List<Seat>();
        public string Hero { get; set; } = "";
        public List<string> HeroCards { get; set; } = new List<string>();
        public List<Street> Streets { get; } = new List<Street>(); // Preflop, Flop, Turn, River
        public List<PlayerAction> Results { get; } = new List<PlayerAction>();
    }
}
