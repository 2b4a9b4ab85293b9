using System;
using elretix;

namespace garnobex
{
	/// <summary>
	/// ModBus RTU on the serial line: function 0x10 writes and 0x03 reads holding registers from
	/// register 0 up. Every frame ends with its CRC-16/ModBus (polynomial 0xA001, start 0xFFFF),
	/// low byte first.
	/// </summary>
	public class Rs232_MODBUS : Rs232
	{
		public Rs232_MODBUS()
		{
		}

		/// <summary>
		/// Closes any open port first, then opens at 19200 baud, 8 data bits, no parity, 1 stop
		/// bit, with a 4096-byte buffer.
		/// </summary>
		public void OpenModBus(int nPort)
		{
			this.Close();
			this.Open(nPort, 19200, 8, Rs232.DataParity.Parity_None, Rs232.DataStopBit.StopBit_1, 4096);
		}

		public ushort GetCRC(byte[] Buffer, int nBytes)
		{
			ushort uCRC = 0xFFFF;
			for (int i = 0; i < nBytes; i++)
			{
				uCRC ^= Buffer[i];
				for (int j = 0; j < 8; j++)
					uCRC = (ushort)((uCRC & 1) != 0 ? (uCRC >> 1) ^ 0xA001 : uCRC >> 1);
			}
			return uCRC;
		}

		/// <summary>
		/// Writes the frame with its CRC added.
		/// </summary>
		public void WriteModBusBinCommand(byte[] Buffer)
		{
			byte[] tempBuffer = new byte[Buffer.Length + 2];
			Array.Copy(Buffer, tempBuffer, Buffer.Length);
			ushort uCRC = GetCRC(Buffer, Buffer.Length);
			tempBuffer[Buffer.Length] = (byte)uCRC;
			tempBuffer[Buffer.Length + 1] = (byte)(uCRC >> 8);
			Write(tempBuffer);
		}

		/// <summary>
		/// Sends the request with its CRC and gathers the reply into Response until the line falls
		/// silent; returns the number of bytes received (0 when nothing came back).
		/// </summary>
		public int ModBusBinCommand(byte[] Request, byte[] Response)
		{
			int nCount = 0;
			ClearInputBuffer();
			WriteModBusBinCommand(Request);
			try
			{
				while (nCount < Response.Length)
				{
					Read(1);
					Response[nCount] = InputStream[0];
					nCount++;
				}
			}
			catch (Exception)
			{
			}
			return nCount;
		}

		/// <summary>
		/// Function 0x10 frame that writes the first nRegisters values from register 0; no CRC.
		/// </summary>
		public byte[] RequestWriteFunction(byte bDevAddr, ushort[] uRegValues, int nRegisters)
		{
			return new CModBusDevice().Write(bDevAddr, 0, (ushort)nRegisters, (byte)(2 * nRegisters),
				GetRegisterBytes(uRegValues, nRegisters));
		}

		/// <summary>
		/// Function 0x03 frame that reads nRegisters from register 0; no CRC.
		/// </summary>
		public byte[] RequestReadFunction(byte bDevAddr, int nRegisters)
		{
			return new CModBusDevice().Read(bDevAddr, 0, (ushort)nRegisters);
		}

		/// <summary>
		/// The slave's reply to a read: address, 0x03, byte count, then the registers high byte
		/// first; it is written with its CRC.
		/// </summary>
		public void ResponseReadFunction(byte bDevAddr, ushort[] uRegValues, int nRegisters)
		{
			byte[] data = GetRegisterBytes(uRegValues, nRegisters);
			byte[] buffer = new byte[3 + data.Length];
			buffer[0] = bDevAddr;
			buffer[1] = 0x03;
			buffer[2] = (byte)data.Length;
			Array.Copy(data, 0, buffer, 3, data.Length);
			WriteModBusBinCommand(buffer);
		}

		byte[] GetRegisterBytes(ushort[] uRegValues, int nRegisters)
		{
			byte[] data = new byte[2 * nRegisters];
			for (int i = 0; i < nRegisters; i++)
			{
				data[2 * i] = (byte)(uRegValues[i] >> 8);
				data[2 * i + 1] = (byte)uRegValues[i];
			}
			return data;
		}
	}
}
