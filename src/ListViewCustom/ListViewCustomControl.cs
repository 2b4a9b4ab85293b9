using System.Windows.Forms;

namespace ListViewCustom
{
	/// <summary>
	/// The list view of the Machine Personality tool and position tables.
	/// </summary>
	public class ListViewCustomControl : ListView
	{
		public ListViewCustomControl()
		{
		}
	}
}
