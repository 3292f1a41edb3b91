using System;
using System.Windows.Forms;

namespace XPTabControl.Example
{
    // The library's example: a form filled by a TabControlXP with three TabPageXP pages.
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Form form = new Form();
            form.Text = "XPTabControl example";
            form.ClientSize = new System.Drawing.Size(400, 300);

            TabControlXP tabs = new TabControlXP();
            tabs.Dock = DockStyle.Fill;
            tabs.TabPages.Add(new TabPageXP("General"));
            // The third page has an empty caption, so it takes the page's Name.
            tabs.TabPages.AddRange(new TabPageXP[] { new TabPageXP("Details"), new TabPageXP("") });
            form.Controls.Add(tabs);

            Application.Run(form);
        }
    }
}
