/*
 * Reads a function number from subconsole keys and then runs it. Main shows "Function N" and waits
 * for each key signal. A key is acted on only when the key after it is 'G'. Digits append to the
 * number, ENTER runs DoFunction and returns, EXIT returns, and ESC resets the number to 0.
 */
using System;
using pritatra_trajectory;

namespace pritalix
{
	public class Function
	{
		public static int m_nFunction;
		public static SubconsoleCtrl m_SubcCtrl;
		public static char m_chPrevKey;

		public Function()
		{
		}

		public static void Main(SubconsoleCtrl aSubcCtrl)
		{
			m_SubcCtrl = aSubcCtrl;
			m_nFunction = 0;
			SubconsoleCtrl.m_bUpdateDisplay = true;

			while(true)
			{
				SubconsoleCtrl.DisplayBuf = string.Format("Function {0:g} ",m_nFunction);

				
				if(SubconsoleCtrl.m_bUpdateKey)
				{
					SubconsoleCtrl.WaitForSubcKey.WaitOne();
				}
				SubconsoleCtrl.m_bUpdateKey = true;
				if(SubconsoleCtrl.m_chKey == 'G')
				{
					SubconsoleCtrl.m_bUpdateDisplay = true;
					// The switch reads the key stored on the previous pass, so that key takes
					// effect only once 'G' follows it.
					switch (m_chPrevKey)
					{
						case '0':
						case '1':
						case '2':
						case '3':
						case '4':
						case '5':
						case '6':
						case '7':
						case '8':
						case '9':
						{
							//now    m_nFunction == 3
							//before m_nFunction == 0

							//now    m_nFunction == 30
							//before m_nFunction == 3

							String strTemp;
							strTemp = String.Format("{0}{1:g}",m_nFunction, m_chPrevKey.ToString());
							// Convert.ToInt32 throws if the appended digits exceed the Int32
							// range.
							m_nFunction = Convert.ToInt32(strTemp);

							break;
						}
						case SubconsoleCtrl.ENTER:
						{
							DoFunction(m_nFunction);
							return;
						}
						case SubconsoleCtrl.EXIT:
						{
							return;
						}
						case SubconsoleCtrl.ESC:
						{
							m_nFunction = 0;
							break;
						}
					}
				}

				m_chPrevKey = SubconsoleCtrl.m_chKey; 
			}
		}

		public static void DoFunction(int nFunction)
		{
			// Any number other than 0, 1 or 6 does nothing, and Main still returns.
			switch (nFunction)
			{
				case 0:
				{
					Func0000();
					break;
				}
				case 1:
				{
					Func0001();
					break;
				}
				case 6:
				{
					Func0006();
					break;
				}
			}
		}

		public static void Func0000()
		{

		}

		public static void Func0001()
		{
			SubconsoleCtrl.TempInteger = SubconsoleCtrl.GetIntVal("Enter Integer? {0:g} ", SubconsoleCtrl.TempInteger);
			SubconsoleCtrl.TempDouble = SubconsoleCtrl.GetDoubleVal("Enter Double? {0:0.000} ", SubconsoleCtrl.TempDouble);
		}

		public static void Func0006()
		{
			// Each coordinate prompt starts at 0, not at the last value entered.
			double dx = SubconsoleCtrl.GetDoubleVal("Enter X? {0:0.000} ", 0);
			double dy = SubconsoleCtrl.GetDoubleVal("Enter Y? {0:0.000} ", 0);
			double dz = SubconsoleCtrl.GetDoubleVal("Enter Z? {0:0.000} ", 0);

			m_SubcCtrl.MoveHead(dx,dy,dz);
		}

		public void __dtor()
		{
			GC.SuppressFinalize(this);
		}
	}
}
