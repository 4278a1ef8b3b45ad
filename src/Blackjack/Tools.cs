using System.Collections.Generic;

namespace MobileGame.Blackjack
{
    /// <summary>
    /// Scores a hand by summing the non-ace cards first and then valuing each ace as 11 or 1, so
    /// the aces can use whatever room is left under 21.
    /// </summary>
    public static class Tools
    {
        public static int CalculateScore(List<int> holdingCards)
        {
            int totalScore = 0;
            // Hands with fewer than two cards score 0.
            if (holdingCards.Count >= 2)
            {
                int numAce = 0;
                int tmpScore;

                for (int i = 0; i < holdingCards.Count; i++)
                {
                    tmpScore = CardDeck.GetScore(holdingCards[i]);
                    if (tmpScore == 1)
                    {
                        numAce++;
                    }
                    else
                    {
                        totalScore += tmpScore;
                    }
                }

                // Caluculate Ace for total score
                for (int i = 0; i < numAce; i++)
                {
                    // Each ace counts as 11 only if that still leaves room for 1 per remaining
                    // ace. For ace, ace, 9: the first ace gives 9 + 11 + 1 = 21, so it counts 11
                    // and the total becomes 20; the second gives 20 + 11 = 31, so it counts 1 and
                    // the total is 21.
                    if (totalScore + 11 + (numAce - i - 1) > 21)
                    {
                        totalScore += 1;
                    }
                    else
                    {
                        totalScore += 11;
                    }
                }

            }

            return totalScore;
        }
    }
}
