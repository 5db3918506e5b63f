/*
 * Tests drawing, text limits and tab order against a StringWriter set as console output and a
 * 30x10 window in GlobalSettings. Both are process-wide statics, so the assembly attribute turns
 * off parallel runs to keep one test's output out of another's writer. Tests that draw one
 * component mark its view active first, and drawn captures only what a single action writes.
 */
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
            // xUnit builds a new instance for each test, so every test starts from this window and
            // an empty writer.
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
            // Centering puts the odd space on the left: width 10 minus 5 letters leaves 5 spaces,
            // 3 before and 2 after.
            Assert.Contains("   Title  ", s);
            // The level 1 heading of width 10 adds a double frame with 12 bars between its
            // corners.
            Assert.Contains("╔" + new string('═', 12) + "╗", s);
            Assert.Contains("Name:     ", s);
        }

        private string drawn(Action draw)
        {
            // Clearing the builder keeps this writer as Console.Out while dropping everything
            // drawn before.
            _out.GetStringBuilder().Clear();
            draw();
            return _out.ToString();
        }

        [Fact]
        public void LinksInputsInATabRing()
        {
            var single = new MvpView().AddComponent(new MvpTextInput(new Position(0, 0), 5, 3));
            // The third argument asks for a tab order, and a lone input in the ring is both its
            // own previous and next.
            Assert.Equal(new[] { 3, 3 }, new[] { single.Prev, single.Next });

            var view = new MvpView();
            var first = view.AddComponent(new MvpTextInput(new Position(0, 0), 5));
            var second = view.AddComponent(new MvpTextInput(new Position(0, 1), 5));
            var fifth = view.AddComponent(new MvpPassword(new Position(0, 2), 5) { TabOrder = 5 });
            // Order 5 already belongs to the password, so the button asks for 5 and gets 6, the
            // next free number.
            var taken = view.AddComponent(new MvpButton(new Position(0, 3), 5, 5));

            Assert.Equal(new[] { 0, 1, 5, 6 }, new[] { first.TabOrder, second.TabOrder, fifth.TabOrder, taken.TabOrder });
            // Next and Prev link the orders in a ring sorted by number, so the last, 6, wraps to
            // the first, 0.
            Assert.Equal(new[] { 1, 5, 6, 0 }, new[] { first.Next, second.Next, fifth.Next, taken.Next });
            Assert.Equal(new[] { 6, 0, 1, 5 }, new[] { first.Prev, second.Prev, fifth.Prev, taken.Prev });
        }

        [Fact]
        public void KeepsTextWithinWidth()
        {
            var input = new MvpTextInput(new Position(0, 0), 5);

            // The setter refuses 6 characters in a width of 5, whereas SafeAddText below keeps the
            // last 5 of abcdef and returns false to tell that the front was dropped.
            Assert.Throws<Exception>(() => input.Text = "abcdef");
            Assert.True(input.SafeAddText("abcd"));
            Assert.False(input.SafeAddText("ef"));
            Assert.Equal("bcdef", input.Text);
        }

        [Fact]
        public void DrawsTextAlignedAndMasked()
        {
            var view = new MvpView();
            var label = view.AddComponent(new MvpLabel(new Position(0, 0), 10));
            var password = view.AddComponent(new MvpPassword(new Position(0, 1), 5));
            view.Active = true;

            Assert.Equal("abc       ", drawn(() => label.Text = "abc"));
            label.Alignment = Alignment.Center;
            // Ten columns minus 3 letters leave 7 spaces, 4 to the left and 3 to the right.
            Assert.Equal("    abc   ", drawn(label.Draw));
            label.Alignment = Alignment.Right;
            Assert.Equal("       abc", drawn(label.Draw));
            // The password draws one star per character padded to 5 and ends the line, while Text
            // still returns the typed characters.
            Assert.Equal("***  " + Environment.NewLine, drawn(() => password.Text = "abc"));
            Assert.Equal("abc", password.Text);
        }

        [Theory]
        [InlineData(MvpBox.BorderType.Single, "┌──┐││└──┘")]
        [InlineData(MvpBox.BorderType.Double, "╔══╗║║╚══╝")]
        [InlineData(MvpBox.BorderType.Star, "**********")]
        [InlineData(MvpBox.BorderType.Dot, "··········")]
        public void DrawsABoxOfWidthAndHeight(MvpBox.BorderType border, string expected)
        {
            var view = new MvpView();
            var box = view.AddComponent(new MvpBox(border, 0, 0, 4, 3));
            view.Active = true;

            // With output redirected the 4x3 box comes out as its 4-character top, the two side
            // characters of the middle row, then its 4-character bottom.
            Assert.Equal(expected, drawn(box.Draw));
        }

        [Fact]
        public void KeepsHeadingsInPlace()
        {
            // Levels 0 and 5 fail in the constructor, while placement is checked only on Draw.
            Assert.Throws<ArgumentOutOfRangeException>(() => new MvpHeading(new Position(2, 1), 0));
            Assert.Throws<ArgumentOutOfRangeException>(() => new MvpHeading(new Position(2, 1), 5));

            var left = new MvpView();
            left.AddComponent(new MvpHeading(new Position(1, 1), 1, 10));
            Assert.Throws<Exception>(() => left.Draw());

            var right = new MvpView();
            // The text would end at column 28, inside the 30 columns, yet Draw still throws.
            right.AddComponent(new MvpHeading(new Position(19, 2), 2, 10));
            Assert.Throws<Exception>(() => right.Draw());

            var underlined = new MvpView();
            underlined.AddComponent(new MvpHeading(new Position(0, 0), 3, 10));
            Assert.EndsWith(new string('═', 10), drawn(underlined.Draw));
        }

        [Fact]
        public void AddsLinesAndScrolls()
        {
            var nl = Environment.NewLine;
            var area = new MvpOutputArea(new Position(0, 0), 4, 2);

            Assert.True(area.AddLine("a{0}", 1));
            Assert.True(area.AddLine("b"));
            // At width 4 the line is cut to cdef and AddLine returns false; with height 2 the
            // oldest line, a1, scrolls out.
            Assert.False(area.AddLine("cdefg"));
            Assert.Equal("b" + nl + "cdef" + nl, area.Text);

            area.Text = "ab" + nl + nl + "cdefg" + nl + "x";
            // Setting Text drops the empty line and cuts cdefg, and once both rows are full the
            // trailing x is left out, whereas AddLine keeps the newest lines.
            Assert.Equal("ab" + nl + "cdef" + nl, area.Text);
        }

        [Fact]
        public void ListsTheLastItems()
        {
            var view = new MvpView();
            var list = view.AddComponent(new MvpList<string>(new Position(0, 0), 3, 2));
            list.AddRange(new[] { "a", "b", "cdef" });
            view.Active = true;

            // Only the last two of the three items fit the height, each padded or cut to width 3.
            Assert.Equal("b  " + Environment.NewLine + "cde" + Environment.NewLine, drawn(list.Draw));
        }

        private class Blank : MvpComponent
        {
        }

        [Fact]
        public void DrawsAComponentWithoutADrawOfItsOwn()
        {
            var view = new MvpView();
            var blank = view.AddComponent(new Blank());
            view.Active = true;

            // Hiding a component that has no Draw of its own writes nothing and does not throw.
            Assert.Equal("", drawn(() => blank.Visible = false));
        }

        [Fact]
        public void DrawsNothingOnceTheViewIsInactive()
        {
            var view = new MvpView();
            var label = view.AddComponent(new MvpLabel(new Position(0, 0)));
            view.Active = true;
            view.Active = false;

            Assert.Equal("", drawn(() => label.Text = "x"));
        }
    }
}
