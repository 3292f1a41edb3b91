using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace XPTabControl
{
	//raise the tab's appearance and functionality
	[ToolboxBitmap(typeof(TabControlXP),"ToolBox.bmp")]
	public class TabControlXP : TabControl
	{
        //use the instance collection
        private TabPageCollectionXP tpc;
        private IContainer components;

        public TabControlXP()
        {
            //dont forget to initialize the control
            InitializeComponent();

            // The typed collection wraps this same control, so pages added through it go into the
            // control's own page list.
            tpc = new TabPageCollectionXP(this);
        }

        //ovveride the Dispose method
		protected override void Dispose( bool disposing )
		{
            if(disposing)
            {
                if(components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
		}

        [System.Diagnostics.DebuggerStepThrough]
        private void InitializeComponent()
        {
            components = new Container();
        }

        //return our instance collection instead of the inherited one
        public new TabPageCollectionXP TabPages
        {
          // This hides the base property rather than overriding it, so code holding a plain
          // TabControl reference still gets the inherited collection.
          get
          {
            return tpc;
          }
        }
    }
}
