/*
 * Talks to a machine controller over the serial port of the Rs232 base class, which the code calls
 * the table, and keeps what the table reports in one MachineParameters object. Each command goes
 * out as a frame with a checksum, and each reply is read up to its eot character and stored in
 * that object, which the properties here expose and scale. The methods that take a port number
 * open the port, run a fixed sequence of commands and close it again: connection check, parameter
 * read and write-back, OS download and 256-byte block upload. The bare Read, Write and AMCCommand
 * calls expect the port to be open already. DNC mode keeps a list of NC files from a folder set in
 * the registry, a selected index where -1 means the last file, and an open FileStream, and a
 * FileSystemWatcher keeps the list current.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using System.Threading;
using System.IO;
using ListViewCustom;
using quadetix;
using welnelio;
using pritatra_registry;

namespace garnobex
{
	/// <summary>
	/// Summary description for Rs232_AMC.
	/// </summary>
	public partial class Rs232_AMC : Rs232
	{
		#region AMC Private Variable
		//Binary Character
		char m_soh;
		/// <summary>
		/// Frame control bytes, set once in the constructor and used by AMCCommand and
		/// WriteAMCBinCommand; m_eot also tells ReadAMCReply where a reply ends.
		/// </summary>
		char m_stx;
		char m_etx;
		char m_eot;
		char m_etb;

		/// <summary>
		/// The Position chosen through the nToolPosition setter. It stays null until that setter
		/// runs, and the tool type and offset properties all read and write this object.
		/// </summary>
		Position m_nToolPosition;
		/// <summary>
		/// Full paths of the NC files in the DNC folder. The constructor makes it an empty array,
		/// so Length is safe to read before SetDNCOn fills it.
		/// </summary>
		string[] m_NCFiles;
		/// <summary>
		/// Index into m_NCFiles. A value of -1 means the last file, and every reader maps it that
		/// way before using it.
		/// </summary>
		int m_nSelectedNCFileIndex;
		/// <summary>
		/// Set by CancelSendDSAFile and checked before each block in SendAMCBlocks. SendDSAFile and
		/// DownloadAMCOS reset it to false when they start.
		/// </summary>
		bool m_bCancel;
		/// <summary>
		/// Only its Title is used, as the registry key under which GetPortNumber reads CommPort.
		/// </summary>
		AssemblyInfo m_AInfo;

        /// <summary>
        /// Holds the parsed replies from the table. Each Read... method assigns a reply to one of
        /// its Value members, and the properties below read from it.
        /// </summary>
        MachineParameters PRITATRAParam;

		/// <summary>
		/// Port used by SetDNCOn(). It is -1 from the constructor until SetDNCOn(int) stores a real
		/// port number.
		/// </summary>
		int m_nPort;

		#endregion
		
		#region AMC Public Variable
		public string MachineName
		{
			get { return PRITATRAParam.machineinfo.machinename.strMachineName; }
			set { PRITATRAParam.machineinfo.machinename.strMachineName = value; }
		}
		public string OSVersion
		{
			get {return PRITATRAParam.osversioninfo.Value;}
		}

		public double TheOSVersionNumber
		{
			get {return PRITATRAParam.osversioninfo.TheOSVersionNumber;}
		}
		
		public bool IsMachineHasOS
		{
			get{return PRITATRAParam.osversioninfo.IsMachineHasOS;}
		}
		//Flash Information
		public uint uFlashID
		{
			get { return PRITATRAParam.flashinfo.uID; }
			set { PRITATRAParam.flashinfo.uID = value; }
		}

		public uint uTimeOn
		{
			get { return PRITATRAParam.flashinfo.uTimeOn; }
		}
		public uint uAMCVer
		{
			get { return PRITATRAParam.flashinfo.uAMCVer; }
		}
		public uint uDSAVer
		{
			get { return PRITATRAParam.flashinfo.uDSAVer; }
		}
		/// <summary>
		/// Turns the flag into a uint: 1 when connected, 0 otherwise. CheckMachineConnection tests
		/// it against 0.
		/// </summary>
		public uint IsMachineConnected
		{
			get { return (uint)((PRITATRAParam.flashinfo.IsMachineConnected == true) ? 1 : 0); }
		}

		//Machine Parameters
		public int  nDriver
		{
			get { return PRITATRAParam.machineinfo.unitsandresolution.nDriverType; }
			set { PRITATRAParam.machineinfo.unitsandresolution.nDriverType = value; }
		}

		public int  nUnits
		{
			get { return PRITATRAParam.machineinfo.unitsandresolution.nUnits; }
			set 
			{ 
				PRITATRAParam.machineinfo.unitsandresolution.nUnits = value;
				//For multiple tools, need to update the bit depth as well.
				PRITATRAParam.machineinfo.UpdateMachineParameters();	
			}
		}
		/// <summary>
		/// Returns 25.4 for index 1, 2.54 for index 2, and 1.0 for any other index, including 0 and
		/// negative values.
		/// </summary>
		public double GetDUnit(int nIndex)
		{
			switch(nIndex)
			{
				case 1:
					return 25.4;
				case 2:
					return 2.54;
			}
			return 1.0;
		}

		public int  nXCalib
		{
			get { return PRITATRAParam.machineinfo.calibration.nx; }
		}

		public int  nYCalib
		{
			get { return PRITATRAParam.machineinfo.calibration.ny; }
		}
		public int  nZCalib
		{
			get { return PRITATRAParam.machineinfo.calibration.nz; }
		}

		public int  nXSize
		{
			get { return PRITATRAParam.machineinfo.tablesize.nx; }
		}
		public int  nYSize
		{
			get { return PRITATRAParam.machineinfo.tablesize.ny; }
		}
		public int  nZSize
		{
			get { return PRITATRAParam.machineinfo.tablesize.nz; }
		}

		public int  nXOrigin
		{
			get { return PRITATRAParam.machineinfo.origin.nx; }
		}

		public int  nYOrigin
		{
			get { return PRITATRAParam.machineinfo.origin.ny; }
		}

		public int  nLinearAccel
		{
			get {return PRITATRAParam.machineinfo.accelfactor.nLinear;}
		}

		public int  nCentripetalAccel
		{
			get { return PRITATRAParam.machineinfo.accelfactor.nCentripetal; }
		}
		public int  nMinLineLength
		{
			get { return PRITATRAParam.machineinfo.unitsandresolution.nMinLength; }
		}

		public int  nArcError
		{
			get { return PRITATRAParam.machineinfo.unitsandresolution.nArcError; }
		}
		public int  nCornerPause
		{
			get { return PRITATRAParam.machineinfo.pause.nCorner; }
		}
		public int  nStartPause
		{
			get { return PRITATRAParam.machineinfo.pause.nStart ; }
		}

		public int  nIntRate
		{
			get { return PRITATRAParam.machineinfo.speed.nIntRate; }
		}
		public int  nVSpeed
		{
			get { return PRITATRAParam.machineinfo.speed.nVSpeed; }
		}

		public int  nTravelRate
		{
			get { return PRITATRAParam.machineinfo.travelrate.nTravelRate; }
		}

		/// <summary>
		/// These properties read and write machineinfo's double fields directly, with no scaling.
		/// The Get...(dUnitScale) methods further down apply the scale.
		/// </summary>
		public double dUnits
		{
			get { return PRITATRAParam.machineinfo.dUnits; }
			set { PRITATRAParam.machineinfo.dUnits = value; }
		}

		public double dXCalib
		{
			get { return PRITATRAParam.machineinfo.dXCalib; }
			set { PRITATRAParam.machineinfo.dXCalib = value; }
		}

		public double dYCalib
		{
			get { return PRITATRAParam.machineinfo.dYCalib; }
			set { PRITATRAParam.machineinfo.dYCalib = value; }
		}
		public double dZCalib
		{
			get { return PRITATRAParam.machineinfo.dZCalib; }
			set { PRITATRAParam.machineinfo.dZCalib = value; }
		}

		public double dXSize
		{
			get { return PRITATRAParam.machineinfo.dXSize; }
			set { PRITATRAParam.machineinfo.dXSize = value; }
		}
		public double dYSize
		{
			get { return PRITATRAParam.machineinfo.dYSize; }
			set { PRITATRAParam.machineinfo.dYSize = value; }
		}
		public double dZSize
		{
			get { return PRITATRAParam.machineinfo.dZSize; }
			set { PRITATRAParam.machineinfo.dZSize = value; }
		}

		public double dXOrigin
		{
			get { return PRITATRAParam.machineinfo.dXOrigin; }
			set { PRITATRAParam.machineinfo.dXOrigin = value; }
		}

		public double dYOrigin
		{
			get { return PRITATRAParam.machineinfo.dYOrigin; }
			set { PRITATRAParam.machineinfo.dYOrigin = value; }
		}

		public double dLinearAccel
		{
			get {return PRITATRAParam.machineinfo.dLinearAccel;}
			set { PRITATRAParam.machineinfo.dLinearAccel = value; }
		}

		public double dCentripetalAccel
		{
			get { return PRITATRAParam.machineinfo.dCentripetalAccel; }
			set { PRITATRAParam.machineinfo.dCentripetalAccel = value; }
		}
		public double dSeekSensorAccel
		{
			get { return PRITATRAParam.machineinfo.dSeekSensorAccel; }
			set { PRITATRAParam.machineinfo.dSeekSensorAccel = value; }
		}
		public double dPlungeAccel
		{
			get { return PRITATRAParam.machineinfo.dPlungeAccel; }
			set { PRITATRAParam.machineinfo.dPlungeAccel = value; }
		}

		public double dMinLineLength
		{
			get { return PRITATRAParam.machineinfo.dMinLength; }
			set { PRITATRAParam.machineinfo.dMinLength = value; }
		}

		public double dArcError
		{
			get { return PRITATRAParam.machineinfo.dArcError; }
			set	{ PRITATRAParam.machineinfo.dArcError = value; }
		}

		public double dCornerPause
		{
			get { return PRITATRAParam.machineinfo.dCornerPause; }
			set	{ PRITATRAParam.machineinfo.dCornerPause = value; }
		}

		public double dStartPause
		{
			get { return PRITATRAParam.machineinfo.dStartPause; }
			set	{ PRITATRAParam.machineinfo.dStartPause = value; }
		}

		public double dFeedRate
		{
			get { return PRITATRAParam.machineinfo.dFeedRate; }
			set	{ PRITATRAParam.machineinfo.dFeedRate = value; }
		}

		public double dTravelRate
		{
			get { return PRITATRAParam.machineinfo.dTravelRate; }
			set	{ PRITATRAParam.machineinfo.dTravelRate = value; }
		}
		/// <summary>
		/// Plunge rate is stored in machineinfo's dVSpeed field.
		/// </summary>
		public double dPlungeRate
		{
			get { return PRITATRAParam.machineinfo.dVSpeed; }
			set { PRITATRAParam.machineinfo.dVSpeed = value; }
		}

		/// <summary>
		/// Write-only property that selects which Position the tool properties act on. It must be
		/// set before nToolType or the offsets are used, because m_nToolPosition is null until
		/// then. The index goes straight into arrayPosition.
		/// </summary>
		public int nToolPosition
		{
			set { m_nToolPosition = PRITATRAParam.machineinfo.positionsettings.arrayPosition[value] as Position; }
		}
		public int nToolType
		{
			get{return m_nToolPosition.nToolType;}
			set{m_nToolPosition.nToolType = value;}
		}
		public int  nPosXOffSet
		{
			get { return m_nToolPosition.nXOffset; }
			set { m_nToolPosition.nXOffset = value; }
		}
		public int  nPosYOffSet
		{
			get { return m_nToolPosition.nYOffset; }
			set { m_nToolPosition.nYOffset = value; }
		}

		/// <summary>
		/// Divides the integer offset by the calibration. For example, nPosXOffSet 2500 with
		/// dXCalib 1000 gives 2.5.
		/// </summary>
		public double  dPosXOffSet
		{
			get { return (nPosXOffSet / dXCalib); }
		}

		public double  dPosYOffSet
		{
			get { return (nPosYOffSet / dYCalib); }
		}

		//Add on (2004/04/07)
		public double GetXCalib(double dUnitScale)
		{return PRITATRAParam.machineinfo.dXCalib/dUnitScale;}
		/// <summary>
		/// GetXCalib above, and these calibration getters, divide by the scale, while the size,
		/// origin, acceleration and rate getters below multiply by it.
		/// </summary>
		public double GetYCalib(double dUnitScale)
		{return PRITATRAParam.machineinfo.dYCalib/dUnitScale;}
		public double GetZCalib(double dUnitScale)
		{return PRITATRAParam.machineinfo.dZCalib/dUnitScale;}

		/// <summary>
		/// Stored value times the scale. For example, dXSize 24 with dUnitScale 25.4 gives 609.6.
		/// </summary>
		public double GetXSize(double dUnitScale)
		{return PRITATRAParam.machineinfo.dXSize*dUnitScale;}
		public double GetYSize(double dUnitScale)
		{return PRITATRAParam.machineinfo.dYSize*dUnitScale;}
		public double GetZSize(double dUnitScale)
		{return PRITATRAParam.machineinfo.dZSize*dUnitScale;}

		public double GetXOrigin(double dUnitScale)
		{return PRITATRAParam.machineinfo.dXOrigin*dUnitScale;}
		public double GetYOrigin(double dUnitScale)
		{return PRITATRAParam.machineinfo.dYOrigin*dUnitScale;}

		public double GetLinearAccel(double dUnitScale)
		{return PRITATRAParam.machineinfo.dLinearAccel*dUnitScale;}
		public double GetCentripetalAccel(double dUnitScale)
		{return PRITATRAParam.machineinfo.dCentripetalAccel*dUnitScale;}
		public double GetSeekSensorAccel(double dUnitScale)
		{return PRITATRAParam.machineinfo.dSeekSensorAccel * dUnitScale;}
		public double GetPlungeAccel(double dUnitScale)
		{return PRITATRAParam.machineinfo.dPlungeAccel*dUnitScale;}

		public double GetMinLineLength(double dUnitScale)
		{return PRITATRAParam.machineinfo.dMinLength*dUnitScale;}
		public double GetArcError(double dUnitScale)
		{return PRITATRAParam.machineinfo.dArcError*dUnitScale;}

		/// <summary>
		/// Both pause getters return the stored value unchanged and do not apply the dUnitScale
		/// argument.
		/// </summary>
		public double GetCornerPause(double dUnitScale)
		{return PRITATRAParam.machineinfo.dCornerPause;}
		public double GetStartPause(double dUnitScale)
		{return PRITATRAParam.machineinfo.dStartPause;}

		public double GetFeedRate(double dUnitScale)
		{return PRITATRAParam.machineinfo.dFeedRate*dUnitScale;}
		public double GetTravelRate(double dUnitScale)
		{return PRITATRAParam.machineinfo.dTravelRate*dUnitScale;}
		public double GetPlungeRate(double dUnitScale)
		{return PRITATRAParam.machineinfo.dVSpeed * dUnitScale;}

		/// <summary>
		/// Offset count divided by calibration, then times the scale. For example, 2500 / 1000 ×
		/// 25.4 gives 63.5.
		/// </summary>
		public double GetPosXOffSet(double dUnitScale)
		{return ((nPosXOffSet/dXCalib)*dUnitScale);}
		public double GetPosYOffSet(double dUnitScale)
		{return ((nPosYOffSet/dYCalib)*dUnitScale);}

		/// <summary>
		/// Inverse of GetPosXOffSet, cast to int so the fraction is dropped. For example, dValue
		/// 2.5007 with scale 1 and dXCalib 1000 gives 2500.
		/// </summary>
		public void SetPosXOffSet(double dValue, double dUnitScale)
		{nPosXOffSet = (int)(dXCalib * (dValue/dUnitScale));}
		public void SetPosYOffSet(double dValue, double dUnitScale)
		{nPosYOffSet = (int)(dYCalib * (dValue/dUnitScale));}
        #endregion
        #region Multi-Tool Property

		public bool IsMultipleTools
		{
			get {return PRITATRAParam.toolinfo.IsMultipleTools;}
			set {PRITATRAParam.toolinfo.IsMultipleTools = value;}
		}

        /// <summary>
        /// The tool getters and setters from here to the end of the region forward to toolinfo with
        /// the same index.
        /// </summary>
        public int GetToolPosition(int nIndex)
		{return PRITATRAParam.toolinfo.GetToolPosition(nIndex);}
        public void SetToolPosition(int nToolPosition, int nIndex)
		{PRITATRAParam.toolinfo.SetToolPosition(nToolPosition, nIndex);}

		public int GetBitIndex(int nIndex)
		{return PRITATRAParam.toolinfo.GetBitIndex(nIndex);}
		public void SetBitIndex(int nBitIndex, int nIndex)
		{PRITATRAParam.toolinfo.SetBitIndex(nBitIndex,nIndex);}

		public string GetToolDescription(int nIndex)
		{return PRITATRAParam.toolinfo.GetToolDescription(nIndex);}
		public void SetToolDescription(string strDescription,int nIndex)
		{PRITATRAParam.toolinfo.SetToolDescription(strDescription,nIndex);}

		public double GetToolBitDepth(int nIndex, double dZCalib, double dUnitScale)
		{return PRITATRAParam.toolinfo.GetToolBitDepth(nIndex,dZCalib,dUnitScale);}

		public void SetToolBitDepth(double dBitDepth, int nIndex, double dZCalib, double dUnitScale)
		{PRITATRAParam.toolinfo.SetToolBitDepth(dBitDepth, nIndex, dZCalib, dUnitScale);}

        #endregion
        #region AMC Memory
		public int nMemAvailable
		{
			get	{ return PRITATRAParam.meminfo.nMemAvailable;}
		}
		public int nBlockNumber
		{
			get	{ return PRITATRAParam.meminfo.nBlockNumber; }
		}
		/// <summary>
		/// Scales the word count from the last ReadMemInfo reply by a fixed factor.
		/// </summary>
		public double dMemAvailable
		{
			get	{ return nMemAvailable*0.00217391304347826086956521739130; }
		}

		/// <summary>
		/// A file size of zero or less counts as no file. IsFileExist reads this right after its
		/// 'F' query.
		/// </summary>
		public bool bFileExist
		{
			get	{ return PRITATRAParam.fileinfo.nFileSize > 0;}
		}

        #endregion
        #region XML
		/// <summary>
		/// Read from and written to the registry on every access. It is null when the value is not
		/// set there.
		/// </summary>
		public string strDNCDownloadFolder
		{
			get {return ReadRegistry("DNC Download Folder");}
			set {WriteRegistry("DNC Download Folder", value);}
		}
		/// <summary>
		/// Defaults to "*.nc" when the registry returns null for this value.
		/// </summary>
		public string strDNCFileExtension
		{
			get 
			{
				string strTemp = ReadRegistry("DNC File Extension");
				if(strTemp == null)
					strTemp = "*.nc";
				return strTemp;
			}
			set	{ WriteRegistry("DNC File Extension", value);}
		}

		/// <summary>
		/// Any exception, such as a null or missing folder, gives a count of 0 instead of an error.
		/// </summary>
		public int NCFileCountInFolder
		{
			get
			{
				int nRet;
				try
				{
					nRet = Directory.GetFiles(strDNCDownloadFolder, strDNCFileExtension).Length;
				}
				catch (Exception)
				{
					nRet = 0;
				}
				return nRet;
			}
		}

        #endregion

        #region AMC Constant
		/// <summary>
		/// Lookup table for FCRCBlock, indexed by a byte value from 0 to 255.
		/// </summary>
		public static ushort[] crc_table = new ushort[256]
		{
			0x0000, 0x1189, 0x2312, 0x329b, 0x4624, 0x57ad, 0x6536, 0x74bf,
			0x8c48, 0x9dc1, 0xaf5a, 0xbed3, 0xca6c, 0xdbe5, 0xe97e, 0xf8f7,
			0x1081, 0x0108, 0x3393, 0x221a, 0x56a5, 0x472c, 0x75b7, 0x643e,
			0x9cc9, 0x8d40, 0xbfdb, 0xae52, 0xdaed, 0xcb64, 0xf9ff, 0xe876,
			0x2102, 0x308b, 0x0210, 0x1399, 0x6726, 0x76af, 0x4434, 0x55bd,
			0xad4a, 0xbcc3, 0x8e58, 0x9fd1, 0xeb6e, 0xfae7, 0xc87c, 0xd9f5,
			0x3183, 0x200a, 0x1291, 0x0318, 0x77a7, 0x662e, 0x54b5, 0x453c,
			0xbdcb, 0xac42, 0x9ed9, 0x8f50, 0xfbef, 0xea66, 0xd8fd, 0xc974,
			0x4204, 0x538d, 0x6116, 0x709f, 0x0420, 0x15a9, 0x2732, 0x36bb,
			0xce4c, 0xdfc5, 0xed5e, 0xfcd7, 0x8868, 0x99e1, 0xab7a, 0xbaf3,
			0x5285, 0x430c, 0x7197, 0x601e, 0x14a1, 0x0528, 0x37b3, 0x263a,
			0xdecd, 0xcf44, 0xfddf, 0xec56, 0x98e9, 0x8960, 0xbbfb, 0xaa72,
			0x6306, 0x728f, 0x4014, 0x519d, 0x2522, 0x34ab, 0x0630, 0x17b9,
			0xef4e, 0xfec7, 0xcc5c, 0xddd5, 0xa96a, 0xb8e3, 0x8a78, 0x9bf1,
			0x7387, 0x620e, 0x5095, 0x411c, 0x35a3, 0x242a, 0x16b1, 0x0738,
			0xffcf, 0xee46, 0xdcdd, 0xcd54, 0xb9eb, 0xa862, 0x9af9, 0x8b70,
			0x8408, 0x9581, 0xa71a, 0xb693, 0xc22c, 0xd3a5, 0xe13e, 0xf0b7,
			0x0840, 0x19c9, 0x2b52, 0x3adb, 0x4e64, 0x5fed, 0x6d76, 0x7cff,
			0x9489, 0x8500, 0xb79b, 0xa612, 0xd2ad, 0xc324, 0xf1bf, 0xe036,
			0x18c1, 0x0948, 0x3bd3, 0x2a5a, 0x5ee5, 0x4f6c, 0x7df7, 0x6c7e,
			0xa50a, 0xb483, 0x8618, 0x9791, 0xe32e, 0xf2a7, 0xc03c, 0xd1b5,
			0x2942, 0x38cb, 0x0a50, 0x1bd9, 0x6f66, 0x7eef, 0x4c74, 0x5dfd,
			0xb58b, 0xa402, 0x9699, 0x8710, 0xf3af, 0xe226, 0xd0bd, 0xc134,
			0x39c3, 0x284a, 0x1ad1, 0x0b58, 0x7fe7, 0x6e6e, 0x5cf5, 0x4d7c,
			0xc60c, 0xd785, 0xe51e, 0xf497, 0x8028, 0x91a1, 0xa33a, 0xb2b3,
			0x4a44, 0x5bcd, 0x6956, 0x78df, 0x0c60, 0x1de9, 0x2f72, 0x3efb,
			0xd68d, 0xc704, 0xf59f, 0xe416, 0x90a9, 0x8120, 0xb3bb, 0xa232,
			0x5ac5, 0x4b4c, 0x79d7, 0x685e, 0x1ce1, 0x0d68, 0x3ff3, 0x2e7a,
			0xe70e, 0xf687, 0xc41c, 0xd595, 0xa12a, 0xb0a3, 0x8238, 0x93b1,
			0x6b46, 0x7acf, 0x4854, 0x59dd, 0x2d62, 0x3ceb, 0x0e70, 0x1ff9,
			0xf78f, 0xe606, 0xd49d, 0xc514, 0xb1ab, 0xa022, 0x92b9, 0x8330,
			0x7bc7, 0x6a4e, 0x58d5, 0x495c, 0x3de3, 0x2c6a, 0x1ef1, 0x0f78
		};

		#endregion

		/// <summary>
		/// Stream for the selected NC file. OpenSelectedFile sets it and CloseSelectedFile closes
		/// it.
		/// </summary>
		public FileStream m_fs;

		public Rs232_AMC()
		{
			m_nPort = -1;
            m_soh = (char)0x01;
            m_stx = (char)0x02;
            m_etx = (char)0x03;
            m_eot = (char)0x04;
            m_etb = (char)0x17;
            PRITATRAParam = new MachineParameters();
			m_AInfo = new AssemblyInfo();
			m_NCFiles = new string[0];
		}
		/// <summary>
		/// Reads CommPort from the registry under this assembly's title, with 1 as the default.
		/// </summary>
		public int GetPortNumber()
		{
			CAXYZReg cReg = new CAXYZReg();
			return Convert.ToInt32(cReg.ReadRegistry(m_AInfo.Title, "CommPort",1));
		}

		/// <summary>
		/// Same as NCFileCountInFolder, but with the folder and pattern given by the caller; it
		/// also returns 0 on any exception.
		/// </summary>
		public int GetNCFileCountInFolder(string strFoldername, string strFileExtension)
		{
			int nRet;
			try
			{
				nRet = Directory.GetFiles(strFoldername, strFileExtension).Length;
			}
			catch (Exception)
			{
				nRet = 0;
			}
			return nRet;
		}

		/// <summary>
		/// Closes first so that opening again works while a port is already open. The settings are
		/// 19200 baud, 8 data bits, no parity and one stop bit.
		/// </summary>
		public void OpenAMC(int nPort)
		{
            this.Close();
            this.Open(nPort, 19200, 8, Rs232.DataParity.Parity_None, Rs232.DataStopBit.StopBit_1, 4096);
		}
		/// <summary>
		/// Both overloads pass the data straight to the base class's Write.
		/// </summary>
		public void Write(string Buffer)
		{
			base.Write(Buffer);
		}
		public void Write(byte[] Buffer)
		{
			base.Write(Buffer);
		}

		/// <summary>
		/// Adds the first nBytes bytes into a byte, which wraps modulo 256. For example, 0xF0 +
		/// 0x20 gives 0x10.
		/// </summary>
		public byte GetChecksum(byte[] Buffer, int nBytes)
		{
			int i;
			byte Sum =0;
			for(i=0;i<nBytes;i++)
				Sum += Buffer[i];
			return Sum;
		}
        /// <summary>
        /// String form used by AMCCommand. Each character is cast to a byte before the sum. For
        /// soh, 'I', etx the sum is 0x01 + 0x49 + 0x03 = 0x4D.
        /// </summary>
        public byte GetChecksum(string Buffer)
        {
            int i;
            byte Sum = 0;
            for (i = 0; i < Buffer.Length; i++)
                Sum += (byte)Buffer[i];
            return Sum;
        }

		/// <summary>
		/// Table-driven CRC over the first cnt bytes, starting from all bits set (-1). For each
		/// byte, the byte XOR the CRC's low 8 bits picks a table entry, and that entry is XORed
		/// with the CRC shifted right 8 bits. WriteDNCBinCommand stores the complement of the
		/// result.
		/// </summary>
		public Int16 FCRCBlock(byte[] pb,int cnt)
		{
			int i;
			Int16 crc = -1;

			Trace.WriteLine("CRC Operation");
			for(i=0;i<cnt;i++)
				crc = (Int16)(crc_table[ pb[i]^crc & 0xff] ^ (crc>>8 & 0xff));

			return crc;
        }

        /// <summary>
        /// Maps '0'–'9' to 0–9 and 'A'–'F' or 'a'–'f' to 10–15. Any other character gives 0.
        /// </summary>
        public byte CharToHex(char ch)
		{
			if(ch >= '0' && ch <= '9')
				return (byte)(ch - '0');
			else if(ch >= 'A' && ch <= 'F')
				return (byte)(ch - 'A' + 0x0A);
			else if(ch >= 'a' && ch <= 'f')
				return (byte)(ch - 'a' + 0x0A);
			return 0;
		}
		/// <summary>
		/// Combines two hex digits into one byte. For example, ('4','D') gives 4*16+13 = 0x4D.
		/// </summary>
		public byte TxtHexToByte(char Hi, char Lo)
		{
			return (byte)(CharToHex(Hi)*16 + CharToHex(Lo));
		}
		/// <summary>
		/// Drops the folder and extension and upper-cases the rest. For example, "part1.nc" gives
		/// "PART1", or "%PART1" when bAutoRun is set.
		/// </summary>
		public string GetAMCFilename(string strFullpath, bool bAutoRun)
		{
			string strFilename = Path.GetFileNameWithoutExtension(strFullpath);
			if(bAutoRun)
				return "%" + strFilename.ToUpper();
			else
				return strFilename.ToUpper();
		}

		/// <summary>
		/// Queries the table with 'B' each time it is called, so the value is current; the port
		/// must be open.
		/// </summary>
		public long GetAMCMemAvailable()
		{
			ReadMemInfo();
			return nMemAvailable;
		}

		/// <summary>
		/// Compares the length in two-byte words with the free memory. For example, 1001 bytes
		/// gives 500 words. If the table reports 400, a message box is shown and the result is
		/// false.
		/// </summary>
		public bool IsEnoughAMCMemory(long nFileLength)
		{
			long nMem;
			long nWordsLength = nFileLength/2;

			nMem = GetAMCMemAvailable();
			if(nWordsLength > nMem)
			{
					System.Windows.Forms.MessageBox.Show(
						string.Format("Required Memory={0}, Available={1}",nWordsLength,nMem),"Memory Avalable Exceeded"
						, MessageBoxButtons.OK, MessageBoxIcon.Stop);
					return false;
			}
			return true;
		}
		/// <summary>
		/// Sends 'F' with the name and reports existence from the returned file size.
		/// </summary>
		public bool IsFileExist(string strAMCFilename)
		{
			ReadFileInfo(strAMCFilename);
			return bFileExist;
		}

		/// <summary>
		/// Only sets the flag. The upload stops before its next block, once Application.DoEvents in
		/// SendAMCBlocks lets this call run.
		/// </summary>
		public void CancelSendDSAFile() 
		{m_bCancel = true; }
        /// <summary>
        /// Returns "" when the flash reply shows no connection, and "Machine Connected [No OS]"
        /// when there is no OS or no flash ID. Otherwise it returns the name and the ID as four hex
        /// digits, for example ID[12AB]. An exception returns whatever was set so far, which is
        /// null if it failed before any assignment. The port is closed on every path.
        /// </summary>
        public string CheckMachineConnection(int nPort)
        {
            string strMachineID = null;
            try
            {
                OpenAMC(nPort);
                ReadFlashInfo();
                if (IsMachineConnected != 0)
                {
                    //Machine Connected
                    strMachineID = "Machine Connected [No OS]";

                    // The OS version is only checked once the flash reply shows a connection, and
                    // the full parameter read only runs once an OS is reported.
                    ReadOSVersionInfo();
                    if (IsMachineHasOS == true)
                    {
                        ReadMachineParam();
                        // ReadMachineParam has just re-read the flash info, so the ID tested here
                        // is the current one.
                        if (uFlashID > 0)
                        {
                            uint uMachineID = this.uFlashID;
                            strMachineID = string.Format("Machine[{0}]  ID[{1:X4}]", MachineName, uMachineID);
                        }
                    }
                }
                else
                    strMachineID = "";
                Close();
                return strMachineID;
            }
            catch (Exception)
            {
                Close();
                return strMachineID;
            }
        }

        /// <summary>
        /// Hides the progress bar and shows a wait message while the check runs. Either bar may be
        /// null.
        /// </summary>
        public string TryConnectMachine(int nPort, ProgressBar progressBar, StatusBar statusBar)
        {
            if (progressBar != null)
                progressBar.Hide();
            if (statusBar != null)
            {
                statusBar.Show();
                statusBar.Text = "Connecting to Table. Please Wait...";
            }
            // Clears the flash ID before the check.
            this.uFlashID = 0;
            string strMachineID = this.CheckMachineConnection(nPort);
            if (statusBar != null)
            {
                statusBar.Text = "";
                statusBar.Hide();
            }
            return strMachineID;
        }
        
        /// <summary>
        /// Builds the binary frame with the total length nsByteTotal + 7. For example, a 256-byte
        /// block gives a 263-byte frame. The checksum is sent as two ASCII hex characters, not as a
        /// raw byte.
        /// </summary>
        public void WriteAMCBinCommand(Char Command, byte[] Buffer, Int16 nsByteTotal)
        {
            /* Frame structure
             * <soh Command etx [Buffer] etb Checkbyte eot>
             */

            Int16 nsByteCount = (Int16)(nsByteTotal + 3 + 4); //Total write byte
            Int16 i;
            byte[] tempBuffer = new byte[nsByteCount];
            tempBuffer.Initialize();
            tempBuffer[0] = (byte)m_soh;
            tempBuffer[1] = (byte)Command;
            tempBuffer[2] = (byte)m_etx;
            // Copies only nsByteTotal bytes of Buffer, starting at offset 3, so Buffer must hold
            // at least that many bytes.
            Array.Copy(Buffer, 0, tempBuffer, 3, nsByteTotal);
            i = (short)(nsByteTotal + 3);
            tempBuffer[i] = (byte)m_etb;
            i++;
            // The checksum covers soh, Command, etx and the payload, as AMCCommand's does. It is
            // a byte sum that wraps modulo 256.
            byte nBitsChkSum = GetChecksum(tempBuffer, nsByteTotal + 3);
            string strTemp = String.Format("{0:X2}", nBitsChkSum);
            tempBuffer[i] = (byte)strTemp[0];
            i++;
            tempBuffer[i] = (byte)strTemp[1];
            i++;
            tempBuffer[i] = (byte)m_eot;

            Trace.WriteLine("*****************************************");
            StringBuilder strData = new StringBuilder();
            // Writes the whole frame to the trace as hex before sending it.
            if (0 < nsByteCount)
            {
                int j = 0;
                uint nLength = (uint)nsByteCount;
                do
                {
                    strData.Append(String.Format("{0:X2}", tempBuffer[j]));
                    j++;
                    nLength--;
                }
                while (nLength > 0);
            }
            Trace.WriteLine(strData.ToString());
            Trace.WriteLine("*****************************************");
            Write(tempBuffer);
        }

        public string AMCCommand(char Command)
		{
			return AMCCommand(Command, "");
		}
        /// <summary>
        /// Frame: soh, Command, etx, strParam, etb, the checksum of soh..strParam as two hex
        /// characters, eot. Returns the reply up to its eot, or null when nothing comes back.
        /// </summary>
        public string AMCCommand(char Command, string strParam)
        {
            // The ToString on m_soh makes the expression string concatenation. Adding the chars
            // m_soh and Command directly would sum their numeric codes.
            string strFrame = m_soh.ToString() + Command + m_etx + strParam;
            // With no parameter, 'I' becomes soh, 'I', etx, etb, "4D", eot, because the checksum
            // covers only soh through strParam.
            strFrame += m_etb + String.Format("{0:X2}", GetChecksum(strFrame)) + m_eot;
            // Discards unread input so that the reply read next belongs to this command.
            ClearInputBuffer();
            Write(strFrame);
            return ReadAMCReply();
        }
        /// <summary>
        /// Reads one byte at a time into InputStream and keeps the eot in the result. Any exception
        /// from Read ends the loop: the result is null if nothing arrived, or the text read so far
        /// otherwise.
        /// </summary>
        string ReadAMCReply()
        {
            StringBuilder strReply = new StringBuilder();
            try
            {
                do
                {
                    Read(1);
                    strReply.Append((char)InputStream[0]);
                }
                while (InputStream[0] != (byte)m_eot);
            }
            catch (Exception)
            {
                if (strReply.Length == 0)
                    return null;
            }
            return strReply.ToString();
        }
        /// <summary>
        /// Stores the 'p' reply as the machine info. The port must be open.
        /// </summary>
        public void ReadMachineInfo()
        {
            PRITATRAParam.machineinfo.Value = AMCCommand('p');
        }
        /// <summary>
        /// Opens the port, lists the DNC folder's NC files, selects the first and sends 'U'.
        /// </summary>
        public string SetDNCOn()
        {
            OpenAMC(m_nPort);
            // Unlike NCFileCountInFolder, any exception from listing the folder here reaches the
            // caller.
            m_NCFiles = Directory.GetFiles(strDNCDownloadFolder, strDNCFileExtension);
            m_nSelectedNCFileIndex = 0;
            // With no files, no stream is opened and m_fs keeps its previous value.
            if (m_NCFiles.Length > 0)
                OpenSelectedFile();
            return AMCCommand('U');
        }
        /// <summary>
        /// Resets the OS ('X'), sends the image in 'o' frames of 256 bytes, ends the boot ('E'),
        /// then writes the tool info and machine parameters back as UpdateOSFlash does.
        /// </summary>
        public void DownloadAMCOS(int nPort, double dUnitScale, string strPathname, ProgressBar progressBar, StatusBar statusBar)
        {
            try
            {
                // The file is read before the port is opened, so an unreadable file ends the
                // download without sending 'X'.
                byte[] byteOS = File.ReadAllBytes(strPathname);
                OpenAMC(nPort);
                if (statusBar != null)
                {
                    statusBar.Show();
                    statusBar.Text = "Resetting Table OS...";
                }
                // Waits 2 s inside AMCResetOS so the table can restart before the first block.
                AMCResetOS();
                // An upload cancelled earlier does not stop the OS image.
                m_bCancel = false;
                SendAMCBlocks('o', byteOS, "Downloading OS", progressBar, statusBar);
                AMCSendEndOfOSBoot();
                WriteToolInfo(dUnitScale);
                // Pause between writing the tool info and writing the machine parameters, as in
                // UpdateOSFlash.
                Thread.Sleep(500);
                WriteMachineParam(dUnitScale);
                Close();
            }
            catch (Exception)
            {
                // Any exception closes the port. The bars below are hidden on both the success and
                // the failure path.
                Close();
            }
            if (progressBar != null)
                progressBar.Hide();
            if (statusBar != null)
            {
                statusBar.Text = "";
                statusBar.Hide();
            }
        }
        /// <summary>
        /// Opens the registry's port for this one command.
        /// </summary>
        public string MDICommand(char Command, string strParam)
        {
            try
            {
                // The port comes from the registry, not from m_nPort, and is closed again after
                // this one reply.
                OpenAMC(GetPortNumber());
                string strReply = AMCCommand(Command, strParam);
                Close();
                return strReply;
            }
            catch (Exception)
            {
                Close();
                return null;
            }
        }
        /// <summary>
        /// Uploads a DSA file under strAMCFilename with the port open: checks the memory, deletes
        /// a file of that name, opens it on the table ('W'), sends 'w' blocks of 256 bytes until
        /// done or cancelled, and closes it; a cancelled file is then deleted, so no part of it
        /// stays under that name. The file is hex text unless bBinaryFile.
        /// </summary>
        public void SendDSAFile(string strAMCFilename, string strTempFile, bool bBinaryFile, ProgressBar progressBar, StatusBar statusBar)
        {
            // Cleared here so that a cancel pressed during an earlier upload does not stop this
            // one.
            m_bCancel = false;
            byte[] byteFile = File.ReadAllBytes(strTempFile);
            if (!bBinaryFile)
            {
                byte[] byteText = byteFile;
                // Every two text characters make one byte, so "1A2B" gives {0x1A, 0x2B}. A
                // trailing odd character is ignored.
                byteFile = new byte[byteText.Length / 2];
                for (int i = 0; i < byteFile.Length; i++)
                    byteFile[i] = TxtHexToByte((char)byteText[2 * i], (char)byteText[2 * i + 1]);
            }
            // The memory is checked on the bytes the table stores, not on their hex text.
            if (!IsEnoughAMCMemory(byteFile.Length))
                return;
            // Deletes an existing file of that name so the 'W' below starts a fresh file.
            if (IsFileExist(strAMCFilename))
                DeleteAMCFile(strAMCFilename);
            AMCCommand('W', strAMCFilename);
            SendAMCBlocks('w', byteFile, "Sending " + strAMCFilename, progressBar, statusBar);
            // Runs even after a cancel so the table closes the file before it is deleted.
            AMCCloseFile();
            if (m_bCancel)
                DeleteAMCFile(strAMCFilename);
        }
        /// <summary>
        /// Sends Data in Command frames of up to 256 bytes, each answered by the table, until all
        /// are sent or CancelSendDSAFile was pressed; the bars, when given, count the blocks.
        /// </summary>
        void SendAMCBlocks(char Command, byte[] Data, string strAction, ProgressBar progressBar, StatusBar statusBar)
        {
            // Rounds up to whole blocks. For example, 600 bytes gives 3 blocks of 256, 256 and 88
            // bytes, and empty data gives 0 blocks, so nothing is sent.
            int nBlocks = (Data.Length + 255) / 256;
            if (progressBar != null)
            {
                progressBar.Show();
                progressBar.Minimum = 0;
                progressBar.Maximum = nBlocks;
                progressBar.Value = 0;
            }
            if (statusBar != null)
                statusBar.Show();
            for (int i = 0; i < nBlocks && !m_bCancel; i++)
            {
                // Only the last block can be shorter than 256 bytes.
                int nBytes = Math.Min(256, Data.Length - i * 256);
                byte[] byteBlock = new byte[nBytes];
                Array.Copy(Data, i * 256, byteBlock, 0, nBytes);
                WriteAMCBinCommand(Command, byteBlock, (Int16)nBytes);
                // Waits for the table's reply before sending the next block. The reply's content
                // is not checked.
                ReadAMCReply();
                if (progressBar != null)
                    progressBar.Value = i + 1;
                if (statusBar != null)
                    statusBar.Text = string.Format("{0} Block {1} of {2}", strAction, i + 1, nBlocks);
                // Lets the form handle input, including a cancel, and repaint the bars between
                // blocks.
                Application.DoEvents();
            }
        }
        public void ReadFlashInfo()
        {
            PRITATRAParam.flashinfo.Value = AMCCommand('I');
        }

        public void ReadOSVersionInfo()
        {
            PRITATRAParam.osversioninfo.Value = AMCCommand('V');
            // Copies the OS version number into machineinfo. ReadMachineParam calls this before
            // ReadMachineInfo, so the number is already in place when the 'p' reply is assigned.
            PRITATRAParam.machineinfo.TheOSVersionNumber = PRITATRAParam.osversioninfo.TheOSVersionNumber;
        }

        public void ReadToolInfo()
        {
            PRITATRAParam.toolinfo.Value = AMCCommand('t');
        }
        public void ReadMemInfo()
        {
            PRITATRAParam.meminfo.Value = AMCCommand('B');
        }
        public void ReadFileInfo(string strFilename)
        {
            // The reply's file size drives bFileExist.
            PRITATRAParam.fileinfo.Value = AMCCommand('F', strFilename);
        }
        public void DeleteAMCFile(string strFilename)
        {
            AMCCommand('D', strFilename);
            // Short pause after the delete before the next command.
            Thread.Sleep(100);
        }
        /// <summary>
        /// Reads flash, OS version, machine info and tool info in that order on an open port. Any
        /// failure is rethrown as a plain Exception that keeps only the message.
        /// </summary>
        public void ReadMachineParam()
        {
            try
            {
                ReadFlashInfo();
                Trace.WriteLine("ReadFlashInfo");
                ReadOSVersionInfo();
                Trace.WriteLine("ReadOSVersionInfo");
                ReadMachineInfo();
                Trace.WriteLine("ReadMachineInfo");
                ReadToolInfo();
                Trace.WriteLine("ReadToolInfo");
            }
            catch(Exception exception)
            {
                throw new Exception(exception.Message);
            }
        }
        /// <summary>
        /// Opens and closes the port itself and swallows any exception, so a failed read leaves the
        /// earlier values in place.
        /// </summary>
        public void ReadMachineParam(int nPort)
        {
            try
            {
                OpenAMC(nPort);
                ReadMachineParam();
                Close();
            }
            catch (Exception)
            {
                Close();
            }
        }
        public void AMCResetOS()
        {
            // Waits 2 s after 'X' before any further command.
            AMCCommand('X');
            Thread.Sleep(2000);
        }
        /// <summary>
        /// Sends 'C' until the reply's second character is 'A', with 1 s between tries. The i
        /// counter stops it after 12 tries. A further 1 s wait follows either way.
        /// </summary>
        public void AMCCloseFile()
        {
            int i=0;
            string strReturn;
            for(;;)
            {
                strReturn = AMCCommand('C');
                if (strReturn != null && strReturn.Length > 1)
                {
                    if (strReturn[1] == 'A')
                        break;
                    else
                    {
                        byte bReturn = (byte)strReturn[1];
                        Trace.WriteLine(string.Format("C Response{0:g}", (char)bReturn));
                    }
                }

                if(i>10)
                    break;
                i++; Thread.Sleep(1000);
            }
            Thread.Sleep(1000);
        }
        public void AMCSendEndOfOSBoot()
        {
            String strReturn;
            // Repeats 'E' with no limit until some reply arrives. The reply's second character is
            // only written to the trace.
            do{
                    strReturn = AMCCommand('E');
            }
            while(strReturn == null);
            byte bReturn = (byte)strReturn[1];
            Trace.WriteLine(string.Format("E Response{0:g}", (char)bReturn));
            Thread.Sleep(100);
        }

		/// <summary>
		/// Reads through CAXYZReg with a null default. Only the DNC folder and extension properties
		/// use these two helpers.
		/// </summary>
		private string ReadRegistry(string ValueName)
		{
			CAXYZReg cReg = new CAXYZReg();
			return cReg.ReadRegistry( ValueName,null);
		}
		private void WriteRegistry(string ValueName ,string strValue)
		{
			CAXYZReg cReg = new CAXYZReg();
			cReg.WriteRegistry( ValueName , strValue);
		}

		#region  'show next NC file after close current NC file
		/// <summary>
		/// Moves to the next file, returns its name, then opens it. When the last index is reached
		/// the index becomes -1, so the next call starts again at 0. With three files the calls
		/// give 1, 2, then 0. With no files the array access throws.
		/// </summary>
		public string GetSelectedFilenameWithoutExtension()
		{
			int nCount = m_NCFiles.Length;
			m_nSelectedNCFileIndex ++;
			string strFilename = GetSelectedFilenameWithoutExtension(m_nSelectedNCFileIndex);
			if (m_nSelectedNCFileIndex >= (nCount - 1))
				m_nSelectedNCFileIndex = -1;
			OpenSelectedFile();
			return strFilename;
		}
		/// <summary>
		/// The index is passed to GetSelectedFilename, which wraps values past the end to 0.
		/// </summary>
		public string GetSelectedFilenameWithoutExtension(int nIndex)
		{
			return Path.GetFileNameWithoutExtension(GetSelectedFilename(nIndex));
		}
		/// <summary>
		/// Maps the index -1 to the last file's index.
		/// </summary>
		public int GetSelectedFilenameIndex()
		{
			if(m_nSelectedNCFileIndex >= 0)
				return m_nSelectedNCFileIndex;
			return m_NCFiles.Length - 1;
		}
		public string GetSelectedFilename()
		{
			return GetSelectedFilename(GetSelectedFilenameIndex());

		}
		/// <summary>
		/// An index at or past the end becomes 0. Negative indexes are passed through unchanged.
		/// </summary>
		public string GetSelectedFilename(int nIndex)
		{
			if (nIndex >= m_NCFiles.Length)
				nIndex =0;
			return m_NCFiles[nIndex];
		}
		#endregion

		/// <summary>
		/// Any non-zero flag turns DNC on with the given port; zero turns it off.
		/// </summary>
		public string SetDNCMode(int nPort, int nFlag)
		{
			if(nFlag != 0)
				return SetDNCOn(nPort);
			else
				return SetDNCOff();
		}
		/// <summary>
		/// Stores the port for SetDNCOn() and any later use of m_nPort.
		/// </summary>
		public string SetDNCOn(int nPort)
		{
			m_nPort = nPort;
			return SetDNCOn();
		}
		/// <summary>
		/// Closes the selected file's stream and sends 'u' on the port that is still open. The port
		/// is not closed here.
		/// </summary>
		public string SetDNCOff()
		{
			CloseSelectedFile();
			return AMCCommand('u');
		}

		/// <summary>
		/// Sends the bytes as a 'd' frame, with the buffer length as the byte total.
		/// </summary>
		public void SendPCResponse(char chKey, char chRequest, int nIndex, byte[] byteData )
		{
			WriteDNCBinCommand('d', chKey , chRequest , nIndex , byteData , (Int16)byteData.Length);
		}
		/// <summary>
		/// Keeps at most nMaxChar characters and stores each as its low byte. For example, "HELLO"
		/// with 3 sends "HEL".
		/// </summary>
		public void SendPCResponse(char chKey, char chRequest, int nIndex, string strData, int nMaxChar)
		{
			int i;
			int nData = strData.Length;
			if(nData > nMaxChar)
				nData = nMaxChar;
			byte[] byteSend = new Byte[nData];
			byteSend.Initialize();
			for(i=0;i<nData;i++)
				byteSend[i] = (byte)strData[i];
			SendPCResponse(chKey, chRequest, nIndex, byteSend );
		}
		/// <summary>
		/// The inner frame is a two-byte total length, the key, the request code, a four-byte
		/// index, the data and two CRC bytes. That frame is then wrapped in WriteAMCBinCommand's
		/// soh..eot frame.
		/// </summary>
		public void WriteDNCBinCommand(char DNCCommand, char KeyPressed, char RequestCode, int nIndex , byte[] Buffer, Int16 nsByteTotal)
		{
			// For example, 5 data bytes give a CRC over 13 bytes and a total of 15. The outer
			// frame is then 15 + 7 = 22 bytes.
			Int16 nsFrameCount = (Int16)(Buffer.Length + 8);
			Int16 nsByteCount = (Int16)(nsFrameCount+ 2); 
			byte[] byteFrame = new byte[nsByteCount];
			byteFrame.Initialize();
			// The length is stored low byte first. For example, 15 is stored as 0x0F 0x00.
			byteFrame[0] = (byte)(nsByteCount & 0xFF);
			byteFrame[1] = (byte)((nsByteCount>>8) & 0xFF);
			byteFrame[2] = (byte)KeyPressed;
			byteFrame[3] = (byte)RequestCode;
			// The index is stored low byte first. For example, 300 is stored as 0x2C 0x01 0x00
			// 0x00.
			byteFrame[4] = (byte)(nIndex & 0xFF);
			byteFrame[5] = (byte)((nIndex>>8) & 0xFF);
			byteFrame[6] = (byte)((nIndex>>16) & 0xFF);
			byteFrame[7] = (byte)((nIndex>>24) & 0xFF);
			Array.Copy(Buffer, 0, byteFrame, 8, Buffer.Length);
			// The CRC covers the length, key, request, index and data, but not its own two bytes.
			Int16 FCS = FCRCBlock(byteFrame, nsFrameCount);
			// Stores the complemented CRC, low byte first.
			byteFrame[ byteFrame.Length-2] = (byte)(~FCS &0xFF);
			byteFrame[ byteFrame.Length-1] = (byte)((~FCS &0xFF00)>>8);

			Trace.WriteLine("*****************************************2 + 1 + 1 + 2 + Buffer->Length + 2");
			StringBuilder strData = new StringBuilder();
			for(int i = 0; i < byteFrame.Length; i++)
			{
				strData.Append(String.Format("{0:X2}", byteFrame[i]));
			}
			Trace.WriteLine(strData.ToString());
			Trace.WriteLine("*****************************************");
			WriteAMCBinCommand(DNCCommand , byteFrame , (Int16)byteFrame.Length);
		}
        /// <summary>
        /// Sends the parameters with 'P' as text from GetStrMachineParam, scaled by dUnitScale, and
        /// writes the reply to the trace.
        /// </summary>
        public void WriteMachineParam(double dUnitScale)
        {
            string strParam = PRITATRAParam.machineinfo.GetStrMachineParam(dUnitScale);
            Trace.WriteLine(string.Format("[{0}]", strParam));
            string strReply = AMCCommand('P', strParam);
            Trace.WriteLine(string.Format("WriteMachineParam_______________Response[{0}]", strReply));
            Thread.Sleep(100);
        }
		/// <summary>
		/// Sends the tool info with 'T' as text from GetStrToolInfo, and pauses 100 ms like
		/// WriteMachineParam.
		/// </summary>
		public void WriteToolInfo(double dUnitScale)
		{
			string strParam = PRITATRAParam.toolinfo.GetStrToolInfo(dUnitScale);
			Trace.WriteLine( string.Format("[{0}]", strParam));
			string strReply = AMCCommand('T', strParam);
			Trace.WriteLine(string.Format("WriteToolInfo_______________Response[{0}]", strReply));
			Thread.Sleep(100);
		}
		public void UpdateOSFlash(int nPort, double dUnitScale)
		{
			try
			{
				OpenAMC(nPort);
				int nCount;
				//Retry Send Command
				for(nCount = 0;;nCount++)
				{
					// Each try writes the tool info and then the parameters, with 500 ms waits,
					// and reads the tool info back to verify it.
					WriteToolInfo(dUnitScale);
					Thread.Sleep(500);
					WriteMachineParam(dUnitScale);
					Thread.Sleep(500);
					//verify
					ReadToolInfo();
					// Stops once the tool info read back is not empty. Otherwise the nCount test
					// ends the loop after 12 tries.
					if(PRITATRAParam.toolinfo.Value != "" )
					{
						//pass
						Trace.WriteLine("data OK");
						break;
					}
					else
					{
						Trace.WriteLine("No data");
						if(nCount > 10)
							break;
					}
				}
				Close();
			}
			catch (Exception)
			{
				Close();
			}
		}
        /// <summary>
        /// Same download, but without progress or status bars.
        /// </summary>
        public void DownloadAMCOS(int nPort, double dUnitScale, string strPathname)
        {
            DownloadAMCOS(nPort, dUnitScale, strPathname, null, null);
        }

		#region 'Filewatcher
        /// <summary>
        /// Watches the DNC folder, without subdirectories unless set elsewhere, and sends create,
        /// delete and rename events to OnNCFileChanged.
        /// </summary>
        public void WatchFileChanges()
        {
            //Create a new FileSystemWatcher and set its properties.
			FileSystemWatcher watcher = new FileSystemWatcher();
			watcher.Path = strDNCDownloadFolder;

			watcher.NotifyFilter = NotifyFilters.Security
			| NotifyFilters.LastAccess 
			| NotifyFilters.LastWrite 
			| NotifyFilters.Size
			| NotifyFilters.Attributes
			| NotifyFilters.FileName;

			// Add event handlers
			watcher.Changed += new FileSystemEventHandler(OnChanged);
			watcher.Created += new FileSystemEventHandler(OnChanged);
			watcher.Deleted += new FileSystemEventHandler(OnChanged);
			watcher.Renamed += new RenamedEventHandler(OnRenamed);

			// Begin watching.
			watcher.EnableRaisingEvents = true;
        }
        /// <summary>
        /// Created and Deleted refresh the list. Changed events fall to the default case and are
        /// ignored.
        /// </summary>
        public void OnChanged(object source, FileSystemEventArgs e)
        {
			switch (e.ChangeType)
			{
				case WatcherChangeTypes.All:
					Trace.WriteLine("All");
					break;
				case WatcherChangeTypes.Created:
					Trace.WriteLine("Created");
					OnNCFileChanged();
					break;
				case WatcherChangeTypes.Deleted:
					Trace.WriteLine("Deleted");
					OnNCFileChanged();
					break;
				default :
					break;
			}
        }

      /// <summary>
      /// A rename refreshes the list so the selected file can be found again under its new
      /// position.
      /// </summary>
      public void OnRenamed(object source, System.IO.RenamedEventArgs e)
		{
			Trace.WriteLine("Renamed");
			OnNCFileChanged();
		}

		/// <summary>
		/// Opens the file for reading, with -1 taken as the last file. It does not close a stream
		/// that is already open.
		/// </summary>
		public void OpenSelectedFile(int nFileIndex)
		{
			if(nFileIndex == -1)
				nFileIndex = m_NCFiles.Length-1;
			string strFilename = m_NCFiles[nFileIndex];
			m_fs = File.OpenRead(strFilename);
		}
		public void OpenSelectedFile()
		{
			int nFileIndex = m_nSelectedNCFileIndex;
			if(nFileIndex == -1)
				nFileIndex = m_NCFiles.Length-1;
			// Closes the previous stream before opening the new one, so only one stays open.
			CloseSelectedFile();
			OpenSelectedFile(nFileIndex);
		}
		/// <summary>
		/// Does not null m_fs, so calling it twice closes the same stream twice.
		/// </summary>
		public void CloseSelectedFile()
		{
			if(m_fs != null)
				m_fs.Close();
		}
		/// <summary>
		/// Re-lists the folder and finds the selected file again by its full path. If that file is
		/// gone the index becomes -1, which the other methods read as the last file. This runs on
		/// the watcher's thread.
		/// </summary>
		public void OnNCFileChanged()
		{

			int nCurSelectedNCFileIndex = m_nSelectedNCFileIndex;
			if(nCurSelectedNCFileIndex == -1)
				nCurSelectedNCFileIndex = m_NCFiles.Length-1;
			// With an empty list nothing is re-read, so files added to an empty folder are only
			// picked up by the next SetDNCOn.
			if(m_NCFiles.Length > 0)
			{
				string strFilename = m_NCFiles[nCurSelectedNCFileIndex];
				Trace.WriteLine(String.Format("Current Indexc {0}, Current File {1}", nCurSelectedNCFileIndex, strFilename));
				m_NCFiles = Directory.GetFiles (strDNCDownloadFolder, strDNCFileExtension);
				m_nSelectedNCFileIndex = Array.IndexOf(m_NCFiles, strFilename);
				if(m_nSelectedNCFileIndex != -1)
					Trace.WriteLine(String.Format("New Index {0}", m_nSelectedNCFileIndex));
			}
		}

        #endregion

        /// <summary>
        /// Like GetPortNumber, but under a title the caller gives, with 1 as the default.
        /// </summary>
        public int GetRegistryPortNumber(string strApplicationTitle)
		{
			CAXYZReg cReg = new CAXYZReg();
			return Convert.ToInt32(cReg.ReadRegistry(strApplicationTitle, "CommPort",1));
		}
		/// <summary>
		/// Tests the port with TryConnectMachine. If the check returns a non-empty ID, it saves the
		/// port and returns it; otherwise it returns -1.
		/// </summary>
		public int SetRegistryPortNumber(int nCommPort, string strApplicationTitle)
		{
			CAXYZReg cReg = new CAXYZReg();
			string strMachineID;
			strMachineID = TryConnectMachine(nCommPort, null, null);
			try
			{
				if(strMachineID.Length > 0)
				    cReg.WriteRegistry( strApplicationTitle, "CommPort", nCommPort);
                else
                    nCommPort = -1;
                return nCommPort;
			}
			catch(Exception)
			{
                // A null result from a failed check ends up here through the Length access and
                // also gives -1.
                return -1;
			}
        }
	}
}
