//	This file is based on CPathPlan.cpp

using System;

namespace synetec
{
	/// <summary>
	/// This corresponds to CPathPlan.h and CPathPlan.cpp.
	/// </summary>
	public partial class CPathPlan
	{
		//	This is based on CPathPlan::m_nsRPM, used to do RPM.
		public short m_nsRPM;
		//	This is based on CPathPlan::m_lfSpeed; in CNC: F speed.
		public double m_lfSpeed;
		//	This is based on CPathPlan::m_lfX, used to show where X will start to go.
		public double m_lfX;
		//	This is based on CPathPlan::m_lfY, used to show where Y will start to go.
		public double m_lfY;
		//	This is based on CPathPlan::m_lfZ, used to show where Z will start to go.
		public double m_lfZ;
		//	This is based on CPathPlan::m_lfCenterX, used to show the center following X.
		public double m_lfCenterX;
		//	This is based on CPathPlan::m_lfCenterY, used to show the center following Y.
		public double m_lfCenterY;
		//	This is based on CPathPlan::m_lfCenterZ, used to show the center following Z.
		public double m_lfCenterZ;

		/// <summary>
		/// This holds the speed, position and centre values for a path plan. Each property reads
		/// and writes the matching public field, so both routes share the same storage and either
		/// may be used.
		/// </summary>
		public CPathPlan()
		{
		}
		//	Accesses CPathPlan's variables; m_nsRPM.
		public short RPM
		{
			get
			{
				return m_nsRPM;
			}
			set
			{
				m_nsRPM = value;
			}
		}
		//	Accesses CPathPlan's variables; m_lfSpeed.
		public double lfSpeed
		{
			get
			{
				return m_lfSpeed;
			}
			set
			{
				m_lfSpeed = value;
			}
		}
		//	Accesses CPathPlan's variables; m_lfX.
		public double lfX
		{
			get
			{
				return m_lfX;
			}
			set
			{
				m_lfX = value;
			}
		}
		//	Accesses CPathPlan's variables; m_lfY.
		public double lfY
		{
			get
			{
				return m_lfY;
			}
			set
			{
				m_lfY = value;
			}
		}
		//	Accesses CPathPlan's variables; m_lfZ.
		public double lfZ
		{
			get
			{
				return m_lfZ;
			}
			set
			{
				m_lfZ = value;
			}
		}
		//	Accesses CPathPlan's variables; m_lfCenterX.
		public double lfCenterX
		{
			get
			{
				return m_lfCenterX;
			}
			set
			{
				m_lfCenterX = value;
			}
		}
		//	Accesses CPathPlan's variables; m_lfCenterY.
		public double lfCenterY
		{
			get
			{
				return m_lfCenterY;
			}
			set
			{
				m_lfCenterY = value;
			}
		}
		//	Accesses CPathPlan's variables; m_lfCenterZ.
		public double lfCenterZ
		{
			get
			{
				return m_lfCenterZ;
			}
			set
			{
				m_lfCenterZ = value;
			}
		}
		public void __dtor()
		{
			GC.SuppressFinalize(this);
		}
	}
}
