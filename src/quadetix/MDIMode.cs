using System.Collections.Specialized;
using System.Windows.Forms;
using garnobex;
using synetec;
using galtarex;

namespace quadetix
{
	/// <summary>
	/// Turns manual moves and single G-code lines into controller commands and file uploads.
	/// </summary>
	public class MDIMode
	{
		private string m_strValue;
		private Rs232_AMC m_AMC;
		private CNC m_CNC;
		private CDSA m_DSA;
		private CCentAccel m_CentAccel;

		/// <summary>
		/// This constructor leaves m_DSA and m_CentAccel null, so AMCSendFile needs the
		/// parameterless constructor.
		/// </summary>
		public MDIMode(Rs232_AMC AMC)
		{
			m_AMC = AMC;
		}

		public MDIMode()
		{
			m_AMC = new Rs232_AMC();
			m_CentAccel = new CCentAccel();
			m_DSA = new CDSA();
		}
		public string Value
		{
			get {return m_strValue;}
			set {m_strValue = value;}
		}

		public string GetStrMove(string strNCCode)
		{
			string strPVTData = null;

			m_CNC = new CNC(m_AMC);
	
			StringCollection strLines = new StringCollection();
			strLines.Add(strNCCode);
			m_CNC.ParseNCCode(
				strLines,
				true, 
				null, 
				null);

			CPlotMoveTo3D cplotMove;
			// Only the first parsed move is used; anything that is not a CPlotMoveTo3D gives null
			// here and throws below.
			cplotMove = m_CNC.arMoves[0] as CPlotMoveTo3D;
                
			double dFeedRate;
			dFeedRate = m_AMC.dFeedRate;

			int nMoveType;
			nMoveType = cplotMove.m_nType;
			switch (nMoveType)
			{
				case (int)Plot_Move.GCODE_PLOT_3D_MOVE:
				{
						strPVTData = "M";
						// Casting the product to long and then to uint wraps a negative one to
						// the two's-complement value, so negative moves are still sent as eight
						// hex digits.
						strPVTData += GetStrDWordHex((uint)(long)(m_AMC.dXCalib * cplotMove.m_lfX));
						strPVTData += GetStrDWordHex((uint)(long)(m_AMC.dYCalib * cplotMove.m_lfY));
						// Feed is capped at the machine feed rate, then scaled to thousandths: a
						// speed of half the machine rate gives 500.
						if (cplotMove.m_lfSpeed < m_AMC.dFeedRate)
							dFeedRate = cplotMove.m_lfSpeed;
						// Speeds below the machine rate yield under 1000, so 1000 means full feed
						// rate.
						strPVTData += GetStrDWordHex((uint)(dFeedRate * 1000.0 / m_AMC.dFeedRate));
						break;
        		
				}
				case (int)Plot_Move.GCODE_SIMPLE_ROTATION:
				{
					strPVTData = "R";
					break;
				}
				case (int)Plot_Move.GCODE_PLOT_ORIGIN_OFFSET:
				{
					// G92
					strPVTData = "O";
					break;
				}
			}
			// Move types not listed return null.
			return strPVTData;
		}


		public string GetStrMove(
			double dXMove,
			double dYMove)
		{
			string strPVTData = "M";

			strPVTData += GetStrDWordHex((uint)(long)(m_AMC.dXCalib * dXMove));
			strPVTData += GetStrDWordHex((uint)(long)(m_AMC.dYCalib * dYMove));
			// A fixed 1000 means full feed rate.
			strPVTData += GetStrDWordHex(1000);
			return strPVTData;
		}
		public string GetStrDWordHex(uint uInt32Val)
		{

			// Each field is eight upper-case hex digits and a trailing space: 255 gives "000000FF
			// ".
			return string.Format("{0:X8} ", uInt32Val);
		}


		// ==================================
		//	This function cannot be separated from the current project because of 
		//  application registry path
		public int GetPortNumber(string strAppTitle)
		{
            	return m_AMC.GetRegistryPortNumber(strAppTitle); 
		}
		public string TryConnectMachine(
				int nPortNumber,
				ProgressBar progressBar, 
				StatusBar statusBar 
			)
		{
			return m_AMC.TryConnectMachine(nPortNumber, progressBar, statusBar); 
		}

		// ==================================
		//	This function cannot be separated from the current project because of 
		//  application registry path
		public string TryConnectMachine(
				string strAppTitle,
				ProgressBar progressBar, 
				StatusBar statusBar 
			)
		{
			return TryConnectMachine(
				GetPortNumber(strAppTitle),
				progressBar,
				statusBar);
		}

		// ==================================
		//	This function cannot be separated from the current project because of 
		//  application registry path
		public string SendGCode(string strGCode, int nPort)
		{
			// nPort is not used; the command goes over whichever port m_AMC already has open.
			return m_AMC.MDICommand('m', strGCode);
		}
		public string SendGCode(string strGCode, string strAppTitle)
		{
			return SendGCode(strGCode, GetPortNumber(strAppTitle));
		}
		// ==================================
		//	This function cannot be separated from the current project because of 
		//  application registry path
		public void OpenPort(string strGCode, string strAppTitle)
		{
			m_AMC.OpenAMC(GetPortNumber(strAppTitle));
		}
		public void ClosePort()
		{
			m_AMC.Close();
		}

		public string SendMDIMove(double dAbsX, double dAbsY, double dSpeed, string strAppTitle)
		{
			// Coordinates use three decimals and feed uses none, with a point for the decimals
			// whatever the culture, as the controller reads them.
			string strGCode = string.Format(System.Globalization.CultureInfo.InvariantCulture, "G1 X{0:0.000} Y{1:0.000} F{2:0}", dAbsX, dAbsY, dSpeed);
			return SendGCode(strGCode, strAppTitle);
		}

		// =========================================
		
		public int SetRegistryPortNumber(
			int nCommPort,
			string strApplicationTitle
			)
		{
			return m_AMC.SetRegistryPortNumber(nCommPort, strApplicationTitle);
		}


		public void AMCSendFile(
			string strFullPath,
			string strAMCFile,	// AMC file
			string strApplicationTitle
			)
		{
			// Clearing the shapes first keeps an earlier upload out of this file.
			m_DSA.nsMaxDim = (int)DSAMaxDim.xyz;
			m_DSA.arShapes.Clear();

			m_DSA.ConvertToDSA(
				strFullPath, 
				m_AMC,
				m_CentAccel,
				null, 
				null);


			CDSAFile dsaWriteFile = new CDSAFile();
			dsaWriteFile.WriteFile(m_DSA, 
				null, 
				null);
			// The port is opened only for the send and closed afterwards, also when the send fails.
			m_AMC.OpenAMC(this.GetPortNumber(strApplicationTitle));
			try
			{
				m_AMC.SendDSAFile(
					strAMCFile,
					dsaWriteFile.GetTempFilename(),
					false,
					null,
					null);
			}
			finally
			{
				m_AMC.Close();
			}
		}
	}
}
