/*
 * Holds one tool slot: position, bit index, bit depth, and a description that always reads back as
 * 15 characters.
 */
namespace quadetix
{
	/// <summary>
	/// Summary description for Tool.
	/// </summary>
	public class Tool
	{
		private int m_nToolPosition;
		private int m_nBitIndex;
		private int m_nBitDepth;
		private string m_strDescription;

		public Tool()
		{
		}
		public int ToolPosition
		{
			get 
			{
				return m_nToolPosition;
			}
			set 
			{
				m_nToolPosition = value;
			}
		}
		public int BitIndex
		{
			get 
			{
				return m_nBitIndex;
			}
			set 
			{
				m_nBitIndex = value;
			}
		}
		public int BitDepth
		{
			get 
			{
				return m_nBitDepth;
			}
			set 
			{
				m_nBitDepth = value;
			}
		}
		public string Description
		{
			get 
			{
				string str = m_strDescription;
				// Text is cut or space-padded to 15 characters to keep ToolInfo's width fixed; the
				// value must be set before it is read.
				if (str.Length > 15)
				{
					str = m_strDescription.Substring(0, 15);
				}
				return str.PadRight(15, ' ');
			}
			set 
			{
				m_strDescription = value;
			}
		}
	}
}
