using System.Windows.Forms;
namespace XPTabControl
{
    //inherit the TabPageCollection to add TabPageXP capabilities
	//but keep the base intact
    public class TabPageCollectionXP : TabControl.TabPageCollection
	{
        public TabPageCollectionXP(TabControl tc) : base(tc){}

        //typed indexer returning TabPageXP
        public new TabPageXP this[int index]
        {
          get
          {
            // A plain TabPage added through the base collection makes this cast throw
            // InvalidCastException.
            return (TabPageXP)(base[index]);
          }
          set
          {
            base[index] = value;
          }
        }

        //suppiy the specific Add and AddRange members
        public void Add(TabPageXP Value)
        {
          base.Add(Value);
        }
        /// <summary>
        /// Typed overloads let callers add only TabPageXP pages through this collection.
        /// </summary>
        public void AddRange(TabPageXP[] pages)
        {
          base.AddRange(pages);
        }
	}
}
