/*
 * Paints a tab page's background with the visual-style tab body texture, falling back to normal
 * painting otherwise. OnPaintBackground checks UseXPStyles and AppIsXPThemed, which reads the
 * comctl32 version and then asks uxtheme whether the app is themed. When both hold, TabBrush
 * renders the theme's TABP_BODY part into a bitmap and keeps it as a TextureBrush in bBrush, which
 * then fills the clip rectangle. The brush is rebuilt on every themed paint, the previous one is
 * disposed first, and the Disposed handler releases the last one.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace XPTabControl
{
	//raise the tab's appearance and functionality
    public class TabPageXP : TabPage
    {
        /// <summary>
        /// AppIsXPThemed calls this only to read the comctl32 major version from the filled struct.
        /// </summary>
        [DllImport("Comctl32.dll")]
        private static extern int DllGetVersion(ref DLLVERSIONINFO pdvi);

        [DllImport("uxtheme.dll")]
        private static extern bool IsAppThemed();

        [DllImport("uxtheme.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr OpenThemeData(IntPtr hwnd, string pszClassList);

        [DllImport("uxtheme.dll")]
        private static extern int GetThemePartSize(IntPtr hTheme, IntPtr hdc, int iPartId, 
            int iStateId, ref Rectangle prc, THEMESIZE eSize, ref Size psz);

        [DllImport("uxtheme.dll")]
        private static extern long GetThemeColor(IntPtr hTheme, 
            int iPartId, int iStateId, int iPropId, ref int pColor);

        [DllImport("uxtheme.dll", EntryPoint = "DrawThemeBackground")]
        private static extern int DrawThemeBackground(IntPtr hTheme, IntPtr hdc, 
            int iPartId, int iStateId, ref Rectangle pRect, IntPtr pClipRect);

        [DllImport("uxtheme.dll", EntryPoint = "CloseThemeData")]
        private static extern int CloseThemeData(IntPtr htheme);

        /// <summary>
        /// Five ints in declaration order, passed by ref, so the layout must match the native
        /// DLLVERSIONINFO that DllGetVersion fills.
        /// </summary>
        private struct DLLVERSIONINFO
        {
            internal int cbSize;
            internal int dwMajorVersion;
            internal int dwMinorVersion;
            internal int dwBuildNumber;
            internal int dwPlatformID;
        }
        /// <summary>
        /// TabBrush passes TS_TRUE to get the part's unstretched size.
        /// </summary>
        private enum THEMESIZE
        {
            TS_MIN = 0, // minimum size
            TS_TRUE = 1, // size without stretching
            TS_DRAW = 2, // size that theme mgr will use to draw part
        }
        private const int TABP_PANE = 9;
        private const int TABP_BODY = 10;
        private const int TMT_BORDERCOLOR = 3801;
        private const int TMT_FILLCOLOR = 3802;
        private const int TMT_TEXTCOLOR = 3803;
        private const int TMT_EDGELIGHTCOLOR = 3804;
        private const int TMT_EDGEHIGHLIGHTCOLOR = 3805;
        private const int TMT_EDGESHADOWCOLOR = 3806;
        private const int TMT_EDGEDKSHADOWCOLOR = 3807;
        private const int TMT_EDGEFILLCOLOR = 3808;
        private const int TMT_TRANSPARENTCOLOR = 3809;
        private const int TMT_GRADIENTCOLOR1 = 3810;
        private const int TMT_GRADIENTCOLOR2 = 3811;
        private const int TMT_GRADIENTCOLOR3 = 3812;
        private const int TMT_GRADIENTCOLOR4 = 3813;
        private const int TMT_GRADIENTCOLOR5 = 3814;
        private const int TMT_SHADOWCOLOR = 3815;
        private const int TMT_GLOWCOLOR = 3816;
        private const int TMT_TEXTBORDERCOLOR = 3817;
        private const int TMT_TEXTSHADOWCOLOR = 3818;
        private const int TMT_GLYPHTEXTCOLOR = 3819;
        private const int TMT_GLYPHTRANSPARENTCOLOR = 3820;
        private const int TMT_FILLCOLORHINT = 3821;
        private const int TMT_BORDERCOLORHINT = 3822;
        private const int TMT_ACCENTCOLORHINT = 3823;

        /// <summary>
        /// Backs UseXPStyles, which has no setter; both constructors set it to true.
        /// </summary>
        private bool bStyled;
        /// <summary>
        /// Brush from the most recent TabBrush call, owned by this page until replaced or until the
        /// page is disposed.
        /// </summary>
        private Brush bBrush;

        //determine if the app is XP-themed
        private bool AppIsXPThemed
        {
            get
            {
                //can't have XP Themes with anyting less than Windows XP
                DLLVERSIONINFO pdvi = new DLLVERSIONINFO();
                // DllGetVersion reads cbSize first, so it must hold the struct size, five ints or
                // 20 bytes, before the call.
                pdvi.cbSize = Marshal.SizeOf(pdvi);
                DllGetVersion(ref pdvi);
                // Below major version 6 this returns false without calling into uxtheme.
                if (pdvi.dwMajorVersion >= 6)
                {
                    //WinXP+ have to check if themes is active
                    return IsAppThemed();
                }
                else
                {
                    return false;
                }
            }
        }

        //implement the Styled accessor
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Description("Enables/Disables Visual Styles on the TabPage. Valid only in WidowsXP.")]
        public bool UseXPStyles
        {
            get
            {
                return bStyled;
            }
        }

        //override the constructor
        public TabPageXP()
        {
            // Hooked in both constructors so bBrush is released however the page was created.
            this.Disposed += new EventHandler(this.TabPageXP_Disposed);

            //just default the styled bool for now
            bStyled = true;
        }

        //overload the constructor for text
        public TabPageXP(string Text)
        {
            this.Disposed += new EventHandler(this.TabPageXP_Disposed);
            bStyled = true;
            // A null or empty caption falls back to the control's Name.
            if (string.IsNullOrEmpty(Text))
            {
                Text = this.Name;
            }
            this.Text = Text;
        }

        //override the OnPaintBackground() method
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            // Only the invalidated area is filled; a TextureBrush tiles from the Graphics origin,
            // so the texture lines up with the page and not with the clip.
            Rectangle r = pevent.ClipRectangle;
                    
            // The non-short-circuit & evaluates AppIsXPThemed, and its native calls, even when
            // UseXPStyles is false.
            if (UseXPStyles & AppIsXPThemed)
            {
                //get the theme handle
                TabBrush(r.Height);
                pevent.Graphics.FillRectangle(bBrush, r);
            }
            else
            {
                base.OnPaintBackground(pevent);
            }
        }

        private void TabBrush(int h)
        {
            //get the theme handle
            IntPtr hTheme = OpenThemeData(Handle,"TAB");

            //create an image
            Size s = new Size();
            Rectangle dr = DisplayRectangle;
            // Asks for the TABP_BODY part's natural size, with no device context and
            // DisplayRectangle as the bounding rectangle.
            GetThemePartSize(hTheme, IntPtr.Zero, TABP_BODY, 0, ref dr, 
                THEMESIZE.TS_TRUE, ref s);
            
            // The bitmap is at least as tall as the clip: a 200-pixel part painted into a
            // 300-pixel clip gives a 300-pixel bitmap, so the body is drawn across the full height
            // instead of repeating vertically.
            if (h > s.Height)
            {
                s.Height = h;
            }
            Bitmap bmp = new Bitmap(s.Width, s.Height);
            Graphics g = Graphics.FromImage(bmp);

            //draw the background
            IntPtr hdc;
            // GDI theme drawing needs a raw HDC, and it must be released before the Graphics is
            // disposed.
            hdc = g.GetHdc();
            Rectangle r = new Rectangle(0, 0, s.Width, s.Height);
            // Draws the body part in state 0 across the whole bitmap.
            DrawThemeBackground(hTheme, hdc, TABP_BODY, 0, ref r, IntPtr.Zero);
            g.ReleaseHdc(hdc);

            //close the theme
            CloseThemeData(hTheme);

            //make the brush
            if (bBrush != null)
            {
                // The old brush is disposed before replacement, so each page holds at most one
                // live brush.
                bBrush.Dispose();
            }
            bBrush = new TextureBrush(bmp);
            
            //cleanup
            bmp.Dispose();
            g.Dispose();
        }
        /// <summary>
        /// Releases the last brush built by TabBrush; bBrush stays null if no themed paint
        /// happened.
        /// </summary>
        private void TabPageXP_Disposed(object sender, EventArgs e)
        {
            if (bBrush != null)
            {
                bBrush.Dispose();
            }
        }
    }
}
