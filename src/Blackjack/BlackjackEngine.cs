/*
 * Runs a blackjack table as a state machine advanced by repeated Update calls. gameState switches
 * between waiting, playing and ended; while playing, gamePhase steps from betting to dealing, then
 * players thinking, then settling. The page forwards taps to Bet, Ready, Hit, Stand and NextGame,
 * and each of these is ignored outside its phase; the page reads bet, credits, score, notice and
 * result back as strings. CardDeck supplies cards as indices 0–51 along with their textures,
 * Player keeps each seat's credits and hand, and Tools scores hands.
 */
#region

using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;

#endregion

namespace MobileGame.Blackjack
{
    public class BlackjackEngine
    {
        /// <summary>
        /// Sizes the players array; only the first numPlayers slots are created, and only those are
        /// checked or dealt to.
        /// </summary>
        private const int MAX_PLAYER = 8;
        private SpriteBatch spriteBatch;
        private Texture2D tableBg;
        private GameState gameState;
        private GamePhase gamePhase;
        private CardDeck cardDeck;
        private bool gotNotification;
        private string statusMsg;
        private string gameResult;
        private List<int> dealerHoldingCards;
        private int dealerTotalScore;
        private CardState dealerCardState;
        /// <summary>
        /// Layout sizes in pixels: tableWidth positions the dealer's row against the right edge,
        /// and tableHeight positions the player's row at the bottom.
        /// </summary>
        private int tableWidth = 480;
        private int tableHeight = 545;
        private int cardWidth = 154;
        private int cardHeight = 213;
        private Player[] players;
        private int numPlayers;
        private Rectangle dealerCardPos;
        private Rectangle playerCardPos;

        public BlackjackEngine(SpriteBatch spriteBatch, bool singlePlayer)
        {
            this.spriteBatch = spriteBatch;
            
            // A single-player table starts play at once; otherwise it sits in WaitingForPlayer,
            // where Update and Draw do nothing beyond the background.
            if (singlePlayer)
            {
                gameState = GameState.Start;
            }
            else
            {
                gameState = GameState.WaitingForPlayer;
            }

            gamePhase = GamePhase.Betting;
            cardDeck = new CardDeck();
            statusMsg = "";
            gameResult = "";
            gotNotification = false;


            dealerHoldingCards = new List<int>();
            dealerTotalScore = 0;
            dealerCardState = CardState.None;
            players = new Player[MAX_PLAYER];
            // Only seat 0 exists, starting with 500 credits, and numPlayers = 1 limits every loop
            // to it.
            players[0] = new Player(500);
            numPlayers = 1;
        }

        /// <summary>
        /// Must run before Draw, because the table and card textures stay null until it is called.
        /// </summary>
        public void LoadContent(ContentManager contentManager)
        {
            tableBg = contentManager.Load<Texture2D>("tableBg");
            cardDeck.LoadContent(contentManager);
        }

        public void Update()
        {
            switch (gameState)
            {
                case GameState.Start:
                    switch (gamePhase)
                    {
                        case GamePhase.Betting:
                            // Ready is accepted only with a non-zero bet, so dealing starts once
                            // every seat has bet and pressed Ready.
                            if (CheckAllPlayerState(PlayerState.Ready))
                            {
                                gamePhase = GamePhase.Dealing;
                            }
                            break;
                        case GamePhase.Dealing:
                            // DealInitCardToAllPlayer sets the phase to Thinking;
                            // DealerCheckBlackjack runs after it so that a dealer blackjack can
                            // override this with Summary and skip the players' turns.
                            DealInitCardToAllPlayer();
                            DealerCheckBlackjack();

                            break;
                        case GamePhase.Thinking:
                            // Players reach EndTurn by standing, busting or being dealt a two-card
                            // 21; the dealer then draws, and the next Update settles the round.
                            if (CheckAllPlayerState(PlayerState.EndTurn))
                            {
                                DealerPlay();
                                gamePhase = GamePhase.Summary;
                            }
                            break;
                        case GamePhase.Summary:
                            // CalculatePaid sets gameState to End, so settlement runs once per
                            // round; gamePhase stays Summary until RestartGame.
                            CalculatePaid();
                            break;
                        default:
                            break;
                    }
                    break;
                case GameState.End:
                    // NextGame puts each player back to Idle; until every seat is Idle, the
                    // finished table and result stay on screen.
                    if (CheckAllPlayerState(PlayerState.Idle))
                    {
                        RestartGame();
                    }
                    break;
                case GameState.WaitingForPlayer:
                    break;
            }
        }

        public void Draw()
        {

            spriteBatch.Begin();
            spriteBatch.Draw(tableBg, new Rectangle(0, 0, tableWidth, 800), Color.White);
            spriteBatch.End();

            // Betting and Dealing draw only the background; cards appear from Thinking onward.
            switch (gameState)
            {
                case GameState.Start:
                    switch (gamePhase)
                    {
                        case GamePhase.Thinking:
                            // The dealer's first card stays face down while players decide, and it
                            // is shown once the round is settled or ended.
                            DrawCardsOnTable(false);
                            break;
                        case GamePhase.Summary:
                            DrawCardsOnTable(true);
                            break;
                    }
                    break;
                case GameState.End:
                    DrawCardsOnTable(true);
                    break;
                case GameState.WaitingForPlayer:
                    break;
            }
            
        }

        /// <summary>
        /// Dealer cards fan leftward from the top-right corner and player cards fan rightward from
        /// the bottom-left, each offset by a quarter card width (154 / 4 = 38). For example, dealer
        /// card 0 sits at x = 480 − 154 − 6 = 320 and card 1 at x = 282, while the player row sits
        /// at y = 545 − 213 − 6 = 326.
        /// </summary>
        private void DrawCardsOnTable(bool revealDealerCard)
        {
            int margin = 6;
            spriteBatch.Begin();
            for (int i = 0; i < dealerHoldingCards.Count; i++)
            {
                dealerCardPos = new Rectangle(tableWidth - cardWidth - margin - i * cardWidth / 4, margin, cardWidth, cardHeight);
                if (i == 0 && !revealDealerCard)
                {
                    // Index 52 is the card-back texture that CardDeck loads after the 52 faces.
                    spriteBatch.Draw(cardDeck.CardImage(52), dealerCardPos, Color.White);
                }
                else
                {
                    spriteBatch.Draw(cardDeck.CardImage(dealerHoldingCards[i]), dealerCardPos, Color.White);
                }
            }

            for (int i = 0; i < players[0].HoldingCards.Count; i++)
            {
                playerCardPos = new Rectangle(margin + i*cardWidth/4, tableHeight - cardHeight - margin, cardWidth, cardHeight);
                spriteBatch.Draw(cardDeck.CardImage(players[0].HoldingCards[i]), playerCardPos, Color.White);
            }

            spriteBatch.End();
        }

        /// <summary>
        /// gamePhase is still Summary after a round ends, so bets are refused until RestartGame
        /// returns the table to Betting; Player.Bet treats an amount of 0 as taking the whole bet
        /// back.
        /// </summary>
        public void Bet(int playerId, int amount)
        {
            if (gamePhase != GamePhase.Betting)
            {
                return;
            }
            players[playerId].Bet(amount);
        }

        public void Ready(int playerId)
        {
            if (gamePhase != GamePhase.Betting)
            {
                return;
            }
            // Instead of marking the player ready, a zero bet raises a notice that the page shows
            // in a message box and then clears.
            if (players[playerId].TotalBet == 0)
            {
                gotNotification = true;
                statusMsg = "You can't play with 0 bet";
                return;
            }

            players[playerId].Ready();
        }

        public void Hit(int playerId)
        {
            if (gamePhase != GamePhase.Thinking)
            {
                return;
            }
            players[playerId].Hit(cardDeck.DealCard());
        }

        public void Stand(int playerId)
        {
            if (gamePhase != GamePhase.Thinking)
            {
                return;
            }
            players[playerId].Stand();
        }

        /// <summary>
        /// Valid only after settlement. ResetCards sets the player to Idle, which lets the next
        /// Update restart the round; the bet is not cleared, so it carries into the next round.
        /// </summary>
        public void NextGame(int playerId)
        {
            if (gameState != GameState.End)
            {
                return;
            }
            players[playerId].ResetCards();
        }
        public string GetTotalBet(int playerId)
        {
            return players[playerId].TotalBet.ToString();
        }
        /// <summary>
        /// Credits are a float, so after a blackjack payout the text can show a fraction, such as
        /// 507.5.
        /// </summary>
        public string GetCredits(int playerId)
        {
            return players[playerId].HoldingCredits.ToString();
        }
        public string GetScore(int playerId)
        {
            return players[playerId].TotalScore.ToString();
        }
        public string StatusMsg
        {
            get { return statusMsg; }
            set { statusMsg = value; }
        }

        /// <summary>
        /// Stays empty until CalculatePaid fills it, and RestartGame empties it again.
        /// </summary>
        public string GameResult
        {
            get { return gameResult; }
        }

        public bool GotNotification
        {
            get { return gotNotification; }
            set { gotNotification = value; }
        }

        /// <summary>
        /// Copies the dealer's hand and seat 0's hand into new lists, and returns null unless both
        /// hands hold at least one card.
        /// </summary>
        private List<List<int>> GetTableCards()
        {
            List<List<int>> tableCards = new List<List<int>>();

            List<int> dealerCards = new List<int>();
            for (int i = 0; i < dealerHoldingCards.Count; i++)
            {
                dealerCards.Add(dealerHoldingCards[i]);
            }
            if (dealerCards.Count > 0)
                tableCards.Add(dealerCards);

            List<int> playerCards = new List<int>();
            for (int i = 0; i < players[0].HoldingCards.Count; i++)
            {
                playerCards.Add(players[0].HoldingCards[i]);
            }
            if (playerCards.Count > 0)
                tableCards.Add(playerCards);

            if (tableCards.Count < 2)
                return null;
            return tableCards;
        }

        /// <summary>
        /// Returns true only when every seat in use is in the given state; one seat that differs
        /// returns false.
        /// </summary>
        private bool CheckAllPlayerState(PlayerState playerState)
        {
            for (int i = 0; i < numPlayers; i++)
            {
                if (players[i].CurrentState != playerState)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Deals one card to each player and then to the dealer, twice over; the dealer's first
        /// card is the one drawn face down.
        /// </summary>
        private void DealInitCardToAllPlayer()
        {
            // Deal Initial card 2 rounds for all 
            for (int j = 0; j < 2; j++)
            {
                // Deal players
                for (int i = 0; i < numPlayers; i++)
                {
                    players[i].TakeCard(cardDeck.DealCard());
                }
                
                // Deal dealer
                dealerHoldingCards.Add(cardDeck.DealCard());
            }

            gamePhase = GamePhase.Thinking;
        }

        private void DealerCheckBlackjack()
        {
            dealerTotalScore = Tools.CalculateScore(dealerHoldingCards);
            //Check for Blackjack

            if (dealerTotalScore == 21 && dealerHoldingCards.Count() == 2)
            {
                dealerCardState = CardState.Blackjack;
                gamePhase = GamePhase.Summary;
                return;
            }

            dealerCardState = CardState.Point;
        }

        /// <summary>
        /// The dealer draws until the total reaches at least 17. An ace counts as 11 whenever that
        /// stays at 21 or under, so ace plus 6 makes 17 and the dealer stops.
        /// </summary>
        private void DealerPlay()
        {
            dealerTotalScore = Tools.CalculateScore(dealerHoldingCards);
            while (dealerTotalScore < 17)
            {
                dealerHoldingCards.Add(cardDeck.DealCard());
                dealerTotalScore = Tools.CalculateScore(dealerHoldingCards);
            }
        }

        private void CalculatePaid()
        {
            // winState is one value for the whole table: a win or tie sets it, a loss leaves it
            // alone, and so with one seat it describes that seat.
            WinState winState = WinState.Lost;
            for (int i = 0; i < numPlayers; i++)
            {
                // Dealer Blackjack
                if(dealerCardState == CardState.Blackjack)
                {
                    // A dealer blackjack beats every hand except a player blackjack, which ties
                    // with no credits moved.
                    if (players[i].CardState != CardState.Blackjack)
                    {
                        players[i].Pay();
                    }
                    else if (players[i].CardState == CardState.Blackjack) 
                    {
                        winState = WinState.Tied;
                    }
                }
                // Player Blackjack
                else if (players[i].CardState == CardState.Blackjack) // Player Blackjack and dealer not
                {
                    // GetPaid(true) adds 1.5 times the bet to credits; for example, a bet of 10
                    // adds 15.
                    players[i].GetPaid(true);
                    winState = WinState.Won;
                }
                else if (dealerTotalScore > 21 && players[i].TotalScore <= 21)
                {
                    players[i].GetPaid(false);
                    winState = WinState.Won;
                }
                // A player who busts loses, whether or not the dealer busts too.
                else if (players[i].TotalScore > 21)
                {
                    players[i].Pay();
                }
                else if (dealerTotalScore <= 21 && players[i].TotalScore <= 21)
                {
                    // With neither side bust, the higher total wins and equal totals tie with no
                    // credits moved.
                    if (dealerTotalScore < players[i].TotalScore)
                    {
                        players[i].GetPaid(false);
                        winState = WinState.Won;
                    }
                    else if (dealerTotalScore > players[i].TotalScore)
                    {
                        players[i].Pay();
                    }
                    else if (dealerTotalScore == players[i].TotalScore)
                    {
                        winState = WinState.Tied;
                    }
                }
            }

            switch (winState)
            {
                case WinState.Lost:
                    gameResult = "You LOST";
                    break;
                case WinState.Tied:
                    gameResult = "TIED";
                    break;
                case WinState.Won:
                    gameResult = "You WON";
                    break;
            }

            gameState = GameState.End;

        }

        /// <summary>
        /// Shuffle marks all 52 cards as available again; player hands were already cleared by
        /// NextGame. dealerCardState and dealerTotalScore need no reset, because the next deal sets
        /// them afresh.
        /// </summary>
        private void RestartGame()
        {
            cardDeck.Shuffle();
            statusMsg = "";
            gameResult = "";
            dealerHoldingCards = new List<int>();
            gameState = GameState.Start;
            gamePhase = GamePhase.Betting;
        }
    }
}
