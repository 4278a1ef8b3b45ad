using System.Windows;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;

namespace MobileGame.Blackjack
{
    /// <summary>
    /// Represents the different phases of the betting game
    /// </summary>
    public enum GamePhase
    {
        /// <summary>
        /// Betting is 0, so it is the default phase until one is assigned.
        /// </summary>
        Betting,
        Dealing,
        Thinking,
        Summary
    }

    /// <summary>
    /// Holds the current table state
    /// </summary>
    public enum GameState
    {
        WaitingForPlayer,
        Start,
        End
    }

    /// <summary>
    /// Holds teh current player state
    /// </summary>
    public enum PlayerState
    {
        /// <summary>
        /// Idle is 0, so it is the default state of a new player.
        /// </summary>
        Idle,
        Ready,
        EndTurn,
        Surrender
    }
    /// <summary>
    /// Hold the state of the win
    /// </summary>
    public enum WinState
    {
        /// <summary>
        /// Lost is 0, so it is the default for an unset field, and the values rise Lost &lt; Tied
        /// &lt; Won; reordering changes both.
        /// </summary>
        Lost,
        Tied,
        Won
    }
}
