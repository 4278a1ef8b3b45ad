/*
 * Hosts the blackjack engine on a page that mixes Silverlight controls with XNA drawing on the
 * shared graphics device. Navigating here turns sharing mode on, builds a SpriteBatch and a fresh
 * engine, and starts a GameTimer. Each update tick advances the engine and copies its bet,
 * credits, score, notice and result into text controls. Each draw tick paints the table, renders
 * the page's controls to a texture and draws that texture on top. Leaving the page stops the timer
 * and releases the batch and sharing mode.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using MobileGame.Blackjack;

namespace MobileGame
{
    public partial class BlackjackGamePage : PhoneApplicationPage
    {
        private ContentManager contentManager;
        private GameTimer timer;
        private SpriteBatch spriteBatch;

        UIElementRenderer elementRenderer;

        private BlackjackEngine blackjackEngine;
        /// <summary>
        /// Every engine call from this page acts on seat 0.
        /// </summary>
        private int thisPlayerId = 0;

        public BlackjackGamePage()
        {
            InitializeComponent();

            // Get the content manager from the application
            contentManager = (Application.Current as App).Content;

            // Create a timer for this page
            timer = new GameTimer();
            // 333333 ticks of 100 ns is one thirtieth of a second, so the page updates about 30
            // times a second.
            timer.UpdateInterval = TimeSpan.FromTicks(333333);
            timer.Update += OnUpdate;
            timer.Draw += OnDraw;

        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            // Sharing mode lets XNA draw to the screen; OnNavigatedFrom turns it off again.
            SharedGraphicsDeviceManager.Current.GraphicsDevice.SetSharingMode(true);
            // Create a new SpriteBatch, which can be used to draw textures.
            spriteBatch = new SpriteBatch(SharedGraphicsDeviceManager.Current.GraphicsDevice);
            // A new engine is built on each visit, so credits start again at 500 every time the
            // page is opened.
            blackjackEngine = new BlackjackEngine(spriteBatch, true);
            blackjackEngine.LoadContent(contentManager);
            // Start the timer
            timer.Start();
            
            base.OnNavigatedTo(e);
        }

        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            // Stop the timer
            timer.Stop();
            // Releases the batch created in OnNavigatedTo, which is recreated on the next visit.
            spriteBatch.Dispose();
            
            SharedGraphicsDeviceManager.Current.GraphicsDevice.SetSharingMode(false);
            base.OnNavigatedFrom(e);
        }

        private void OnUpdate(object sender, GameTimerEventArgs e)
        {
            blackjackEngine.Update();
            // The labels are refreshed after the engine update so they show the state this tick
            // produced.
            Update();
        }

        private void Update()
        {
            txtBlBet.Text = blackjackEngine.GetTotalBet(thisPlayerId);
            txtBlCredits.Text = blackjackEngine.GetCredits(thisPlayerId);
            txtBlScore.Text = blackjackEngine.GetScore(thisPlayerId);
            // Both flags are cleared after the box is dismissed, so each notice is shown once.
            if (blackjackEngine.GotNotification)
            {
                MessageBox.Show(blackjackEngine.StatusMsg, "Notice", MessageBoxButton.OK);
                blackjackEngine.StatusMsg = "";
                blackjackEngine.GotNotification = false;
            }
            
            // The result label is visible only between settlement and the restart, which empties
            // GameResult.
            if (blackjackEngine.GameResult.Length > 0)
            {
                txtBlStatus.Visibility = Visibility.Visible;
                txtBlStatus.Text = blackjackEngine.GameResult;
            }
            else
            {
                txtBlStatus.Visibility = Visibility.Collapsed;
            }
        }

        private void OnDraw(object sender, GameTimerEventArgs e)
        {
            // The renderer is created in the Loaded handler; draw ticks before that are skipped
            // entirely.
            if (elementRenderer == null)
            {
                return;
            }

            SharedGraphicsDeviceManager.Current.GraphicsDevice.Clear(Color.Black);

            blackjackEngine.Draw();

            // Render the UIElement to a 2D texture
            elementRenderer.Render();

            // Draw our UI texture
            spriteBatch.Begin();
            // The control texture is drawn last so that buttons and labels appear over the cards.
            spriteBatch.Draw(elementRenderer.Texture, Vector2.Zero, Color.White);
            spriteBatch.End();
        }

        private void btnBet_Click(object sender, RoutedEventArgs e)
        {
            // The button's name selects the amount; btnBet0 sends 0, which takes the whole bet
            // back into credits.
            switch (((Button)e.OriginalSource).Name)
            {
                case "btnBet0":
                    blackjackEngine.Bet(thisPlayerId, 0);
                    break;

                case "btnBet1":
                    blackjackEngine.Bet(thisPlayerId, 1);
                    break;
                case "btnBet5":
                    blackjackEngine.Bet(thisPlayerId, 5);
                    break;
                case "btnBet25":
                    blackjackEngine.Bet(thisPlayerId, 25);
                    break;
                case "btnBet100":
                    blackjackEngine.Bet(thisPlayerId, 100);
                    break;
                default:
                    break;
            }
        }

        private void btnReady_Click(object sender, RoutedEventArgs e)
        {
            blackjackEngine.Ready(thisPlayerId);
        }

        private void btnHit_Click(object sender, RoutedEventArgs e)
        {
            blackjackEngine.Hit(thisPlayerId);
        }

        private void btnStand_Click(object sender, RoutedEventArgs e)
        {
            blackjackEngine.Stand(thisPlayerId);
        }

        private void btnNext_Click(object sender, RoutedEventArgs e)
        {
            blackjackEngine.NextGame(thisPlayerId);
            txtBlScore.Text = "0";
            // Compares the displayed strings: the game ends only when both the bet and the credits
            // are exactly zero, and it then navigates to a new main page.
            if (blackjackEngine.GetTotalBet(thisPlayerId).Equals("0") && blackjackEngine.GetCredits(thisPlayerId).Equals("0"))
            {
                MessageBox.Show("You have no more credits", "Game Over", MessageBoxButton.OK);
                NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
            }
        }

        private void BlackjackGamePage_Loaded(object sender, RoutedEventArgs e)
        {
            // Matches the back buffer to the page size once layout has given the page a non-zero
            // size.
            if (ActualWidth > 0 && ActualHeight > 0)
            {
                SharedGraphicsDeviceManager.Current.PreferredBackBufferWidth = (int)ActualWidth;
                SharedGraphicsDeviceManager.Current.PreferredBackBufferHeight = (int)ActualHeight;
            }

            if (elementRenderer == null)
            {
                // Created once at the page's size so that OnDraw can render the controls over the
                // XNA output.
                elementRenderer = new UIElementRenderer(this, (int)ActualWidth, (int)ActualHeight);
            }
        }
    }
}
