/*
 * xUnit tests for TabControlXP and TabPageXP that check four things: the typed page collection
 * shares its pages with the base TabControl, captions fall back to the page name, the toolbox
 * bitmap resource is embedded, and the themed page body is drawn. Each test creates its own
 * control inside a using block, so it is disposed afterward.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace XPTabControl.Tests
{
    public class TabControlXPTests
    {
        [Fact]
        public void TypedCollectionHoldsTheControlsOwnPages()
        {
            using (TabControlXP tc = new TabControlXP())
            {
                TabPageXP first = new TabPageXP("First");
                TabPageXP second = new TabPageXP("Second");
                TabPageXP third = new TabPageXP("Third");
                tc.TabPages.Add(first);
                tc.TabPages.AddRange(new TabPageXP[] { second, third });

                // Reading through the base TabControl type shows that pages added through the
                // typed collection land in the same page list and Controls collection.
                TabControl plain = tc;
                Assert.Equal(3, plain.TabPages.Count);
                Assert.Same(second, plain.TabPages[1]);
                Assert.True(tc.Controls.Contains(third));
                Assert.Same(third, tc.TabPages[2]);

                TabPageXP replacement = new TabPageXP("Replacement");
                // Assigning through the typed indexer replaces the page at that index in the
                // shared list, so the original first page is removed.
                tc.TabPages[0] = replacement;
                Assert.Same(replacement, plain.TabPages[0]);
                Assert.False(plain.TabPages.Contains(first));
            }
        }

        [Fact]
        public void TypedIndexerRejectsAPlainTabPage()
        {
            using (TabControlXP tc = new TabControlXP())
            {
                ((TabControl)tc).TabPages.Add(new TabPage("Plain"));
                // The typed indexer casts the stored page to TabPageXP, so a plain TabPage added
                // through the base collection makes it throw instead of returning null.
                Assert.Throws<InvalidCastException>(() => tc.TabPages[0]);
            }
        }

        [Fact]
        public void CaptionFallsBackToTheNameWhenEmpty()
        {
            Assert.Equal("Caption", new TabPageXP("Caption").Text);
            TabPageXP unnamed = new TabPageXP("");
            Assert.Equal(unnamed.Name, unnamed.Text);
            // A null caption is treated the same as an empty one.
            TabPageXP nullCaption = new TabPageXP(null);
            Assert.Equal(nullCaption.Name, nullCaption.Text);
        }

        [Fact]
        public void ToolboxBitmapIsEmbedded()
        {
            // GetImage looks up the named resource relative to the type, and the test requires a
            // 16x16 image.
            Image image = new ToolboxBitmapAttribute(typeof(TabControlXP), "ToolBox.bmp")
                .GetImage(typeof(TabControlXP));
            Assert.NotNull(image);
            Assert.Equal(new Size(16, 16), image.Size);
        }

        [Fact]
        public void ThemedBodyStretchesOverThePage()
        {
            // The stand-in uxtheme draws the body from white at its top to light steel blue at
            // its bottom, at a height of 21 pixels.
            // Its theme handle is a pointer that does not fit in 32 bits.
            using (TabControlXP tc = new TabControlXP())
            {
                tc.Size = new Size(200, 200);
                TabPageXP page = new TabPageXP("Page");
                tc.TabPages.Add(page);
                Size size = page.ClientSize;
                // A height that is not a multiple of 21 means a repeated 21-pixel body would end
                // part-way through a repeat, so the bottom-pixel check would fail unless the body
                // is stretched.
                Assert.NotEqual(0, size.Height % 21);
                using (Bitmap bmp = new Bitmap(size.Width, size.Height))
                {
                    page.DrawToBitmap(bmp, new Rectangle(Point.Empty, size));
                    AssertNear(Color.White, bmp.GetPixel(size.Width / 2, 0));
                    AssertNear(Color.LightSteelBlue, bmp.GetPixel(size.Width / 2, size.Height - 1));
                }
            }
        }

        private static void AssertNear(Color expected, Color actual)
        {
            // Each RGB channel may differ by at most 3 to absorb gradient rounding, and alpha is
            // ignored: for example, 253 against 255 passes and 251 fails.
            Assert.True(Math.Abs(expected.R - actual.R) < 4 && Math.Abs(expected.G - actual.G) < 4
                && Math.Abs(expected.B - actual.B) < 4, "expected " + expected + ", got " + actual);
        }
    }
}
