/*
 * Builds Modbus request frames for an inverter by passing fixed register numbers to the inherited
 * read and write frame builders. Each method only returns the frame bytes and sends nothing. The
 * control word is spread over registers 640 (mask, always written as 127), 641 (command bits) and
 * 642.
 */
using System;

namespace elretix
{
	public class CInverter:CModBusDevice
	{
		/// <summary>
		/// Bits of the 7-bit control word (register 641, masked by 127 in register 640).
		/// </summary>
		public enum enOutputCommands
		{
			/// <summary>
			/// Values are single bits, so commands can be ORed into one control word; for example,
			/// enable | forward = 3.
			/// </summary>
			enable = 1,
			forward = 2,
			reverse = 4,
			stop = 8
		}

		public CInverter ()
		{
		}
		
        public byte[] SetControlWordMask(byte bDevAddr)
        {
            return this.WriteSingle(bDevAddr, 640, 127);
        }
		
        public byte[] SetControlWord(byte bDevAddr, ushort uValue)
        {
            return this.WriteSingle(bDevAddr, 641, uValue);
        }
		
        public byte[] SetControlWordEnable(byte bDevAddr, ushort uValue)
        {
            //P1_Cmd_Output_enable
            return this.WriteSingle(bDevAddr, 642, uValue);
        }
		
        /// <summary>
        /// WriteSingle splits the value high byte first, so 500 is sent as data 01 F4.
        /// </summary>
        public byte[] SetMaximumSpeedClamp(byte bDevAddr, ushort uValue)
        {
            //MaxFrequency
            return this.WriteSingle(bDevAddr, 105, uValue);
        }

        public byte[] SetMinimumSpeedClamp(byte bDevAddr, ushort uValue)
        {
            //MinFrequency
            return this.WriteSingle(bDevAddr, 106, uValue);
        }

        /// <summary>
        /// Builds a one-register function 0x03 read; the caller parses the reply, for example with
        /// CompareRegisterValue.
        /// </summary>
        public byte[] ReadAtZeroSpeedIndicator(byte bDevAddr)
        {
           return this.ReadSingle(bDevAddr, 1002);
        }
		
        public byte[] ReadAtSpeedIndicator(byte bDevAddr)
        {
           return this.ReadSingle(bDevAddr, 1005);
        }
		
		~CInverter()
        {
            System.GC.SuppressFinalize(this);
        }
	}
}
