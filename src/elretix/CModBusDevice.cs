/*
 * Assembles raw Modbus request frames and checks replies against the frames that were sent. Write
 * helpers end in WriteMultipleRegisters, which lays out the address, the function code, the start
 * register and count high byte first, the byte count and then the data. Read helpers end in
 * ReadMultipleRegisters with function 0x03. No checksum is added and nothing is transmitted, so
 * the caller frames and sends the bytes. Compare and CompareRegisterValue trace the received bytes
 * and match them against the header of the sent frame.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics;


namespace elretix
{
	public class CModBusDevice
	{
		public CModBusDevice ()
		{
		}
		
		public byte[] WriteMultipleRegisters (byte bDevAddr, byte bCmd, ushort uStartRegister, ushort uTotalReg, byte bTotalBytes, byte[] bData)
		{
			// Seven header bytes come before the data, so two data bytes give a 9-byte frame;
			// bTotalBytes is copied as given.
			byte[] buffer=new byte[bData.Length + 7];
			
			buffer[0] = bDevAddr;
            buffer[1] = bCmd;
            // Register numbers go high byte first: register 641 (0x0281) becomes 02 81.
            buffer[2] = (byte)(uStartRegister >> 8);
            buffer[3] = (byte)uStartRegister;
            buffer[4] = (byte)(uTotalReg >> 8);
            buffer[5] = (byte)uTotalReg;
            buffer[6] = bTotalBytes;
			
			// Copies every byte of bData after the header; a null bData throws at the Length read
			// above.
			for (int i=7; i < buffer.Length; i++)
				buffer[i] = bData[i-7];
				
			return buffer;
		}
		
        public byte[] Write(byte bDevAddr, ushort uStartRegister,
            ushort uTotalReg, byte bTotalBytes, byte[] bData)
        {
        	// 0x10 is the Modbus write-multiple-registers function code.
        	return WriteMultipleRegisters(bDevAddr, 0x10,
            	 uStartRegister, uTotalReg, 
            	 bTotalBytes, bData);
		}
		
        public byte[] WriteSingle(byte bDevAddr, ushort uRegister, ushort uValue)
        {
            byte[] data = new byte[2];
            // A value of 127 becomes data 00 7F, so SetControlWordMask(1) yields 01 10 02 80 00 01
            // 02 00 7F.
            data[0] = (byte)(uValue >> 8);
            data[1] = (byte)uValue;
        	return Write(bDevAddr, uRegister, 1, 2, data);
		}
		
        public byte[] WriteSingle(byte bDevAddr, ushort uRegister, byte[] bData)
        {
        	// Passes bData unchanged while declaring one register and two bytes, so the frame
        	// length follows bData.Length.
        	return Write(bDevAddr, uRegister, 1, 2, bData);
		}
		
        public byte[] ReadMultipleRegisters
            (byte bDevAddr, byte bCmd,
            ushort uStartRegister, ushort uTotalReg)
        {
            // A read request is a fixed 6-byte frame; ReadSingle(1, 1002) gives 01 03 03 EA 00 01.
            byte[] buffer = new byte[6];
            buffer[0] = bDevAddr;
            buffer[1] = bCmd;
            buffer[2] = (byte)(uStartRegister >> 8);
            buffer[3] = (byte)uStartRegister;
            buffer[4] = (byte)(uTotalReg >> 8);
            buffer[5] = (byte)uTotalReg;
            return buffer;
        }
        
        public byte[] Read(byte bDevAddr, ushort uStartRegister, ushort uTotalReg)
        {
            // 0x03 is the Modbus read-holding-registers function code.
            return ReadMultipleRegisters(bDevAddr, 0x03, uStartRegister, uTotalReg);
		}
		
        public byte[] ReadSingle(byte bDevAddr, ushort uStartRegister)
        {
        	return Read(bDevAddr, uStartRegister, 1);
		}
		
        [return: MarshalAs(UnmanagedType.U1)]
        public bool Compare(byte[] bCmdBuffer, byte[] bRecvBuffer, ushort nLength)
        {
            Trace.WriteLine(string.Format("****Count {0}", nLength));
            // Traces the first nLength received bytes as hex for diagnostics.
            if (nLength > 0)
            {
                int i = 0;
                do
                {
                    Trace.Write(string.Format("[{0:X2}]", bRecvBuffer[i]));
                    i++;
                }
                while (i < nLength);
            }
            Trace.WriteLine(string.Format("***Comparing {0}", nLength));
            // Compares the first six bytes and stops at the first difference; a write-multiple
            // reply echoes the address, function, start register and count, which make up those
            // six bytes. Both arrays need at least six bytes, or indexing throws.
            bool bMatch = true;
            int j = 0;
            do
            {
                Trace.Write(string.Format("[{0:X2}={1:X2}]", bCmdBuffer[j], bRecvBuffer[j]));
                if (bCmdBuffer[j] != bRecvBuffer[j])
                {
                    bMatch = false;
                    break;
                }
                j++;
            }
            while (j < 6);
            Trace.WriteLine(string.Format("***EndComparing {0}", nLength));
            return bMatch;
        }

        public int CompareRegisterValue(byte[] bCmdBuffer, byte[] bRecvBuffer, ushort uValue, ushort nLength)
        {
            Trace.WriteLine(string.Format("****Count {0}", nLength));
            if (nLength > 0)
            {
                int i = 0;
                do
                {
                    Trace.Write(string.Format("[{0:X2}]", bRecvBuffer[i]));
                    i++;
                }
                while (i < nLength);
            }

            Trace.WriteLine(string.Format("***Comparing {0}", nLength));
            // Only the address and the function code are compared, because byte 2 of a 0x03 reply
            // is a byte count, not the start register.
            bool bMatch = true;
            int j = 0;
            do
            {
                Trace.Write(string.Format("[{0:X2}={1:X2}]", bCmdBuffer[j], bRecvBuffer[j]));
                if (bCmdBuffer[j] != bRecvBuffer[j])
                {
                    bMatch = false;
                    break;
                }
                j++;
            }
            while (j < 2);
            Trace.WriteLine(string.Format("***EndComparing {0}", nLength));
            if (bMatch)
            {
                // Bytes 3 and 4 hold the first register value, high byte first; for uValue 1, the
                // reply 01 03 02 00 01 returns 1.
                if (bRecvBuffer[3] == (byte)(uValue >> 8) && bRecvBuffer[4] == (byte)uValue)
                {
                    return 1;
                }
                return 0;
            }
            // The result is 1 when the value matches, 0 when the header matches but the value
            // differs, and -1 when the address or function differ.
            return -1;
        }
		
        ~CModBusDevice()
        {
            GC.SuppressFinalize(this);
        }
	}
	
}
