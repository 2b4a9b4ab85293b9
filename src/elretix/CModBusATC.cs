/*
 * Answers ModBus requests that arrive over a Rs232_MODBUS link, keeping its own jaw, door,
 * brush-foot and tool state. The timer handler gathers bytes into m_byteData, and when a read
 * throws, the gathered frame goes to ProcessAMCRequest, which routes function 16 (write multiple
 * registers) to ProcessRequestWrite and function 3 (read holding registers) to ProcessRequestRead.
 * A write echoes its header, updates state from its sequence register, fills
 * m_usArReadRegisterValues and raises m_bReadRegistersReady; the next read sends those 14
 * registers back, so the expected order is write, then read.
 */
namespace elretix
{
	using System;
	using System.Threading;
	using System.Windows.Forms;
	using System.IO.Ports;
	using System.Diagnostics;
	using jalvirel;
	using garnobex;

	public class CModBusATC
	{
		Rs232_MODBUS		m_Rs232ModBus;
		System.Windows.Forms.Timer	m_tmrReadCommPort;

		OpenFileDialog		openFileDialog;
		int					m_nCount;
		byte				m_byteDeviceAddr;
		byte[]				m_byteData;
		bool				m_bUpdateDisplay;
		UInt16				m_uUtilityNumber;
		UInt16				m_uToolNumber;
		string				m_strOperationName;
		string				m_strSequence;
		string				m_strSubOperationName;
		string				m_strAMCCommand;
		string				m_strAMCSubCommand;
		string				m_strCurrentRequest;

		/// <summary>
		/// Set once a write frame is fully handled and cleared by the next read; a read that finds
		/// it false reports register 0 as 1.
		/// </summary>
		bool				m_bReadRegistersReady;

		bool				m_bJawsOpen;
		bool				m_bDoorOpen;
		bool				m_bBrushFootOpen;

		double				m_dT1ToSensorXOffset;
		double				m_dT1ToSensorYOffset;
		double				m_dT1ToSensorZOffset;
		double				m_dToolSpacing;

		/// <summary>
		/// Zero means no tool; only a nonzero value lets the manual-release message be packed into
		/// the reply registers.
		/// </summary>
		UInt16				m_uToolLoaded;

		UInt16				m_uOperation;
		UInt16				m_uSequence;

		static UInt16[] m_uArGetOffsetModBusOperations;
		static UInt16[] m_uArGetOffsetAMCCommands;
		
		static UInt16[] m_uArManualReleaseToolModBusOperations;
		static UInt16[] m_uArManualReleaseToolAMCCommands;
		
		static UInt16[] m_uArToolChangeModBusOperations;
		static UInt16[] m_uArToolChangeAMCCommands;
		
		static UInt16[] m_uArToolQualificationModBusOperations;
		static UInt16[] m_uArToolQualificationAMCCommands;
		
		UInt16[] m_usArReadRegisterValues;

		/// <summary>
		/// Fills four pairs of lookup tables, the two tables in each pair having the same length;
		/// 65535 ends every command table and every operation table except the offset one.
		/// </summary>
		static CModBusATC()
		{
			m_uArGetOffsetModBusOperations = new UInt16[4] {0, 6, 1, 13};
			m_uArGetOffsetAMCCommands = new UInt16[4] {31, 72, 72, 65535};

			m_uArManualReleaseToolModBusOperations = new UInt16[2] {1, 65535};
			m_uArManualReleaseToolAMCCommands = new UInt16[2] {11, 65535};

			m_uArToolChangeModBusOperations = new UInt16[2] {0, 65535};
			m_uArToolChangeAMCCommands = new UInt16[2] {12, 65535};

			m_uArToolQualificationModBusOperations = new UInt16[2] { 4, 65535};
			m_uArToolQualificationAMCCommands = new UInt16[2] {14, 65535};
		}

		public CModBusATC(Rs232_MODBUS Rs232ModBus, System.Windows.Forms.Timer tmrReadCommPort)
		{
			openFileDialog = new OpenFileDialog();
			m_Rs232ModBus = Rs232ModBus;
			m_Rs232ModBus.ClearInputBuffer();
			m_nCount = 0;
			// One frame is gathered per tick into this 256-byte buffer; a burst longer than 256
			// bytes makes the indexing in the tick throw, which lands in the same catch that
			// dispatches the frame.
			m_byteData = new byte[256];
			m_byteData.Initialize();
			m_bUpdateDisplay = false;

			m_bReadRegistersReady = false;

			m_byteDeviceAddr = 1;

			m_strOperationName = "ModBus Operation Name";
			m_strSequence = "";
			m_strSubOperationName = "";
			m_strAMCCommand = "";
			m_strAMCSubCommand = "";

			// The 14 reply registers start at zero, and nothing here resets them between requests,
			// so each reply carries whatever earlier handlers left in the registers the current
			// handler did not touch.
			m_usArReadRegisterValues = new UInt16[14];
			m_usArReadRegisterValues.Initialize();

			// The state starts with jaws, door and brush feet open and no tool loaded; the offsets
			// and spacing are only stored and exposed through properties.
			m_bJawsOpen = true;
			m_bDoorOpen = true;
			m_bBrushFootOpen = true;
			m_dT1ToSensorXOffset = 0.0;
			m_dT1ToSensorYOffset = 4.2345;
			m_dT1ToSensorZOffset = 2.5;
			m_dToolSpacing = 1.023;
			m_uToolLoaded = 0;
		}

		//***************************************************************
		//* DeviceAddress
		//***************************************************************
		public byte DeviceAddress
		{
			// Replies use the address byte of the incoming frame, not this value, so setting it
			// does not change what is sent.
			set	{ m_byteDeviceAddr = value; return; }
			get	{ return m_byteDeviceAddr; }
		}

		//***************************************************************
		//* Operation Name
		//***************************************************************
		public string OperationName
		{
			set	{ m_strOperationName = value; return; }
			get	{ return m_strOperationName; }
		}

		//***************************************************************
		//* Sequence
		//***************************************************************
		public string Sequence
		{
			set	{ m_strSequence = value; return; }
			get	{ return m_strSequence; }
		}

		//***************************************************************
		//* SubOperation Name
		//***************************************************************
		public string SubOperationName
		{
			set	{ m_strSubOperationName = value; return; }
			get	{ return m_strSubOperationName; }
		}

		//***************************************************************
		//* AMC Command
		//***************************************************************
		public string AMCCommand
		{
			set	{ m_strAMCCommand = value; return; }
			get	{ return m_strAMCCommand; }
		}

		//***************************************************************
		//* AMC SubCommand
		//***************************************************************
		public string AMCSubCommand
		{
			set	{ m_strAMCSubCommand = value; return; }
			get	{ return m_strAMCSubCommand; }
		}

		//***************************************************************
		//* Current Request
		//***************************************************************
		public string CurrentRequest
		{
			set	{ m_strCurrentRequest = value; return; }
			get	{ return m_strCurrentRequest; }
		}

		//***************************************************************
		//* JawsOpen
		//***************************************************************
		public bool JawsOpen
		{
			set	{ m_bJawsOpen = value; return; }
			get	{ return m_bJawsOpen; }
		}

		//***************************************************************
		//* DoorOpen
		//***************************************************************
		public bool DoorOpen
		{
			set	{ m_bDoorOpen = value; return; }
			get	{ return m_bDoorOpen; }
		}

		//***************************************************************
		//* BrushFootOpen
		//***************************************************************
		public bool BrushFootOpen
		{
			set	{ m_bBrushFootOpen = value; return; }
			get	{ return m_bBrushFootOpen; }
		}

		//***************************************************************
		//* T1ToSensorXOffset
		//***************************************************************
		public double T1ToSensorXOffset
		{
			set	{ m_dT1ToSensorXOffset = value; return; }
			get	{ return m_dT1ToSensorXOffset; }
		}

		//***************************************************************
		//* T1ToSensorYOffset
		//***************************************************************
		public double T1ToSensorYOffset
		{
			set	{ m_dT1ToSensorYOffset = value; return; }
			get	{ return m_dT1ToSensorYOffset; }
		}

		//***************************************************************
		//* T1ToSensorZOffset
		//***************************************************************
		public double T1ToSensorZOffset
		{
			set	{ m_dT1ToSensorZOffset = value; return; }
			get	{ return m_dT1ToSensorZOffset; }
		}

		//***************************************************************
		//* ToolSpacing
		//***************************************************************
		public double ToolSpacing
		{
			set	{ m_dToolSpacing = value; return; }
			get	{ return m_dToolSpacing; }
		}

		//***************************************************************
		//* ToolLoaded
		//***************************************************************
		public ushort ToolLoaded
		{
			set	{ m_uToolLoaded = value; return; }
			get	{ return m_uToolLoaded; }
		}

		//*****************************************************
		//* Timer
		//*****************************************************
		public void tmrReadCommPort_Tick(Object sender, EventArgs e)
		{
			try
			{
				// Bytes left from the previous tick are traced and dropped here; that frame was
				// already dispatched in the previous tick's catch, so the trace shows it one tick
				// late, and the display flag is raised.
				if (0 != m_nCount)
				{
					//
					//* Trace the ModBus Commands
					//
					TraceValue(m_byteData, m_nCount);

					//
					// Reset parameters for next request
					//
					m_byteData = new byte[256];
					m_byteData.Initialize();
					m_nCount = 0;

					//
					// Update Display
					//
					m_bUpdateDisplay = true;
				}

				// If Read returns -1 without throwing, the bytes stay buffered and are only traced
				// at the start of the next tick, never dispatched.
				while (m_Rs232ModBus.Read(1) != -1)
				{
					m_byteData[m_nCount] = m_Rs232ModBus.InputStream[0];
					m_nCount++;
				}


			}
			catch (System.Exception )
			{
				// Read throws once the line falls silent, so the request gathered in this tick is
				// complete: answer it.
				if (0 != m_nCount)
					ProcessAMCRequest(m_byteData, m_nCount);

				// The first tick after a trace that ends in this catch clears the flag and lets a
				// new exception escape the handler to the timer's caller.
				if(m_bUpdateDisplay == true)
				{
					m_bUpdateDisplay = false;

					throw new System.Exception();
				}
			}
		}

		//* Trace the ModBus Commands
		public void TraceValue(byte[] byteData, int nCount)
		{
			Trace.WriteLine(String.Format("[Count={0:X2}]", nCount));

			int i;

			for (i=0; i < nCount; i++)
			{
				Trace.Write(String.Format("[{0:X2}]", byteData[i]));
			}
			Trace.WriteLine("");
		}

		//* Trace the ModBus Commands
		public void TraceModBusValue(byte[] byteData, int nCount)
		{
			// Only function 16 frames are split. The request part is 7 header bytes, two bytes per
			// register and two further bytes: with a quantity of 2 that is 7 + 4 + 2 = 13, so
			// bytes 0 to 12 print as Request and the remainder as Response; a shorter buffer
			// prints nothing.
			if (nCount < 7 || nCount > byteData.Length)
				return;

			if (byteData[1] == 16)
			{
				int nTrailer;

				// The quantity is big-endian in bytes 4 and 5, high byte first.
				UInt16 uRegQty = (UInt16) (byteData[4] << 8);
				uRegQty = (UInt16) (byteData[5] + uRegQty);

				nTrailer = 7;

				if (nTrailer + 2 * uRegQty + 2 > nCount)
					return;

				UInt16[] uRegValues = new UInt16 [uRegQty];
				uRegValues.Initialize();

				int i = 0;
				if (0 < uRegQty)
				{
					do
					{
						uRegValues[i] = (UInt16) (byteData[nTrailer] << 8);
						nTrailer++;
						uRegValues[i] = (UInt16) (uRegValues[i] + byteData[nTrailer]);
						nTrailer++;

						i++;
					} while (i < uRegQty);
				}
				nTrailer += 2;

				Trace.WriteLine("Request");
				Trace.WriteLine(String.Format("[Count={0:X2}]", nCount));
				int k;
				for (k=0; k < nTrailer; k++)
				{
					Trace.Write(String.Format("[{0:X2}]", byteData[k]));
				}
				Trace.WriteLine("");

				Trace.WriteLine("Response");
				Trace.WriteLine(String.Format("[Count={0:X2}]", nCount));
				for (k=nTrailer; k < nCount; k++)
				{
					Trace.Write(String.Format("[{0:X2}]", byteData[k]));
				}
				Trace.WriteLine("");
			}
		}

		public void ProcessAMCRequest(byte[] byteData, int nCount)
		{
			// Byte 1 is the function code; codes other than 3 and 16 are ignored, and
			// CurrentRequest keeps its old text.
			int nFunction = byteData[1];

			switch (nFunction)
			{
			case 3 :
				ProcessRequestRead(byteData, nCount);
				m_strCurrentRequest = "Request Read";
				break;

			case 16 :
				ProcessRequestWrite(byteData, nCount);
				m_strCurrentRequest = "Request Write";
				break;
			}
		}

		public void ProcessRequestWrite(byte[] byteData, int nCount)
		{
			byte byteDeviceAddr;
			byte byteFuncCode;
			UInt16 uStartRegAddr;
			UInt16 uRegisterQty;
			byte byteCount;

			if (nCount < 7 || nCount > byteData.Length)
				return;

			//*************************
			//* Echo back the request
			//*************************
			Byte[] byteArRequestData = new Byte[6];
			byteArRequestData.Initialize();
			// The first six bytes (address, function, start register, quantity) are echoed as the
			// write acknowledgment before the rest of the frame is checked, so a frame rejected
			// below is still echoed.
			System.Array.Copy(byteData, 0, byteArRequestData, 0, 6);
			m_Rs232ModBus.WriteModBusBinCommand(byteArRequestData);

			int nTrailer = 0;
			byteDeviceAddr = byteData[0];
			byteFuncCode = byteData[1];

			uStartRegAddr = (UInt16) (byteData[2] << 8);
			uStartRegAddr = (UInt16) (byteData[3] + uStartRegAddr);
			uRegisterQty = (UInt16) (byteData[4] << 8);
			uRegisterQty = (UInt16) (byteData[5] + uRegisterQty);
			// The byte count is only traced; the length check below relies on the register
			// quantity instead.
			byteCount = byteData[6];
			
			nTrailer = 7;

			// Registers 0 and 1 are read unconditionally below, so at least two are required; for
			// 2 registers the frame needs 7 + 4 = 11 bytes. A rejected frame leaves the ready flag
			// and the reply registers unchanged.
			if (uRegisterQty < 2 || nTrailer + 2 * uRegisterQty > nCount)
				return;

			UInt16[] uRegValues = new UInt16 [uRegisterQty];
			uRegValues.Initialize();

			Trace.WriteLine(String.Format("[byteDeviceAddr={0:0}]",  byteDeviceAddr));
			Trace.WriteLine(String.Format("[byteFuncCode={0:0}]",  byteFuncCode));
			Trace.WriteLine(String.Format("[uStartRegAddr={0:0}]",  uStartRegAddr));
			Trace.WriteLine(String.Format("[uRegisterQty={0:0}]",  uRegisterQty));
			Trace.WriteLine(String.Format("[byteCount={0:0}]",  byteCount));

			int i = 0;
			if (0 < uRegisterQty)
			{
				do
				{
					// Each register value is big-endian, high byte first, starting at byte 7.
					uRegValues[i] = (UInt16) (byteData[nTrailer] << 8);
					nTrailer++;
					uRegValues[i] = (UInt16) (uRegValues[i] + byteData[nTrailer]);
					nTrailer++;

					i++;
				} while (i < uRegisterQty);
			}

			// Register 0 is kept as the operation and register 1 as the sequence, shown as "#5"
			// for 5. The handlers that follow key on the sequence, not the operation, and the AMC
			// step is passed 0xFFFF, so after any accepted write register 0 ends as 0xFFFF and the
			// ready flag is set for the next read.
			m_uOperation = uRegValues[0];
			m_uSequence = uRegValues[1];
			m_strSequence = String.Format("#{0}", m_uSequence);

				//* ModBus Operation
				ProcessModBusSubOperation(m_uSequence, uRegValues, uRegisterQty);
				
				//* AMC Instruction
				ProcessSetReadHoldingRegisters(0xFFFF, uRegValues, uRegisterQty);

				//* Process AMC Read Register Ready
				m_bReadRegistersReady = true;
			
		}

		/// <summary>
		/// Cases 0, 1 and 6 to 9 set a name and change a state flag (8 and 9 change the brush-foot
		/// flag); case 2 writes the engaged answer into the reply registers. Cases 3 to 5 do
		/// nothing, 10 to 13 only set a name, and unknown values leave the name as it was.
		/// </summary>
		public void ProcessModBusSubOperation(UInt16 uSubOperation, UInt16[] uRegValues, UInt16 uRegisterQty)
		{
			switch (uSubOperation)
			{
			case 0 :
				m_strSubOperationName = "ModBus Open Jaws";
				ModBusOpenJaws(uRegValues, uRegisterQty);
				break;
		
			case 1 :
                m_strSubOperationName = "ModBus Close Jaws";
				ModBusCloseJaws(uRegValues, uRegisterQty);
				break;
		
			case 2 :
                m_strSubOperationName = "ModBus Is Tool Engaged";
				ModBusIsToolEngaged(uRegValues, uRegisterQty);
				break;
		
			case 3:
				break;
			case 4:
				break;
			case 5:
				break;
		
			case 6 :
				m_strSubOperationName = "ModBus Open Door";
				ModBusOpenDoor(uRegValues, uRegisterQty);
				break;
		
			case 7 :
				m_strSubOperationName = "ModBus Close Door";
				ModBusCloseDoor(uRegValues, uRegisterQty);
				break;
		
			case 8 :
				m_strSubOperationName = "ModBus Open Door";
				ModBuOpenBrushFeet(uRegValues, uRegisterQty);
				break;
		
			case 9 :
				m_strSubOperationName = "ModBus Close Door";
				ModBuCloseBrushFeet(uRegValues, uRegisterQty);
				break;
		
			case 10 :
				m_strSubOperationName = "ModBus Store to Temp Memory";
				break;
		
			case 11 :
				m_strSubOperationName = "ModBus Store to Flash";
				break;
		
			case 12 :
				m_strSubOperationName = "ModBus Calculate Offset";
				break;
		
			case 13 :
				m_strSubOperationName = "ModBus No Operation";
				break;
			}
		}

		/// <summary>
		/// Each branch records a command text and lays out the reply registers for one AMC step;
		/// indices without a branch change nothing.
		/// </summary>
		public void ProcessSetReadHoldingRegisters(UInt16 uSubOperationIndex, UInt16[] uRegValues, UInt16 uRegisterQty)
		{
			switch (uSubOperationIndex)
			{
			case 11:
				m_strAMCCommand = "Request AMC Move to Sensor X";
				SetReadHoldingRegistersAMCSeekSensor(-1, 0, 0);
				break;
			case 12:
				m_strAMCCommand = "Request AMC Move to Sensor Y";
				SetReadHoldingRegistersAMCSeekSensor(0, 1, 0);
				break;
			case 13:
				break;
			case 14:
				break;
			case 15:
				break;
			case 16:
				break;
			case 17:
				break;
			case 18:
				break;
			case 19:
				break;
			case 20:
				break;
			case 21:
				m_strAMCCommand = "Request AMC Move to Position";
				SetReadHoldingRegistersAMCMoveToPosition(uRegValues, uRegisterQty);
				break;
			case 22:
				break;
			case 23:
				break;
			case 24:
				break;
			case 25:
				break;
			case 26:
				break;
			case 27:
				break;
			case 28:
				break;
			case 29:
				break;
			case 30:
				break;
			case 31:
				m_strAMCCommand = "Request AMC Display Message Manual Release Tool";
				SetReadHoldingRegistersAMCMessageManualReleaseTool(uRegValues, uRegisterQty);
				break;
			case 32:
				break;
			case 33:
				break;
			case 34:
				break;
			case 35:
				break;
			case 36:
				break;
			case 37:
				break;
			case 38:
				break;
			case 39:
				break;
			case 40:
				break;
			case 41:
				m_strAMCCommand = "Request AMC Display Message Move To Tool Holder";
				SetReadHoldingRegistersAMCMessageMoveToToolHolder(uRegValues, uRegisterQty);
				break;
			case 42:
			case 43:
			case 44:
			case 45:
			case 46:
			case 47:
			case 48:
			case 49:
			case 50:
			case 51:
			case 52:
			case 53:
			case 54:
			case 55:
			case 56:
			case 57:
			case 58:
			case 59:
			case 60:
				break;
			case 61:
				m_strAMCCommand = "Request AMC To Send Current Position";
				SetReadHoldingRegistersAMCGetPosition(uRegValues, uRegisterQty);
				break;
			case 62:
			case 63:
			case 64:
			case 65:
			case 66:
			case 67:
			case 68:
			case 69:
			case 70:
				break;
			case 71:
				m_strAMCCommand = "Request AMC To Set Next Sequence";
				SetReadHoldingRegistersAMCSetNextSequenc(uRegValues, uRegisterQty);
				break;
			case 72:
				m_strAMCCommand = "Request None";
				SetReadHoldingRegistersAMCNoRequest(uRegValues, uRegisterQty);
				break;

			case 0xFFFF:
				m_strAMCCommand = "Request AMC Operation Complete";
				SetReadHoldingRegistersAMCExit(uRegValues, uRegisterQty);
				break;
			}
		}

		public void ProcessRequestRead(byte[] byteData, int nCount)
		{
			// A pending write's registers are sent once; a read with none pending overwrites only
			// register 0 with 1, so the other 13 registers repeat their last values.
			bool bReadReady = true;
			byte byteDeviceAddr;

			byteDeviceAddr = byteData[0];

			if (m_bReadRegistersReady == bReadReady)
			{
				m_bReadRegistersReady = false;
			}
			else
			{
				m_usArReadRegisterValues[0] = 0x0001;	// No Request
			}
			// All 14 registers go back to the address taken from byte 0 of the request; the
			// requested start and quantity are not read.
			m_Rs232ModBus.ResponseReadFunction(byteDeviceAddr, m_usArReadRegisterValues, 14);
		}

		public void ModBusOpenJaws(UInt16[] uRegValues, UInt16 uRegisterQty)
		{
			m_bJawsOpen = true;
		}

		public void ModBusCloseJaws(UInt16[] uRegValues, UInt16 uRegisterQty)
		{
			m_bJawsOpen = false;
		}

		public void ModBusIsToolEngaged(UInt16[] uRegValues, UInt16 uRegisterQty)
		{
			// The engaged answer follows the jaw flag alone: closed jaws report 1 in register 1.
			m_usArReadRegisterValues[0] = 0xFFFF;

			if (m_bJawsOpen)
				m_usArReadRegisterValues[1] = 0x0000;
			else
				m_usArReadRegisterValues[1] = 0x0001;
		}


		public void ModBusOpenDoor(UInt16[] uRegValues, UInt16 uRegisterQty)
		{
			m_bDoorOpen = true;
		}

		public void ModBusCloseDoor(UInt16[] uRegValues, UInt16 uRegisterQty)
		{
			m_bDoorOpen = false;
		}

		public void ModBuOpenBrushFeet(UInt16[] uRegValues, UInt16 uRegisterQty)
		{
			m_bBrushFootOpen = true;
		}

		public void ModBuCloseBrushFeet(UInt16[] uRegValues, UInt16 uRegisterQty)
		{
			m_bBrushFootOpen = false;
		}

		public void ModBuStoreToTempMemory(UInt16[] uRegValues, UInt16 uRegisterQty)
		{
		}

		public void ModBuStoreToFlash(UInt16[] uRegValues, UInt16 uRegisterQty)
		{
		}

		public void ModBuCalculateOffset(UInt16[] uRegValues, UInt16 uRegisterQty)
		{
		}

		public void ModBuNoOperation(UInt16[] uRegValues, UInt16 uRegisterQty)
		{
		}



		public void SetReadHoldingRegistersAMCError(UInt16[] uRegValues, UInt16 uRegisterQty)
		{
			m_usArReadRegisterValues[0] = 0x0000;	// Error

		}

		public void SetReadHoldingRegistersAMCSeekSensor(short nX, short nY, short nZ)
		{
			m_usArReadRegisterValues[0] = 0x0003;	// Execute
			m_usArReadRegisterValues[1] = 0x0000;	// Seek Sensor Operation

			// Casting the short keeps its bit pattern, so -1 is stored as 0xFFFF.
			m_usArReadRegisterValues[2] = (ushort)nX;	// Seek Sensor Search Axis, X = -1
			m_usArReadRegisterValues[3] = (ushort)nY;	// Seek Sensor Search Axis, Y = 1
			m_usArReadRegisterValues[4] = (ushort)nZ;	// Seek Sensor Search Axis, Z = 0

		}

		/// <summary>
		/// Only registers 0 and 1 are set; registers 2 onward keep whatever the last reply left.
		/// </summary>
		public void SetReadHoldingRegistersAMCMoveToPosition(UInt16[] uRegValues, UInt16 uRegisterQty)
		{
			m_usArReadRegisterValues[0] = 0x0003;	// Execute
			m_usArReadRegisterValues[1] = 0x0001;	// Move To Position Operation
			
		}

		public void SetReadHoldingRegistersAMCMessageManualReleaseTool(UInt16[] uRegValues, UInt16 uRegisterQty)
		{
			// With no tool loaded, the registers are left as they were.
			if (m_uToolLoaded != 0)
			{
				m_usArReadRegisterValues[0] = 0x0005;	// Execute
				m_usArReadRegisterValues[1] = 0x0000;	// Message Operation

			
				int nIndex;
				nIndex = 2;
			
				int i;
				UInt16 uMessageChars;

				// The text is packed two characters per register, high byte first, from register
				// 2, and a zero register ends it. For tool 3, "Release Tool (3)" has 16
				// characters, filling registers 2 to 9 (the first is 0x5265), with the zero at 10;
				// an odd length leaves the last low byte 0.
				string strMessage = System.String.Format("Release Tool ({0})", m_uToolLoaded);
				uMessageChars = (UInt16) strMessage.Length;

				// The formatted text is at most 20 characters (five-digit tool number), reaching
				// register 11 with the zero at 12, inside the 14-register table.
				if (uMessageChars > 28)
				{
					uMessageChars = 28;
				}

				i=0;
				if (0 < uMessageChars)
				{
					do
					{
						UInt16 usMessageValue;
						usMessageValue = (UInt16) strMessage[i];

						m_usArReadRegisterValues[nIndex] = (UInt16) (usMessageValue << 8);

						if ((i+1) < uMessageChars)
						{
							usMessageValue = (UInt16) strMessage[i+1];
							m_usArReadRegisterValues[nIndex] = (UInt16) (m_usArReadRegisterValues[nIndex] + usMessageValue);
						}

						nIndex++;
						i+=2;
					} while (i < uMessageChars);
				}
				m_usArReadRegisterValues[nIndex] = 0x0000;
			}
		}

		public void SetReadHoldingRegistersAMCMessageMoveToToolHolder(UInt16[] uRegValues, UInt16 uRegisterQty)
		{
				m_usArReadRegisterValues[0] = 0x0005;	// Execute
		}

		public void SetReadHoldingRegistersAMCGetPosition(UInt16[] uRegValues, UInt16 uRegisterQty)
		{
				m_usArReadRegisterValues[0] = 0x0004;	// Get Position
		}

		public void SetReadHoldingRegistersAMCSetNextSequenc(UInt16[] uRegValues, UInt16 uRegisterQty)
		{
				m_usArReadRegisterValues[0] = 0x0002;	// No Error
		}

		public void SetReadHoldingRegistersAMCNoRequest(UInt16[] uRegValues, UInt16 uRegisterQty)
		{
				m_usArReadRegisterValues[0] = 0x0002;	// No Error
				m_usArReadRegisterValues[1] = 0x0001;	// No Request
		}

		//
		//* Exit
		//
		public void SetReadHoldingRegistersAMCExit(UInt16[] uRegValues, UInt16 uRegisterQty)
		{
			// Only register 0 is set; the rest of the reply repeats earlier values.
			m_usArReadRegisterValues[0] = 0xFFFF;
		}

	}
}
