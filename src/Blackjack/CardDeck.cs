/*
 * Tracks which of the 52 cards have been dealt and holds their textures plus a card back. A card
 * is an index 0–51: index / 13 picks the suit in the order Club, Diamond, Heart, Spade, and index
 * % 13 picks the rank slot used by both the texture path and GetScore. DealCard draws random
 * indices until it finds an unused one, and Shuffle marks every card unused again.
 */
#region 

using System;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

#endregion

namespace MobileGame.Blackjack
{
    public class CardDeck
    {
        private bool[] cards;
        private Texture2D[] cardTextures;
        private Random random = new Random();

        public CardDeck()
        {
            InitializeDeck();
        }


        private void InitializeDeck()
        {
            cards = new bool[52];
            // One texture per card, plus the back at index 52.
            cardTextures = new Texture2D[53];
            Shuffle();
        }

        public void Shuffle()
        {
            for (int i = 0; i < cards.Length; i++)
            {
                cards[i] = false;
            }
        }

        public void LoadContent(ContentManager contentManager)
        {
            for (int i = 0; i < 52; i++)
            {
                int type = i / 13;
                int number = i % 13;

                string str = "";
                switch (type)
                {
                    case 0:
                        str = "Club";
                        break;
                    case 1:
                        str = "Diamond";
                        break;
                    case 2:
                        str = "Heart";
                        break;
                    case 3:
                        str = "Spade";
                        break;
                    default:
                        break;
                }
                
                // For example, index 27 gives suit 27 / 13 = 2 and slot 27 % 13 = 1, which loads
                // "Cards/Heart/1".
                cardTextures[i] = contentManager.Load<Texture2D>("Cards/" + str + "/" + number);
                
            }
            cardTextures[52] = contentManager.Load<Texture2D>("Cards/back");
            
        }

        public int DealCard()
        {
            // At least one card must be undealt, or the retry loop cannot finish; Shuffle restores
            // all 52 cards between rounds.
            int card = random.Next(52);

            while (cards[card])
            {
                card = random.Next(52);
            }
            cards[card] = true;

            return card;
        }

        public Texture2D CardImage(int card)
        {
            return cardTextures[card];
        }

        /// <summary>
        /// Slot 0 scores 1, leaving Tools to count it as 1 or 11; slots 1–9 score 2–10 and slots
        /// 10–12 score 10. For example, card 25 has slot 12 and scores 10.
        /// </summary>
        public static int GetScore(int card)
        {
            int number = card % 13;
            if (number >= 10)
            {
                number = 10;
            }
            else
            {
                number += 1;
            }
            
                return number;
        }
    }
}
