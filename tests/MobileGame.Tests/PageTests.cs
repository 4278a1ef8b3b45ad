/*
 * Drives the app through the example's Phone helpers the way a user would, by tapping button
 * captions, and then checks the blackjack page through its named TextBlocks and the graphics
 * device's Drawn list. Console output is captured in a StringWriter for the whole test, so message
 * box texts such as the zero-bet notice and Game Over can be searched. Dispose puts the old writer
 * back. xUnit builds a new instance for each test, so each test starts from its own freshly
 * started App.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Xna.Framework;
using MobileGame.Example;
using Xunit;

namespace MobileGame.Tests
{
    // Played as the phone's part (the example) plays it: taps, then a few frames.
    public class PageTests : IDisposable
    {
        /// <summary>
        /// The place as the stub's Rectangle.ToString writes it after " at ", so a Drawn entry
        /// matches as "Cards/back at 320,6 154x213".
        /// </summary>
        private const string DealerFirstCardPlace = " at 320,6 154x213";
        private const string DealerHiddenCard = "Cards/back" + DealerFirstCardPlace;
        /// <summary>
        /// The status texts that a settled round may show; Status().Text must equal one of them.
        /// </summary>
        private static readonly string[] Results = { "You WON", "TIED", "You LOST" };

        private readonly TextWriter console = Console.Out;
        private readonly StringWriter screen = new StringWriter();
        private readonly App app;

        public PageTests()
        {
            // The writer is swapped before Start, so any output from creating and navigating the
            // app also lands in screen.
            Console.SetOut(screen);
            app = Phone.Start();
        }

        public void Dispose()
        {
            Console.SetOut(console);
        }

        [Fact]
        public void TheAppStartsOnMainPageAndBlackjackOpensTheGamePage()
        {
            Assert.IsType<MainPage>(Phone.Page(app));
            Tap("Blackjack");
            Assert.IsType<BlackjackGamePage>(Phone.Page(app));
            Assert.Equal("500", Text("txtBlCredits"));
        }

        [Fact]
        public void BetsMoveCreditsAndABetAboveTheCreditsIsIgnored()
        {
            // Four 100s and a 5 bet 405, which leaves 500 - 405 = 95 credits. The next 100 is more
            // than 95, so the bet stays 405. A 0 tap clears the bet and gives the 500 back.
            Tap("Blackjack", "100", "100", "100", "100", "5");
            Assert.Equal("405", Text("txtBlBet"));
            Assert.Equal("95", Text("txtBlCredits"));
            Tap("100");
            Assert.Equal("405", Text("txtBlBet"));
            Tap("0");
            Assert.Equal("0", Text("txtBlBet"));
            Assert.Equal("500", Text("txtBlCredits"));
        }

        [Fact]
        public void ReadyWithNoBetShowsTheNoticeOnce()
        {
            Tap("Blackjack", "Ready");
            // Splitting on the notice gives two pieces only when it was written exactly once.
            string[] shown = screen.ToString().Split(new[] { "Notice: You can't play with 0 bet" }, StringSplitOptions.None);
            Assert.Equal(2, shown.Length);
            Assert.Equal("0", Text("txtBlScore"));
        }

        [Fact]
        public void ARoundRunsFromReadyToItsResult()
        {
            Tap("Blackjack", "25", "Ready");
            Assert.NotEqual("0", Text("txtBlScore"));
            // Unless a natural settled the round at once, the dealer's first card shows its back.
            // The player's natural is settled in that frame, but its result shows a frame later.
            if (Status().Visibility == Visibility.Collapsed && Text("txtBlScore") != "21")
            {
                Assert.Contains(DealerHiddenCard, Drawn());
            }

            Tap("Stand");
            Assert.Contains(Status().Text, Results);
            Assert.Equal(Visibility.Visible, Status().Visibility);
            Assert.DoesNotContain(DealerHiddenCard, Drawn());
            Assert.Contains(Drawn(), drawn => drawn.StartsWith("Cards/") && drawn.EndsWith(DealerFirstCardPlace));
        }

        [Fact]
        public void NextOpensANewRoundWithTheBetKept()
        {
            Tap("Blackjack", "25", "Ready", "Stand", "Next");
            Assert.Equal(Visibility.Collapsed, Status().Visibility);
            Assert.Equal("0", Text("txtBlScore"));
            Assert.Equal("25", Text("txtBlBet"));
            Assert.Equal(2, Drawn().Count);

            Tap("Ready");
            Assert.NotEqual("0", Text("txtBlScore"));
        }

        [Fact]
        public void GameOverReturnsToMainPage()
        {
            Tap("Blackjack");
            // Whole-stake rounds: the first loss leaves no credits and no bet.
            for (int round = 0; round < 50 && Phone.Page(app) is BlackjackGamePage; round++)
            {
                // Greedy chips stake every credit. For example, 95 credits become three 25s (75)
                // and four 5s (20).
                foreach (int chip in new[] { 100, 25, 5, 1 })
                {
                    while (double.Parse(Text("txtBlCredits")) >= chip)
                    {
                        Tap(chip.ToString());
                    }
                }
                Tap("Ready", "Stand", "Next");
            }
            Assert.IsType<MainPage>(Phone.Page(app));
            Assert.Contains("Game Over: You have no more credits", screen.ToString());
        }

        private void Tap(params string[] captions)
        {
            foreach (string caption in captions)
            {
                // The caption is the assertion message, so a failed tap names the button it could
                // not find.
                Assert.True(Phone.Tap(app, caption), caption);
            }
        }

        private string Text(string name)
        {
            // FindName gives null for an unknown name, so a missing or renamed TextBlock fails
            // here with a NullReferenceException.
            return ((TextBlock)Phone.Page(app).FindName(name)).Text;
        }

        private TextBlock Status()
        {
            return (TextBlock)Phone.Page(app).FindName("txtBlStatus");
        }

        private List<string> Drawn()
        {
            // This is a copy, so later frames that clear the device's list do not change what a
            // test holds.
            return new List<string>(SharedGraphicsDeviceManager.Current.GraphicsDevice.Drawn);
        }
    }
}
