using System;
using System.IO;
using Misadex.ConsoleMvp.Components;
using Misadex.ConsoleMvp.Globals;
using Misadex.ConsoleMvp.Helpers;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Misadex.ConsoleMvp.Tests
{
    /// <summary>
    /// Draws into a StringWriter: with output redirected the console ignores cursor moves, so the
    /// text comes out in drawing order.
    /// </summary>
    public class ViewTests
    {
        private readonly StringWriter _out = new StringWriter();

        public ViewTests()
        {
            GlobalSettings.Current = new GlobalSettings { WindowColor = ConsoleColor.White, WindowHeight = 10, WindowWidth = 30 };
            Console.SetOut(_out);
        }

        [Fact]
        public void ShowsAScreen()
        {
            var view = new MvpView();
            view.AddComponent(new MvpBox(MvpBox.BorderType.Single, 0, 0, 30, 10));
            view.AddComponent(new MvpHeading(new Position(3, 2), 1, 10)).Text = "Title";
            view.AddComponent(new MvpLabel(new Position(3, 5), 10)).Text = "Name:";

            view.Draw();

            var s = _out.ToString();
            Assert.Contains("┌" + new string('─', 28) + "┐", s);
            Assert.Contains("└" + new string('─', 28) + "┘", s);
            Assert.Contains("   Title  ", s);
            Assert.Contains("╔" + new string('═', 12) + "╗", s);
            Assert.Contains("Name:     ", s);
        }
    }
}
