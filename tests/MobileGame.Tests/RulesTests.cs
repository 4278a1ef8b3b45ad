/*
 * Checks the blackjack rules at three levels: hand scoring in Tools, one Player's bets, cards and
 * payouts, and a BlackjackEngine driven through seat 0 and advanced one step at a time by Update.
 * The engine tests rely on xUnit building a new test-class instance for each test, so each of them
 * starts from a fresh engine whose seat holds 500 credits. The last class checks that
 * AppServiceProvider answers a mismatched registration and an unknown lookup with exceptions.
 */
using System;
using System.Collections.Generic;
using MobileGame;
using MobileGame.Blackjack;
using Xunit;

// The phone's host state (the application, its timers and device) is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MobileGame.Tests
{
    // Cards are CardDeck indexes: 0 to 12 are the clubs from ace to king, 13 to 25 the diamonds.
    public class ToolsTests
    {
        [Fact]
        public void UnderTwoCardsScoresZero()
        {
            // A lone king scores 0 rather than 10, because no score is given until two cards are
            // held.
            Assert.Equal(0, Tools.CalculateScore(new List<int> { 12 }));
        }

        [Fact]
        public void PictureCardsScoreTen()
        {
            // Index 10 is the clubs jack and 25 the diamonds king, so each counts 10 and together
            // they make 20.
            Assert.Equal(20, Tools.CalculateScore(new List<int> { 10, 25 }));
        }

        /// <summary>
        /// Ace and king make 21, two aces make 11 + 1 = 12 because two elevens would bust, and
        /// nine, ace, ace make 9 + 11 + 1 = 21.
        /// </summary>
        [Theory]
        [InlineData(21, new[] { 0, 12 })]
        [InlineData(12, new[] { 0, 13 })]
        [InlineData(21, new[] { 8, 0, 13 })]
        public void AcesCountElevenOrOne(int score, int[] cards)
        {
            Assert.Equal(score, Tools.CalculateScore(new List<int>(cards)));
        }
    }

    public class PlayerTests
    {
        [Fact]
        public void BetZeroReturnsTheWholeBet()
        {
            // Bets of 25 and 5 leave 470 credits, and Bet(0) moves the whole 30 back to restore
            // 500.
            Player player = new Player(500);
            player.Bet(25);
            player.Bet(5);
            player.Bet(0);
            Assert.Equal(0, player.TotalBet);
            Assert.Equal(500f, player.HoldingCredits);
        }

        [Fact]
        public void BetAboveTheCreditsChangesNothing()
        {
            // After 100 is bet only 400 remain, so a bet of 401 is refused and both totals stay as
            // they were.
            Player player = new Player(500);
            player.Bet(100);
            player.Bet(401);
            Assert.Equal(100, player.TotalBet);
            Assert.Equal(400f, player.HoldingCredits);
        }

        [Fact]
        public void TwoCardTwentyOneIsBlackjackAndEndsTheTurn()
        {
            // Ace and king of clubs make 21 with two cards.
            Player player = new Player(500);
            player.TakeCard(0);
            player.TakeCard(12);
            Assert.Equal(CardState.Blackjack, player.CardState);
            Assert.Equal(PlayerState.EndTurn, player.CurrentState);
        }

        [Fact]
        public void HitPastTwentyOneEndsTheTurnAndALaterHitAddsNoCard()
        {
            // King and queen make 20, and hitting the jack brings 30, a bust that ends the turn.
            Player player = new Player(500);
            player.TakeCard(12);
            player.TakeCard(11);
            player.Hit(10);
            Assert.Equal(30, player.TotalScore);
            Assert.Equal(PlayerState.EndTurn, player.CurrentState);
            // A hit once the turn has ended leaves the hand at three cards.
            player.Hit(1);
            Assert.Equal(3, player.HoldingCards.Count);
        }

        [Fact]
        public void GetPaidAddsTheBetOrOneAndAHalfForANatural()
        {
            // Betting 10 leaves 490 credits; a plain win adds the bet to reach 500, a natural adds
            // 1.5 × 10 to reach 515, and the bet itself stays placed.
            Player player = new Player(500);
            player.Bet(10);
            player.GetPaid(false);
            Assert.Equal(500f, player.HoldingCredits);
            player.GetPaid(true);
            Assert.Equal(515f, player.HoldingCredits);
            Assert.Equal(10, player.TotalBet);
        }

        [Fact]
        public void PayTakesTheBetOrClearsItWhenTheCreditsCannotCoverIt()
        {
            // Pay takes 100 from the remaining 400, leaving 300, while the bet stays placed at
            // 100.
            Player player = new Player(500);
            player.Bet(100);
            player.Pay();
            Assert.Equal(300f, player.HoldingCredits);
            Assert.Equal(100, player.TotalBet);

            // Two more bets make the total 300 with 100 credits left; Pay cannot take 300, so the
            // credits stay at 100 and the bet is cleared to 0.
            player.Bet(100);
            player.Bet(100);
            player.Pay();
            Assert.Equal(100f, player.HoldingCredits);
            Assert.Equal(0, player.TotalBet);
        }
    }

    public class BlackjackEngineTests
    {
        private readonly BlackjackEngine engine = new BlackjackEngine(null, true);

        [Fact]
        public void ReadyWithNoBetRaisesTheNoticeAndStartsNothing()
        {
            // Ready with nothing bet; the two Update steps that would otherwise deal leave the
            // score at 0.
            engine.Ready(0);
            engine.Update();
            engine.Update();
            Assert.True(engine.GotNotification);
            Assert.Equal("You can't play with 0 bet", engine.StatusMsg);
            Assert.Equal("0", engine.GetScore(0));
        }

        [Fact]
        public void HitAndStandDoNothingOutsideThePlayersTurn()
        {
            // Before Ready the player's turn has not begun, so both hits are ignored and no card
            // is dealt.
            engine.Bet(0, 25);
            engine.Hit(0);
            engine.Hit(0);
            Assert.Equal("0", engine.GetScore(0));

            // A Stand that ended the turn before the deal would keep the table from dealing.
            engine.Ready(0);
            engine.Stand(0);
            engine.Update();
            engine.Update();
            Assert.NotEqual("0", engine.GetScore(0));
        }

        [Fact]
        public void StandSettlesTheRoundAndMovesTheCredits()
        {
            // Betting 25 drops the credits from 500 to 475, and two Updates after Ready deal the
            // hand.
            engine.Bet(0, 25);
            engine.Ready(0);
            engine.Update();
            engine.Update();
            // Recorded before standing, because a natural win pays 1.5 × 25 = 37.5 instead of 25.
            bool natural = engine.GetScore(0) == "21";
            Assert.NotEqual("0", engine.GetScore(0));

            engine.Stand(0);
            engine.Update();
            engine.Update();
            // A win gives 475 + 25 = 500, or 475 + 37.5 = 512.5 for a natural; a tie leaves 475; a
            // loss gives 475 − 25 = 450.
            switch (engine.GameResult)
            {
                case "You WON":
                    Assert.Equal(natural ? "512.5" : "500", engine.GetCredits(0));
                    break;
                case "TIED":
                    Assert.Equal("475", engine.GetCredits(0));
                    break;
                default:
                    Assert.Equal("You LOST", engine.GameResult);
                    Assert.Equal("450", engine.GetCredits(0));
                    break;
            }
        }

        [Fact]
        public void ABustLosesEvenWhenTheDealerBusts()
        {
            // The bet of 1 is placed once; NextGame keeps it, so each of the 100 rounds stakes 1
            // on a new deal.
            engine.Bet(0, 1);
            for (int round = 0; round < 100; round++)
            {
                string credits = engine.GetCredits(0);
                engine.Ready(0);
                engine.Update();
                engine.Update();
                // Hits past any hand's bust; once the turn has ended they add nothing.
                for (int hit = 0; hit < 12; hit++)
                {
                    engine.Hit(0);
                }
                engine.Update();
                engine.Update();
                // Only busted rounds are checked: whatever the dealer ends with, the player loses
                // exactly the 1 staked.
                if (int.Parse(engine.GetScore(0)) > 21)
                {
                    Assert.Equal("You LOST", engine.GameResult);
                    Assert.Equal(double.Parse(credits) - 1, double.Parse(engine.GetCredits(0)));
                }
                engine.NextGame(0);
                engine.Update();
            }
        }

        [Fact]
        public void NextGameOpensBettingAgainWithTheBetKept()
        {
            engine.Bet(0, 25);
            engine.Ready(0);
            // Four Stand and Update steps carry the round through dealing and the dealer's play to
            // its result.
            for (int i = 0; i < 4; i++)
            {
                engine.Stand(0);
                engine.Update();
            }
            // With the round over, betting is closed, so this bet of 1 is refused and the total
            // stays 25.
            engine.Bet(0, 1);
            Assert.Equal("25", engine.GetTotalBet(0));

            // After NextGame and one Update the same 25 stays placed, a new bet adds to it, and
            // the result and score are cleared.
            engine.NextGame(0);
            engine.Update();
            engine.Bet(0, 1);
            Assert.Equal("26", engine.GetTotalBet(0));
            Assert.Equal("", engine.GameResult);
            Assert.Equal("0", engine.GetScore(0));
        }
    }

    public class AppServiceProviderTests
    {
        [Fact]
        public void AServiceNotOfItsTypeIsRefused()
        {
            // Registering a string under IServiceProvider is refused because the object is not of
            // that type.
            AppServiceProvider services = new AppServiceProvider();
            Assert.Throws<ArgumentException>(() => services.AddService(typeof(IServiceProvider), "service"));
        }

        [Fact]
        public void AnUnregisteredTypeThrows()
        {
            // An unregistered type throws KeyNotFoundException rather than returning null.
            AppServiceProvider services = new AppServiceProvider();
            Assert.Throws<KeyNotFoundException>(() => services.GetService(typeof(IServiceProvider)));
        }
    }
}
