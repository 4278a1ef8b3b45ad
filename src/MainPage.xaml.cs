/*
 * Start page: tapping the blackjack image button navigates to the blackjack page, while the other
 * button handler does nothing.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace MobileGame
{
    public partial class MainPage : PhoneApplicationPage
    {
        public MainPage()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
             
        }

        private void imgBtnBlackjack_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(new Uri("/Blackjack/BlackjackGamePage.xaml", UriKind.Relative));
        }
    }
}
