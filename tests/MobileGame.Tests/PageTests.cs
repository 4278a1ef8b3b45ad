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
        private readonly TextWriter console = Console.Out;
        private readonly StringWriter screen = new StringWriter();
        private readonly App app;

        public PageTests()
        {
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

        private void Tap(params string[] captions)
        {
            foreach (string caption in captions)
            {
                Assert.True(Phone.Tap(app, caption), caption);
            }
        }

        private string Text(string name)
        {
            return ((TextBlock)Phone.Page(app).FindName(name)).Text;
        }
    }
}
