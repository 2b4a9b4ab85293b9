using System;
using System.IO.Ports;

namespace garnobex
{
	/// <summary>
	/// Serial line shared by Rs232_AMC, Rs232_MODBUS and Rs232Subconsole. Port n is "COM" + n.
	/// </summary>
	public class Rs232
	{
		public enum DataParity
		{
			Parity_None,
			Parity_Odd,
			Parity_Even,
			Parity_Mark,
			Parity_Space
		}

		public enum DataStopBit
		{
			StopBit_1,
			StopBit_2
		}

		SerialPort m_Port;
		byte[] m_InputStream;

		public Rs232()
		{
			m_InputStream = new byte[0];
		}

		/// <summary>
		/// What the last Read received.
		/// </summary>
		public byte[] InputStream
		{
			get { return m_InputStream; }
		}

		public void Open(int nPort, int nBaudRate, int nDataBits, DataParity Parity, DataStopBit StopBit, int nBufferSize)
		{
			SerialPort port = new SerialPort("COM" + nPort, nBaudRate, (Parity)Parity, nDataBits,
				StopBit == DataStopBit.StopBit_2 ? StopBits.Two : StopBits.One);
			port.ReadBufferSize = nBufferSize;
			port.WriteBufferSize = nBufferSize;
			port.ReadTimeout = 300;
			port.WriteTimeout = 3000;
			port.Open();
			m_Port = port;
		}

		public void Close()
		{
			if (m_Port != null)
			{
				m_Port.Close();
				m_Port = null;
			}
		}

		public void Write(string Buffer)
		{
			byte[] bytes = new byte[Buffer.Length];
			for (int i = 0; i < Buffer.Length; i++)
				bytes[i] = (byte)Buffer[i];
			Write(bytes);
		}

		public void Write(byte[] Buffer)
		{
			m_Port.Write(Buffer, 0, Buffer.Length);
		}

		/// <summary>
		/// Reads n bytes into InputStream. Throws when they do not all arrive within the timeout,
		/// or when the line has closed (the port then reads no bytes at once).
		/// </summary>
		public int Read(int nBytes)
		{
			byte[] bytes = new byte[nBytes];
			int nRead = 0;
			while (nRead < nBytes)
			{
				int nGot = m_Port.Read(bytes, nRead, nBytes - nRead);
				if (nGot == 0)
					throw new System.IO.IOException("The line has closed");
				nRead += nGot;
			}
			m_InputStream = bytes;
			return nRead;
		}

		public void ClearInputBuffer()
		{
			if (m_Port != null)
				m_Port.DiscardInBuffer();
		}
	}
}
