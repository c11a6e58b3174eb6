/*
 * Drives the hand converter through Form1's own controls: each test fills the input box and the
 * option boxes, clicks the convert button and reads the output box. Message boxes raised during a
 * click are caught by a Dialogs scope and appended to one list, so a test can check the messages
 * of several conversions in order. Hand fixtures are read from the Hands folder beside the test
 * binaries. xUnit builds a new instance per test, so each test gets its own form, which Dispose
 * releases.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Launcher.Tests
{
    public class ConverterTests : IDisposable
    {
        private readonly Form1 form = Ui.NewForm();
        /// <summary>
        /// Grows over every Convert call of one test; the broken-input test reads it across three
        /// calls.
        /// </summary>
        private readonly List<string> messages = new List<string>();

        [Fact]
        public void PokerStarsHandForTwoPlusTwoShowsSeatsCardsFlopAndResults()
        {
            // Format 0 with results on and the hero shown, so the summary line "Villain1 wins
            // $48.00" and the hero's real name are both expected.
            string output = Convert(Hand("PokerStars.txt"), 0, false, true);
            foreach (string seat in new[] { "Villain1 (BTN): $25.00", "HeroGuy (SB): $27.40", "Villain2 (BB): $10.15", "Villain3 (CO): $31.80" })
                Assert.Contains(seat, output);
            Assert.Contains("Dealt to HeroGuy [color=red]Ah[/color] [color=red]Kd[/color]", output);
            // The flop line is expected to carry the number of players who saw it, here 2.
            Assert.Contains("Flop:[/b] (2 players) [color=red]Kh[/color] [color=black]7c[/color] [color=red]2d[/color]", output);
            Assert.Contains("Villain1 wins $48.00", output);
        }

        [Theory]
        [InlineData("PartyPoker.txt", "PartyPoker", "PartyHero")]
        [InlineData("IPoker.xml", "iPoker", "IHero")]
        [InlineData("OnGame.txt", "OnGame", "OHero")]
        [InlineData("Merge.xml", "Merge", "MHero")]
        [InlineData("Prima.txt", "Prima", "PHero")]
        public void EachSiteIsRecognisedAndConverted(string file, string site, string hero)
        {
            // Only the defaults are used: format 0, player names on, hero shown, no results; the
            // header and the "[b]<site> - " title show the site was recognised.
            string output = Convert(Hand(file));
            Assert.StartsWith("Hand Conversion Powered by", output);
            Assert.Contains("[b]" + site + " - ", output);
            Assert.Contains("Dealt to " + hero + " [color=", output);
        }

        [Theory]
        [InlineData(1, "[COLOR=\"Red\"]Ah[/COLOR]")]
        [InlineData(2, "[red]Ah[/red]")]
        [InlineData(3, "Ah Kd")]
        [InlineData(4, "<font color=\"red\">Ah</font>")]
        [InlineData(5, "[color=red]Ah[/color]")]
        [InlineData(6, "[color=red]Ah[/color]")]
        [InlineData(7, "[color=red]Ah[/color]")]
        public void EachForumFormatWritesItsMarkup(int format, string cards)
        {
            // The format is the export combo's SelectedIndex: index 3 expects the cards bare as
            // "Ah Kd", while 5, 6 and 7 expect the same [color=red] markup as index 0.
            Assert.Contains("Dealt to HeroGuy " + cards, Convert(Hand("PokerStars.txt"), format));
        }

        [Fact]
        public void HideHeroHidesTheHerosRealName()
        {
            string output = Convert(Hand("PokerStars.txt"), 0, true);
            Assert.DoesNotContain("HeroGuy", output);
            // The hero's name is expected to be replaced by the literal "Hero" everywhere, the
            // Dealt to line included.
            Assert.Contains("Dealt to Hero [color=red]Ah", output);
        }

        [Fact]
        public void EmptyUnknownOrBrokenInputGivesAMessage()
        {
            // Each bad input leaves the output box empty, and each call adds its message to the
            // list in call order.
            Assert.Equal("", Convert(""));
            Assert.Equal("", Convert("Hello, this is no hand."));
            Assert.Equal("", Convert("<game gamecode=\"1\"><round>"));
            // The empty text and the unknown text give the two fixed messages; the truncated XML
            // is expected to report an XmlException, checked as the last message.
            Assert.Equal(new[] { "No Hand to convert", "The hand can't be converted" }, messages.Take(2));
            Assert.Contains("XmlException", messages.Last());
        }

        public void Dispose()
        {
            form.Dispose();
        }

        /// <summary>
        /// Sets every option on each call, so nothing from an earlier conversion carries over;
        /// player names are always on. The Dialogs scope covers only the click, and its messages
        /// are copied out before it is disposed.
        /// </summary>
        private string Convert(string input, int format = 0, bool hideHero = false, bool results = false)
        {
            Ui.Get<TextBox>(form, "tbInput").Text = input;
            Ui.Get<ComboBox>(form, "cmbxExportFormat").SelectedIndex = format;
            Ui.Get<CheckBox>(form, "cbUsePlayerNames").Checked = true;
            Ui.Get<CheckBox>(form, "cbHideHero").Checked = hideHero;
            Ui.Get<CheckBox>(form, "cbShowResults").Checked = results;
            using (Dialogs dialogs = new Dialogs())
            {
                Ui.Click(Ui.Get<Button>(form, "btnConvert"));
                messages.AddRange(dialogs.Messages);
            }
            return Ui.Get<TextBox>(form, "tbOutput").Text;
        }

        private static string Hand(string name)
        {
            // The path resolves against the app domain's base directory, so the Hands files have
            // to be in the build output.
            return File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Hands", name));
        }
    }
}
