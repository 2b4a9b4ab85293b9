/*
 * Holds one 3D move target with its tool, speed and device-register data, and measures it against
 * another move. Copy duplicates all sixteen fields, and the copy constructor relies on it.
 * GetLength gives the straight 3D distance, GetAngle the plan bearing, and GetAngleZ the tilt from
 * the Z axis.
 */
using System;

namespace synetec
{
	public class CPlotLineTo3D
	{
		public int m_nType;
		public int m_nFlags;
		public double m_lfX;
		public double m_lfY;
		public double m_lfZ;
		public int m_nMCodeType;
		public byte m_byteDeviceAddress;
		public ushort m_uRegisterAddress;
		public ushort m_uRegisterValue;
		public short m_nsTool;
		public short m_nsToolType;
		public short m_nsRPM;
		public double m_lfSpeed;
		public double m_lfVSpeed;
		public double m_lfRadius;
		public double m_lfLength;
		
		public CPlotLineTo3D(CPlotLineTo3D Line)
		{
			this.Copy(Line);
		}
		
		public CPlotLineTo3D()
		{
		}
		
		public void Copy(CPlotLineTo3D Move)
		{
			this.m_nType = Move.m_nType;
			this.m_nFlags = Move.m_nFlags;
			this.m_lfX = Move.m_lfX;
			this.m_lfY = Move.m_lfY;
			this.m_lfZ = Move.m_lfZ;
			this.m_nsTool = Move.m_nsTool;
			this.m_nsToolType = Move.m_nsToolType;
			this.m_nsRPM = Move.m_nsRPM;
			this.m_lfSpeed = Move.m_lfSpeed;
			this.m_lfVSpeed = Move.m_lfVSpeed;
			this.m_lfRadius = Move.m_lfRadius;
			this.m_lfLength = Move.m_lfLength;
			this.m_nMCodeType = Move.m_nMCodeType;
			this.m_byteDeviceAddress = Move.m_byteDeviceAddress;
			this.m_uRegisterAddress = Move.m_uRegisterAddress;
			this.m_uRegisterValue = Move.m_uRegisterValue;
		}

		/// <summary>
		/// Squares each axis difference, so swapping the two moves gives the same result.
		/// </summary>
		public double GetLength(CPlotLineTo3D Move)
		{
			return System.Math.Sqrt((this.m_lfZ - Move.m_lfZ) * (this.m_lfZ - Move.m_lfZ) + (this.m_lfY - Move.m_lfY) * (this.m_lfY - Move.m_lfY) + (this.m_lfX - Move.m_lfX) * (this.m_lfX - Move.m_lfX));
		}

		/// <summary>
		/// X is passed to Atan2 before Y, so the angle is measured from +Y toward +X, pointing from
		/// Move to this one: dx 1, dy 0 gives π/2.
		/// </summary>
		public double GetAngle(CPlotLineTo3D Move)
		{
			double lfDeltaY;
			double lfDeltaX = this.m_lfX - Move.m_lfX;
			lfDeltaY = this.m_lfY - Move.m_lfY;
			return System.Math.Atan2(lfDeltaX, lfDeltaY);
		}
		
		public double GetAngleZ(CPlotLineTo3D Move)
		{
			double result;
			
			double lfDeltaZ = this.m_lfZ - Move.m_lfZ;
			double lfPlanDistance = System.Math.Sqrt((this.m_lfY - Move.m_lfY) * (this.m_lfY - Move.m_lfY) + (this.m_lfX - Move.m_lfX) * (this.m_lfX - Move.m_lfX));
			result = 0d;
			// A move with no Z change returns 0, not π/2, so it reads the same as a straight rise
			// along +Z.
			if (lfDeltaZ != 0d)
			{
				// A horizontal distance of 5 and a Z difference of 5 give Atan2(5, 5) = π/4.
				result = System.Math.Atan2(lfPlanDistance, lfDeltaZ);
			}
			
			return result;
		}
	}
	
}
