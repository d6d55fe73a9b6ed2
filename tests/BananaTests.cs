/*
 * Tests banana against a 64 KiB image whose one-entry pointer table at 0x100 leads to 0x104. It
 * checks decoding a set, writing one at C0:0104 and reading it back, keeping an empty set's bytes,
 * and rejecting oversized sizes.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace DK2BananaEditor.Tests
{
    public class BananaTests
    {
        //rows top (y = 0) first; packed as 0x95 0x59, column 1 starts at bit 5
        static readonly string[] rows = { "o.o", ".o.", "ooo", "..o", "o.." };

        //pointer table at 0x100 whose entry 0 points 4 bytes on, to 0x104
        static void Image(params byte[] pattern)
        {
            // A fresh zeroed image for each test, so bytes past the pattern read as 0.
            Program.buf = new byte[0x10000];
            Program.buf[0x100] = 4;
            pattern.CopyTo(Program.buf, 0x104);
        }

        static string[] Rows()
        {
            // Renders banana.set the same way Program prints it, one string per row from y = 0.
            return Enumerable.Range(0, banana.height).Select(y => new string(
                Enumerable.Range(0, banana.width).Select(x => banana.set[x, y] ? 'o' : '.').ToArray())).ToArray();
        }

        [Fact]
        public void GetDecodesColumnsFromTheBottomUp()
        {
            // The header is width 3 and height 5. Bits are taken low bit first, each column from
            // the bottom row up, so column 0 is 1,0,1,0,1 in the low five bits of 0x95.
            Image(3, 5, 0x95, 0x59);
            Assert.True(banana.GetBananaSet(0x100, 0));
            Assert.Equal(rows, Rows());
            //15 bits: 2 header bytes and 2 data bytes, the last one partly read
            Assert.Equal(banana.Bananaset_Start + 4, banana.Data);
        }

        [Fact]
        public void HeightZeroGivesAnEmptySetThatWritesBackAsItWas()
        {
            Image(3, 0, 0xAA);
            Assert.True(banana.GetBananaSet(0x100, 0));
            Assert.Empty(banana.set);
            banana.SetBananaSet(0xC0, 0x0104, banana.set);
            // Writing the empty set back must leave the header and the following 0xAA as they
            // were.
            Assert.Equal(new byte[] { 3, 0, 0xAA }, Program.buf.Skip(0x104).Take(3));
        }

        [Fact]
        public void SetWritesAtTheHiRomOffsetAndGetReadsItBack()
        {
            Image();
            bool[,] set = new bool[3, 5];
            for (int y = 0; y < 5; y++)
                for (int x = 0; x < 3; x++)
                    set[x, y] = rows[y][x] == 'o';
            banana.SetBananaSet(0xC0, 0x0104, set);
            // The fifth byte stays 0 because the 15 pattern bits end inside 0x59.
            Assert.Equal(new byte[] { 3, 5, 0x95, 0x59, 0 }, Program.buf.Skip(0x104).Take(5));
            Assert.True(banana.GetBananaSet(0x100, 0));
            Assert.Equal(rows, Rows());
        }

        [Theory]
        [InlineData(33, 1)]
        [InlineData(1, 25)]
        public void GetRejectsAPatternPast32ColumnsOr24Rows(byte width, byte height)
        {
            Image(width, height);
            Timer timer = new Timer { Interval = 200 };
            // Closes any open forms every 200 ms, so a form shown during the call cannot stall the
            // test.
            timer.Tick += (s, e) => { foreach (Form form in Application.OpenForms.Cast<Form>().ToArray()) form.Close(); };
            timer.Start();
            Assert.False(banana.GetBananaSet(0x100, 0));
            timer.Stop();
        }
    }
}
