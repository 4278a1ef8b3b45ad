/*
 * Holds one seat's credits, current bet, hand and turn state. Bet moves credits into the bet.
 * TakeCard and Hit add cards and rescore the hand through UpdateScore, which marks a two-card 21
 * as a blackjack and ends the turn; Stand or a bust also ends the turn. The engine settles the
 * seat with GetPaid or Pay, and ResetCards returns it to Idle while keeping credits and bet.
 */
using System.Collections.Generic;

namespace MobileGame.Blackjack
{
    /// <summary>
    /// None until cards are scored, Blackjack for a two-card 21, and Point for any other hand.
    /// </summary>
    public enum CardState { None, Blackjack, Point }

    public class Player
    {
        /// <summary>
        /// Stored as a float so that 1.5× blackjack payouts can hold halves.
        /// </summary>
        private float holdingCredits;
        private int totalBet;
        private List<int> holdingCards;
        private PlayerState playerState;
        private List<List<int>> hands;
        private int totalScore;
        private CardState cardState;

        public Player(int holdingCredits)
        {
            this.holdingCredits = holdingCredits;
            totalBet = 0;
            holdingCards = new List<int>();
            playerState = PlayerState.Idle;
            hands = new List<List<int>>();
        }

        public void Bet(int amount)
        {
            // A zero amount returns the whole bet to credits.
            if (amount == 0)
            {
                holdingCredits += totalBet;
                totalBet = 0;
                return;
            }

            // A bet larger than the remaining credits is ignored; for example, with 20 credits a
            // bet of 25 does nothing.
            if ((holdingCredits - amount) < 0)
            {
                return;
            }

            holdingCredits -= amount;
            totalBet += amount;
        }

        public void GetPaid(bool blackjack)
        {
            if (blackjack)
            {
                holdingCredits += TotalBet * 1.5f;
                return;
            }
            
            holdingCredits += TotalBet;
        }

        public void Pay()
        {
            // When the bet exceeds the credits, only the bet is cleared and the credits stay as
            // they are.
            if (totalBet > holdingCredits)
            {
                totalBet = 0;
                return;
            }

            holdingCredits -= TotalBet;
        }

       
        
        public void Ready()
        {
            playerState = PlayerState.Ready;
        }

        public void TakeCard(int card)
        {
            holdingCards.Add(card);
            UpdateScore();
        }

        public void Surrender()
        {
        }

        public void Hit(int card)
        {
            // Hits after the turn has ended add no card; a total over 21 ends the turn.
            if (playerState != PlayerState.EndTurn)
            {
                holdingCards.Add(card);
                UpdateScore();

                if (totalScore > 21)
                {
                    playerState = PlayerState.EndTurn;
                }
            }
        }

        public void Stand()
        {
            if (playerState != PlayerState.EndTurn)
            {
                playerState = PlayerState.EndTurn;
            }
        }

        public void DoublingDown()
        {
        }

        public void SplittingPairs()
        {
        }

        private void UpdateScore()
        {
            totalScore = Tools.CalculateScore(holdingCards);
            // This also runs during the initial deal, so a dealt blackjack ends the turn before
            // the player can act.
            if (totalScore == 21 && holdingCards.Count == 2)
            {
                playerState = PlayerState.EndTurn;
                cardState = CardState.Blackjack;
                return;
            }

            cardState = CardState.Point;
        }

        public PlayerState CurrentState
        {
            get { return playerState; }
        }

        public int TotalBet
        {
            get { return totalBet; }
        }

        public List<int> HoldingCards
        {
            get { return holdingCards; }
        }

        public float HoldingCredits
        {
            get { return holdingCredits; }
        }

        public int TotalScore
        {
            get { return totalScore; }
        }

        public CardState CardState
        {
            get { return cardState; }
        }

        /// <summary>
        /// Clears only the hand and state; credits and the bet carry over to the next round.
        /// </summary>
        public void ResetCards()
        {
            holdingCards = new List<int>();
            hands = new List<List<int>>();
            totalScore = 0;
            playerState = PlayerState.Idle;
            cardState = CardState.None;
        }
    }
}
