//	This *.cs file is based on CPlotMoveTo3D.h and CPlotMoveTo3D.cpp

using System;
using System.Collections;

namespace synetec
{
	/// <summary>
	/// This corresponds to the base class CPlotMoveTo3D.
	/// </summary>
	public partial class CPlotMoveTo3D
	{
		//	This is based on CPlotMoveTo3D::MINIMUM_ARC_SEGMENT_ANGLE's value.
		private static double MINIMUM_ARC_SEGMENT_ANGLE = 0.000012;
		//	This is based on CPlotMoveTo3D::MACHINE_TOLERANCE's value;
		private static double MACHINE_TOLERANCE = 0.002;

		//	This is based on CPlotMoveTo3D::m_nArcCenterMode; initialized to 1.
		private int m_nArcCenterMode;
		//	This is based on CPlotMoveTo3D::m_bTestArcsNow
		private bool m_bTestArcsNow;
	
		//	This is based on CPlotMoveTo3D::m_lfArcTolerance; initialized to 0.001.
		private double m_lfArcTolerance;

		//	Originally in Header file.
		public int m_nType;//	per Enum
		public int m_nFlags;//	per Enum
		public int m_nLine;
		public short m_nsTool;
		public short m_nsToolType;
		public short m_nsRPM;
		public double m_lfSpeed;
		public double m_lfVSpeed;
		public double m_lfX;
		public double m_lfY;
		public double m_lfZ;
		public double m_lfA;
		public double m_lfB;
		public double m_lfC;
		public double m_lfCenterX;
		public double m_lfCenterY;
		public double m_lfCenterZ;
		public double m_lfNormalX;
		public double m_lfNormalY;
		public double m_lfNormalZ;
		public double m_lfRadius;
		public double m_lfLength;
		public double m_lfCx;
		public double m_lfCy;
		public double m_lfCz;
		public double m_lfAngle;
		//	for CPlotDrillTap
		public bool m_bFirstHole;
		public double m_lfDrillRapidZ;
		public double m_lfDrillClearZ;
		//	for CPlotSubProgram
		public string m_strSubProgram;
		public int m_nRepeats;
		//	for CPlotMCode
		public int m_nMCodeType;
		public byte m_byteDeviceAddress;
		public ushort m_uRegisterAddress;
		public ushort m_uRegisterValue;

		/// <summary>
		/// This is the copy constructor that initializes the default values and copies the values in Move, this corresponds to CPlotMoveTo3D::CPlotMoveTo3D.
		/// </summary>
		/// <param name="Move"></param>
		public CPlotMoveTo3D ( CPlotMoveTo3D Move )
		{
			// Defaults are set before copying because Copy does not carry the arc-centre mode, the
			// test switch or the tolerance.
			InitDefault();
			Copy(Move);
		}//	This is the end of CPlotMoveTo3D::CPlotMoveTo3D constructor.

		public CPlotMoveTo3D ( )
		{
			InitDefault();
		}

		/// <summary>
		/// This sets up the default values, this corresponds to CPlotMoveTo3D::InitDefault.
		/// </summary>
		public void InitDefault()
		{
			m_nArcCenterMode = 1;
			m_bTestArcsNow = false;
			m_lfArcTolerance = 0.001;
		}//	This is the end of CPlotMoveTo3D::InitDefault.

		/// <summary>
		/// This is the method that copies the field values of the input object to this object, this corresponds to CPlotMoveTo3D::Copy.
		/// </summary>
		/// <param name="Move">this is the input object whose values will be copied to this object</param>
		public void Copy( CPlotMoveTo3D Move)
		{
			// m_lfLength and m_lfCx/Cy/Cz are not copied; they are results that ArcMoveToLines3D
			// fills in.
			m_nType=Move.m_nType;
			m_nFlags=Move.m_nFlags;
			m_nLine=Move.m_nLine;
			m_nsTool=Move.m_nsTool;
			m_nsToolType=Move.m_nsToolType;
			m_nsRPM=Move.m_nsRPM;
			m_lfSpeed=Move.m_lfSpeed;
			m_lfVSpeed=Move.m_lfVSpeed;
			m_lfX=Move.m_lfX;
			m_lfY=Move.m_lfY;
			m_lfZ=Move.m_lfZ;
			m_lfA=Move.m_lfA;
			m_lfB=Move.m_lfB;
			m_lfC=Move.m_lfC;
			m_lfCenterX=Move.m_lfCenterX;
			m_lfCenterY=Move.m_lfCenterY;
			m_lfCenterZ=Move.m_lfCenterZ;
			m_lfNormalX=Move.m_lfNormalX;
			m_lfNormalY=Move.m_lfNormalY;
			m_lfNormalZ=Move.m_lfNormalZ;
			m_lfRadius=Move.m_lfRadius;
			m_lfAngle=Move.m_lfAngle;
			m_bFirstHole=Move.m_bFirstHole;
			m_lfDrillRapidZ=Move.m_lfDrillRapidZ;
			m_lfDrillClearZ=Move.m_lfDrillClearZ;
			// The subprogram name gets its own string instance, and null stays null.
			m_strSubProgram=Move.m_strSubProgram == null ? null : string.Copy( Move.m_strSubProgram );
			m_nRepeats=Move.m_nRepeats;
			m_nMCodeType=Move.m_nMCodeType;
			m_byteDeviceAddress=Move.m_byteDeviceAddress;
			m_uRegisterAddress=Move.m_uRegisterAddress;
			m_uRegisterValue=Move.m_uRegisterValue;
		}//	This is the end of CPlotMoveTo3D::Copy.

		/// <summary>
		/// This method copies the fields of this used for tooling and copies them to the input object, this corresponds to CPlotMoveTo3D::CopyToolingInfo
		/// </summary>
		/// <param name="Line">The CPlotLineTo3D whose fields will be copied to from this CPlotMoveTo3D</param>
		public void CopyToolingInfo(CPlotLineTo3D Line)
		{
			// Only tooling and feed fields are written. The target position is left for the caller
			// or LinearMoveToLine3D to set.
			Line.m_nType = m_nType;
			Line.m_nFlags = m_nFlags;
			Line.m_nsTool = m_nsTool;
			Line.m_nsToolType = m_nsToolType;
			Line.m_nsRPM = m_nsRPM;
			Line.m_lfSpeed = m_lfSpeed;
			Line.m_lfVSpeed = m_lfVSpeed;
		}//	This is the end of CPlotMoveTo3D::CopyToolingInfo.

		/// <summary>
		/// This method copies the values of the fields to be used for MCode to the input CPlotLineTo3D object, this corresponds to CPlotMoveTo3D::MCodeToLine.
		/// </summary>
		/// <param name="Line">This is the input CPlotLineTo3D whose fields will have values assigned</param>
		public void MCodeToLine( CPlotLineTo3D Line )
		{
			Line.m_nType = m_nType;
			Line.m_nFlags = m_nFlags;
			Line.m_nsTool = m_nsTool;
			Line.m_nMCodeType = m_nMCodeType;
			Line.m_byteDeviceAddress = m_byteDeviceAddress;
			Line.m_uRegisterAddress = m_uRegisterAddress;
			Line.m_uRegisterValue = m_uRegisterValue;
		}//	This is the end of CPlotMoveTo3D::MCodeToLine.

		/// <summary>
		/// This method converts this to a line object, used when the tool moves in a straight line, this corresponds to CPlotMoveTo3D::LinearMoveToLine3D.
		/// </summary>
		/// <param name="Line">This is the CPlotLineTo3D object to be copied to</param>
		public void LinearMoveToLine3D(CPlotLineTo3D Line)
		{
			CopyToolingInfo(Line);

			// In absolute mode the flagged axes take this move's coordinates. In incremental mode
			// they are added to the line's current values. Axes without a keep flag are left
			// unchanged in both modes.
			if ( (m_nFlags & (int)MoveFlags.moveIncremental) == 0 )
			{
				if ( (m_nFlags & (int)MoveFlags.moveKeepX) != 0 )
					Line.m_lfX = m_lfX;
				if ( (m_nFlags & (int)MoveFlags.moveKeepY) != 0 )
					Line.m_lfY = m_lfY;
				if ( (m_nFlags & (int)MoveFlags.moveKeepZ) != 0 )
					Line.m_lfZ = m_lfZ;
			}
			else
			{
				if ( (m_nFlags & (int)MoveFlags.moveKeepX) != 0 )
					Line.m_lfX = Line.m_lfX + m_lfX;
				if ( (m_nFlags & (int)MoveFlags.moveKeepY) != 0 )
					Line.m_lfY = Line.m_lfY + m_lfY;
				if ( (m_nFlags & (int)MoveFlags.moveKeepZ) != 0 )
					Line.m_lfZ = Line.m_lfZ + m_lfZ;
			}
		}//	This is the end of CPlotMoveTo3D::LinearMoveToLine3D.

		/// <summary>
		/// This method forms an arc with this and breaks it into line segments for the tool to follow, this corresponds to CPlotMoveTo3D::ArcMoveToLines3D.
		/// </summary>
		/// <param name="Start">This is the starting CPlotLineTo3D object</param>
		/// <param name="arLines">This is the array containing all things in the coordinates list</param>
		/// <param name="AMC">This is the object containing the AMC controller supporting machine</param>
		/// <param name="CentAccel">This is the object containing CNCCentripetalAccelerationInformation</param>
		public void ArcMoveToLines3D(CPlotLineTo3D Start, ArrayList arLines, garnobex.Rs232_AMC AMC, galtarex.CCentAccel CentAccel)
		{
			// MACHINE_TOLERANCE is static, so this call overwrites the chord tolerance for every
			// CPlotMoveTo3D with the controller's arc error, and all later arcs use that value.
			MACHINE_TOLERANCE = AMC.dArcError;

			CPlotLineTo3D Circle, EndArc;
			CPlotLineTo3D Temp=new CPlotLineTo3D();
			// EndArc starts as a copy of Start so that any axis without a keep flag stays at the
			// start value once LinearMoveToLine3D has applied the programmed axes.
			EndArc=new CPlotLineTo3D(Start);
			Circle=new CPlotLineTo3D();

			CopyToolingInfo(Temp);
			LinearMoveToLine3D(EndArc);

			double lfDot;

			// This is the end-minus-start displacement along the arc normal, i.e. the helical
			// rise. It is later split evenly across the segments.
			lfDot = (EndArc.m_lfZ - Start.m_lfZ) * m_lfNormalZ + (EndArc.m_lfY - Start.m_lfY) * m_lfNormalY + (EndArc.m_lfX - Start.m_lfX) * m_lfNormalX;

			double lfAngle;
			double lfX, lfY, lfZ;
			uint dwSegments;
			double lfInvSegments;
			double lfAlpha, lfBeta, lfR;
			double lfTemp;
			double lfInvLength;
			uint dwSegment;
			double lfSegment;
			double lfFeedRate;
			double lfCoord;

			double lfInvDistance, lfTempRadius,
				lfTempA, lfTempB, lfTempC, lfTempD, lfTempX, lfTempY, lfTempZ;

			CPlotLineTo3D TempArc, PrevArc, TempLine, PrevLine;

			// Flag bits 3, 4 and 5 choose which of the X, Y and Z centre offsets apply in delta
			// mode. An axis with its bit clear takes the reference point's coordinate unchanged.
			int nCenterOffsetX = (m_nFlags >> 3) & 0x01;
			int nCenterOffsetY = (m_nFlags >> 4) & 0x01;
			int nCenterOffsetZ = (m_nFlags >> 5) & 0x01;

			// Mode 0 takes the centre as absolute coordinates and derives the radius from the
			// start point, overwriting any programmed radius.
			if (m_nArcCenterMode == 0)
			{
				Circle.m_lfX = m_lfCenterX;
				Circle.m_lfY = m_lfCenterY;
				Circle.m_lfZ = m_lfCenterZ;

				m_lfRadius = Math.Sqrt((Circle.m_lfZ - Start.m_lfZ) * (Circle.m_lfZ - Start.m_lfZ) +
					(Circle.m_lfY - Start.m_lfY) * (Circle.m_lfY - Start.m_lfY) +
					(Circle.m_lfX - Start.m_lfX) * (Circle.m_lfX - Start.m_lfX));

				if (m_bTestArcsNow && ((m_nFlags & (int)MoveFlags.moveCircleChecked) == 0) )
				{
					Temp.m_lfX = m_lfNormalX * lfDot + Circle.m_lfX;
					Temp.m_lfY = m_lfNormalY * lfDot + Circle.m_lfY;
					Temp.m_lfZ = m_lfNormalZ * lfDot + Circle.m_lfZ;

					lfTemp = Math.Sqrt((Temp.m_lfZ - EndArc.m_lfZ) * (Temp.m_lfZ - EndArc.m_lfZ) +
						(Temp.m_lfY - EndArc.m_lfY) * (Temp.m_lfY - EndArc.m_lfY) +
						(Temp.m_lfX - EndArc.m_lfX) * (Temp.m_lfX - EndArc.m_lfX));

					if (Math.Abs(m_lfRadius - lfTemp) > m_lfArcTolerance)
					{

					}

					// Setting this flag makes the radius test run at most once per move, even if
					// the arc is expanded again.
					m_nFlags |= (int)MoveFlags.moveCircleChecked;
				}
			}
			else if (m_nArcCenterMode == 1)
			{
				// In mode 1 with moveDelta, the centre offsets are measured from the start point.
				if ((m_nFlags & (int)MoveFlags.moveDelta) != 0)
				{
					if (nCenterOffsetX != 0)
					{
						lfX = Start.m_lfX + m_lfCenterX;
					}
					else
					{
						lfX = Start.m_lfX;
					}

					Circle.m_lfX = lfX;
					if (nCenterOffsetY != 0)
					{
						lfY = Start.m_lfY + m_lfCenterY;
					}
					else
					{
						lfY = Start.m_lfY;
					}

					Circle.m_lfY = lfY;
					if (nCenterOffsetZ != 0)
					{
						lfZ = Start.m_lfZ + m_lfCenterZ;
					}
					else
					{
						lfZ = Start.m_lfZ;
					}

					Circle.m_lfZ = lfZ;

					m_lfRadius = Math.Sqrt((Circle.m_lfZ - Start.m_lfZ) * (Circle.m_lfZ - Start.m_lfZ) +
						(Circle.m_lfY - Start.m_lfY) * (Circle.m_lfY - Start.m_lfY) +
						(Circle.m_lfX - Start.m_lfX) * (Circle.m_lfX - Start.m_lfX));

					if (m_bTestArcsNow && ((m_nFlags & (int)MoveFlags.moveCircleChecked) == 0))
					{
						Temp.m_lfX = m_lfNormalX * lfDot + Circle.m_lfX;
						Temp.m_lfY = m_lfNormalY * lfDot + Circle.m_lfY;
						Temp.m_lfZ = m_lfNormalZ * lfDot + Circle.m_lfZ;

						lfTemp = Math.Sqrt((Temp.m_lfZ - EndArc.m_lfZ) * (Temp.m_lfZ - EndArc.m_lfZ) +
							(Temp.m_lfY - EndArc.m_lfY) * (Temp.m_lfY - EndArc.m_lfY) +
							(Temp.m_lfX - EndArc.m_lfX) * (Temp.m_lfX - EndArc.m_lfX));

						if (Math.Abs(m_lfRadius - lfTemp) > m_lfArcTolerance)
						{

						}

						m_nFlags |= (int)MoveFlags.moveCircleChecked;
					}

				}
				else
				{
					// Without moveDelta the centre is derived from the programmed radius. The end
					// point is first pulled back into the start's plane by removing its component
					// along the normal.
					lfX = EndArc.m_lfX;
					lfY = EndArc.m_lfY;
					lfZ = EndArc.m_lfZ;

					if (Math.Abs(lfDot) > MACHINE_TOLERANCE)
					{
						lfX -= m_lfNormalX * lfDot;
						lfY -= m_lfNormalY * lfDot;
						lfZ -= m_lfNormalZ * lfDot;
					}

					lfX -= Start.m_lfX;
					lfY -= Start.m_lfY;
					lfZ -= Start.m_lfZ;

					lfTemp = Math.Sqrt(lfZ * lfZ + lfY * lfY + lfX * lfX);
					// When the start and end coincide within tolerance, the arc is a full circle.
					// The centre becomes the start point and the start is pushed one radius along
					// an in-plane axis chosen by the normal, with CW and CCW going opposite ways.
					if (lfTemp < MACHINE_TOLERANCE)
					{
						if (m_nType == (int)MoveType.CNCMOVE_ARCCW)
							lfAlpha = -1.0;
						else
							lfAlpha = 1.0;

						Circle = new CPlotLineTo3D(Start);

						if (Math.Abs(m_lfNormalZ) == 1.0)
						{
							Start.m_lfY  += m_lfRadius * lfAlpha;
						}
						else if (Math.Abs(m_lfNormalX) == 1.0)
						{
							Start.m_lfZ  += m_lfRadius * lfAlpha;
						}
						else
						{
							Start.m_lfX  += m_lfRadius * lfAlpha;
						}
					} //	if (lfTemp < MACHINE_TOLERANCE)
					else
					{
						// The chord is normalised to a unit direction, and lfTemp is then halved
						// to the half-chord length.
						lfInvDistance = 1.0 / lfTemp;

						lfX = lfInvDistance * lfX;
						lfY = lfInvDistance * lfY;
						lfZ = lfInvDistance * lfZ;

						lfTemp *= 0.5;
						// If half the chord is longer than the radius plus tolerance, no circle
						// fits. A single straight line to the end is emitted instead. Example:
						// chord 10 and radius 4 give 5 > 4.002, so a line is emitted.
						if (lfTemp > m_lfRadius + MACHINE_TOLERANCE)
						{
							TempArc = new CPlotLineTo3D(EndArc);
							arLines.Add(TempArc);
							return;
						}
						else
						{
							// The cross product of the normal and the chord direction is the
							// in-plane perpendicular to the chord, pointing toward one of the two
							// possible centres.
							lfTempA = m_lfNormalY * lfZ - m_lfNormalZ * lfY;
							lfTempB = m_lfNormalZ * lfX - m_lfNormalX * lfZ;
							lfTempC = m_lfNormalX * lfY - m_lfNormalY * lfX;

							// This is the distance from the chord midpoint to the centre. Example:
							// radius 5 and half-chord 3 give 4. Abs keeps the result real when the
							// half-chord exceeds the radius by no more than the tolerance.
							lfTempRadius = Math.Sqrt(Math.Abs(m_lfRadius * m_lfRadius - lfTemp * lfTemp));

							// The sign picks the side of the chord the centre lies on, and so
							// which of the two candidate arcs the direction selects.
							if (m_nType == (int)MoveType.CNCMOVE_ARCCW)
							{
								lfAlpha = -lfTempRadius;
							}
							else
							{
								lfAlpha = lfTempRadius;
							}

							lfTempD = lfTemp * lfX + lfAlpha * lfTempA;

							Circle.m_lfX = Start.m_lfX + lfTempD;

							lfTempD = lfTemp * lfY + lfAlpha * lfTempB;
							Circle.m_lfY = Start.m_lfY + lfTempD;

							lfTempD = lfTemp * lfZ + lfAlpha * lfTempC;
							Circle.m_lfZ = Start.m_lfZ + lfTempD;
						}
					} //	End of		if (lfTemp < MACHINE_TOLERANCE) - else
				} //	End of	if (m_nFlags & moveDelta) - else
			} //	End of	if (m_nArcCenterMode == 1)
			else
			{
				// In any other mode, offsets and the derived centre are taken from the end point
				// rather than the start. The side signs further down are therefore the reverse of
				// mode 1's.
				if ((m_nFlags & (int)MoveFlags.moveDelta) != 0)
				{
					if (nCenterOffsetX != 0)
						lfX = EndArc.m_lfX + m_lfCenterX;
					else
						lfX = EndArc.m_lfX;

					Circle.m_lfX = lfX;

					if (nCenterOffsetY != 0)
						lfY = EndArc.m_lfY + m_lfCenterY;
					else
						lfY = EndArc.m_lfY;
					
					Circle.m_lfY = lfY;

					if (nCenterOffsetZ != 0)
						lfZ = EndArc.m_lfZ + m_lfCenterZ;
					else
						lfZ = EndArc.m_lfZ;

					Circle.m_lfZ = lfZ;

					m_lfRadius = Math.Sqrt((Circle.m_lfZ - EndArc.m_lfZ) * (Circle.m_lfZ - EndArc.m_lfZ) +
						(Circle.m_lfY - EndArc.m_lfY) * (Circle.m_lfY - EndArc.m_lfY) +
						(Circle.m_lfX - EndArc.m_lfX) * (Circle.m_lfX - EndArc.m_lfX));

					if (m_bTestArcsNow && ((m_nFlags & (int)MoveFlags.moveCircleChecked) == 0))
					{
						Temp.m_lfX = Circle.m_lfX - m_lfNormalX * lfDot;
						Temp.m_lfY = Circle.m_lfY - m_lfNormalY * lfDot;
						Temp.m_lfZ = Circle.m_lfZ - m_lfNormalZ * lfDot;

						lfTemp = Math.Sqrt((Temp.m_lfZ - Start.m_lfZ) * (Temp.m_lfZ - Start.m_lfZ) +
							(Temp.m_lfY - Start.m_lfY) * (Temp.m_lfY - Start.m_lfY) +
							(Temp.m_lfX - Start.m_lfX) * (Temp.m_lfX - Start.m_lfX));

						if (Math.Abs(m_lfRadius - lfTemp) > m_lfArcTolerance)
						{

						}

						m_nFlags |= (int)MoveFlags.moveCircleChecked;
					}

				}
				else
				{
					lfX = Start.m_lfX;
					lfY = Start.m_lfY;
					lfZ = Start.m_lfZ;

					if (Math.Abs(lfDot) > MACHINE_TOLERANCE)
					{
						lfX += (m_lfNormalX * lfDot);
						lfY += (m_lfNormalY * lfDot);
						lfZ += (m_lfNormalZ * lfDot);
					}

					lfX -= EndArc.m_lfX;
					lfY -= EndArc.m_lfY;
					lfZ -= EndArc.m_lfZ;

					lfTemp = Math.Sqrt(lfZ * lfZ + lfY * lfY + lfX * lfX);
					if (lfTemp < MACHINE_TOLERANCE)
					{
						if (m_nType == (int)MoveType.CNCMOVE_ARCCW)
							lfAlpha = -1.0;
						else
							lfAlpha = 1.0;

						// As in mode 1 the start, from which the arc is expanded, goes one radius out.
						Circle = new CPlotLineTo3D(EndArc);

						if (Math.Abs(m_lfNormalZ) == 1.0)
						{
							Start.m_lfY  += m_lfRadius * lfAlpha;
						}
						else if (Math.Abs(m_lfNormalX) == 1.0)
						{
							Start.m_lfZ  += m_lfRadius * lfAlpha;
						}
						else
						{
							Start.m_lfX  += m_lfRadius * lfAlpha;
						}
					} //	if (lfTemp < MACHINE_TOLERANCE)
					else
					{
						lfInvDistance = 1.0 / lfTemp;

						lfX = lfInvDistance * lfX;
						lfY = lfInvDistance * lfY;
						lfZ = lfInvDistance * lfZ;

						lfTemp *= 0.5;
						if (lfTemp > m_lfRadius + MACHINE_TOLERANCE)
						{
							TempArc = new CPlotLineTo3D(EndArc);
							arLines.Add(TempArc);
							return;
						}
						else
						{
							lfTempA = m_lfNormalY * lfZ - m_lfNormalZ * lfY;
							lfTempB = m_lfNormalZ * lfX - m_lfNormalX * lfZ;
							lfTempC = m_lfNormalX * lfY - m_lfNormalY * lfX;

							lfTempRadius = Math.Sqrt(Math.Abs(m_lfRadius * m_lfRadius - lfTemp * lfTemp));

							if (m_nType == (int)MoveType.CNCMOVE_ARCCW)
							{
								lfAlpha = lfTempRadius;
							}
							else
							{
								lfAlpha = -lfTempRadius;
							}

							lfTempD = lfTemp * lfX + lfAlpha * lfTempA;

							Circle.m_lfX = EndArc.m_lfX + lfTempD;

							lfTempD = lfTemp * lfY + lfAlpha * lfTempB;

							Circle.m_lfY = EndArc.m_lfY + lfTempD;

							lfTempD = lfTemp * lfZ + lfAlpha * lfTempC;

							Circle.m_lfZ = EndArc.m_lfZ + lfTempD;
						}
					} //	End of		if (lfTemp < MACHINE_TOLERANCE) - else
				} //	End of	if (m_nFlags & moveDelta) - else
			} //	End of	if (m_nArcCenterMode == 0) - else


			// The allowed chord deviation is the tolerance, but never more than radius/32, so
			// small circles still get enough segments.
			lfAlpha = MACHINE_TOLERANCE;
			if (lfAlpha > m_lfRadius * 0.03125)
				lfAlpha = m_lfRadius * 0.03125;

			// This is the step angle whose chord deviation equals lfAlpha. Example: radius 1 and
			// tolerance 0.002 give acos(0.998), about 0.063 rad.
			lfBeta = Math.Acos(1.0 - lfAlpha / m_lfRadius);
			if (lfBeta < MINIMUM_ARC_SEGMENT_ANGLE)
				lfBeta = MINIMUM_ARC_SEGMENT_ANGLE;

			// This builds a unit vector from the centre to the start, projected into the arc
			// plane. It is the cosine axis of the segment formula.
			lfX = Start.m_lfX - Circle.m_lfX;
			lfY = Start.m_lfY - Circle.m_lfY;
			lfZ = Start.m_lfZ - Circle.m_lfZ;

			lfR = m_lfNormalZ * lfZ + m_lfNormalY * lfY + m_lfNormalX * lfX;
			lfX -= (m_lfNormalX * lfR);
			lfY -= (m_lfNormalY * lfR);
			lfZ -= (m_lfNormalZ * lfR);

			lfTemp = Math.Sqrt(lfZ * lfZ + lfY * lfY + lfX * lfX);
			// The 1e-38 guard avoids dividing by zero when the start sits on the centre. The
			// vector then stays zero.
			if (lfTemp >= 1e-38)
			{
				lfInvLength = 1.0 / lfTemp;
				lfX *= lfInvLength;
				lfY *= lfInvLength;
				lfZ *= lfInvLength;
			}

			// Normal × start direction is the sine axis, so the two axes with the normal form a
			// right-handed frame.
			lfTempA = m_lfNormalY * lfZ - m_lfNormalZ * lfY;
			lfTempB = m_lfNormalZ * lfX - m_lfNormalX * lfZ;
			lfTempC = m_lfNormalX * lfY - m_lfNormalY * lfX;

			lfTempX = EndArc.m_lfX - Circle.m_lfX;
			lfTempY = EndArc.m_lfY - Circle.m_lfY;
			lfTempZ = EndArc.m_lfZ - Circle.m_lfZ;

			lfR = m_lfNormalZ * lfTempZ + m_lfNormalY * lfTempY + m_lfNormalX * lfTempX;
			lfTempX -= (m_lfNormalX * lfR);
			lfTempY -= (m_lfNormalY * lfR);
			lfTempZ -= (m_lfNormalZ * lfR );

			lfTemp = Math.Sqrt(lfTempZ * lfTempZ + lfTempY * lfTempY + lfTempX * lfTempX);
			if (lfTemp >= 1e-38)
			{
				lfInvLength = 1.0 / lfTemp;
				lfTempX *= lfInvLength;
				lfTempY *= lfInvLength;
				lfTempZ *= lfInvLength;
			}

			// Atan2 of the end direction's sine and cosine parts gives the signed sweep in (-π,
			// π].
			lfAngle = Math.Atan2(lfTempZ * lfTempC + lfTempY * lfTempB + lfTempX * lfTempA,
							lfTempZ * lfZ + lfTempY * lfY + lfTempX * lfX);

			// CCW sweeps are forced positive and CW sweeps negative by whole turns. A zero sweep
			// therefore becomes a full turn in either direction.
			if (m_nType == (int)MoveType.CNCMOVE_ARCCCW && lfAngle <= 0.0)
			{
				do
				{
					lfAngle += 2.0 * Math.PI;
				} while (lfAngle <= 0.0);
			}
			if (m_nType == (int)MoveType.CNCMOVE_ARCCW && lfAngle >= 0.0)
			{
				do
				{
					lfAngle -= 2.0 * Math.PI;
				} while (lfAngle >= 0.0);
			}

			lfR = lfAngle;

			// A near-zero sweep whose start and end directions match in X and Y is treated as a
			// full circle.
			if (Math.Abs(lfR) < MINIMUM_ARC_SEGMENT_ANGLE && Math.Abs(lfX - lfTempX) < MACHINE_TOLERANCE && Math.Abs(lfY - lfTempY) < MACHINE_TOLERANCE)
			{
				lfR = 2.0 * Math.PI;
			}

			m_lfAngle = lfR;
			m_lfCx = Circle.m_lfX;
			m_lfCy = Circle.m_lfY;
			m_lfCz = Circle.m_lfZ;

			// Example: a full circle with a step of 0.063 rad gives ceil(6.283/0.063) = 100
			// segments. The count is clamped to 1..256, so very long arcs get chords coarser than
			// the tolerance.
			dwSegments = (uint)Math.Ceiling(Math.Abs(lfR) / lfBeta);
			if (dwSegments < 1)
				dwSegments = 1;
			
			uint dwMaxArcSegments = 256;
			if (dwSegments > dwMaxArcSegments)
				dwSegments = dwMaxArcSegments;
			
			lfInvSegments = 1.0 / dwSegments;
			// The step is recomputed so that the segments divide the sweep exactly, and the rise
			// per segment is set the same way.
			lfBeta = lfR * lfInvSegments;
			lfDot *= lfInvSegments;
			lfR = lfBeta;

			// Temp's speed came from CopyToolingInfo, so this is the programmed feed for the move.
			lfFeedRate = Temp.m_lfSpeed;
			if (CentAccel.ApplyFlag == true )
			{
				// Feed scales linearly with radius between MinRadius and MaxRadius. Below
				// MinRadius it holds at the MinRadius value, and at or above MaxRadius the
				// programmed feed stays. Example: MaxFeedRate 1000, MaxRadius 10 and radius 2.5
				// give 250.
				if (m_lfRadius < CentAccel.MaxRadius && m_lfRadius >= CentAccel.MinRadius)
				{
					lfFeedRate = CentAccel.MaxFeedRate * m_lfRadius / CentAccel.MaxRadius;
				}
				else if ( m_lfRadius < CentAccel.MinRadius)
				{
					lfFeedRate = CentAccel.MinRadius * CentAccel.MaxFeedRate / CentAccel.MaxRadius;
				}

				// The centripetal limit can only lower the feed, never raise it above the
				// programmed speed.
				if (lfFeedRate > Temp.m_lfSpeed)
					lfFeedRate = Temp.m_lfSpeed;

				TempLine = new CPlotLineTo3D(Start);

				dwSegment=1;
				// Only points 1 to n-1 are emitted here, so a one-segment arc adds nothing in this
				// loop.
				if ( dwSegment < dwSegments )
				{
					do
					{
						lfCoord = Math.Cos(lfR);
						lfTemp = Math.Sin(lfR);

						lfSegment = dwSegment;
						Temp.m_lfX = m_lfRadius * (lfTemp * lfTempA + lfCoord * lfX) + m_lfNormalX * lfSegment * lfDot + Circle.m_lfX;
						Temp.m_lfY = m_lfRadius * (lfTemp * lfTempB + lfCoord * lfY) + m_lfNormalY * lfSegment * lfDot + Circle.m_lfY;
						Temp.m_lfZ = m_lfRadius * (lfTemp * lfTempC + lfCoord * lfZ) + m_lfNormalZ * lfSegment * lfDot + Circle.m_lfZ;

						// The segment length is measured from the previous emitted point, or from
						// Start for the first segment.
						m_lfLength = Temp.GetLength(TempLine);
						Temp.m_lfSpeed = lfFeedRate;
						Temp.m_lfRadius = m_lfRadius;
						Temp.m_lfLength = m_lfLength;

						// Temp is reused on every pass, so a fresh copy is added to keep earlier
						// entries from changing.
						TempArc = new CPlotLineTo3D(Temp);
						arLines.Add (TempArc);

						TempLine = TempArc;

						lfR += lfBeta;
						dwSegment++;
					} while (dwSegment < dwSegments);
				}

				// The move's own speed is overwritten with the capped rate, so a later expansion
				// starts from the capped value.
				m_lfSpeed = lfFeedRate;
			}
			else
			{
				PrevLine = new CPlotLineTo3D(Start);

				dwSegment= 1;
				if (dwSegment < dwSegments)
				{
					do
					{
						lfCoord = Math.Cos(lfR);
						lfTemp = Math.Sin(lfR);

						lfSegment = dwSegment;
						Temp.m_lfX = m_lfRadius * (lfTemp * lfTempA + lfCoord * lfX) + m_lfNormalX * lfSegment * lfDot + Circle.m_lfX;
						Temp.m_lfY = m_lfRadius * (lfTemp * lfTempB + lfCoord * lfY) + m_lfNormalY * lfSegment * lfDot + Circle.m_lfY;
						Temp.m_lfZ = m_lfRadius * (lfTemp * lfTempC + lfCoord * lfZ) + m_lfNormalZ * lfSegment * lfDot + Circle.m_lfZ;

						m_lfLength = Temp.GetLength(PrevLine);
						Temp.m_lfSpeed = lfFeedRate;
						Temp.m_lfRadius = m_lfRadius;
						Temp.m_lfLength = m_lfLength;

						PrevArc = new CPlotLineTo3D(Temp);
						arLines.Add (PrevArc);

						PrevLine = PrevArc;

						lfR += lfBeta;
						dwSegment++;
					} while (dwSegment < dwSegments);
				}

				m_lfSpeed = lfFeedRate;
			}

		}//	This is the end of CPlotMoveTo3D::ArcMoveToLines3D.
		
        /// <summary>
        /// This method corresponds to CPlotMoveTo3D::DrillCycleLines3D; it currently adds no lines.
        /// </summary>
        /// <param name="Start">This is the starting CPlotLineTo3D object</param>
        /// <param name="Lines">This is the ArrayList containing all things in the coordinates list</param>
        public void DrillCycleLines3D(CPlotLineTo3D Start, ArrayList Lines)
		{
		}//	This is the end of CPlotMoveTo3D::DrillCycleLines3D.

		/// <summary>
		/// This method corresponds to CPlotMoveTo3D::CurveMoveToLines3D; it currently adds no lines.
		/// </summary>
		/// <param name="Lines">This is the ArrayList containing all things in the coordinates list</param>
		public void CurveMoveToLines3D(ArrayList Lines)
		{
		}//	This is the end of CPlotMoveTo3D::CurveMoveToLines3D.

        /// <summary>
        /// This method is supposed to set the current position held in m_ptCurrentPosition variable and its z value, however as in the C++ counter part this is
        /// currently not implemented.
        /// </summary>
        /// <param name="Line">The line containing the current position info.</param>
        public void SetCurrentPosition(CPlotLineTo3D Line)
		{
			
		}//	This is the end of CPlotMoveTo3D::SetCurrentPosition.

		public void Trace()
		{
			System.Diagnostics.Trace.Write("[arMoves] ");
			System.Diagnostics.Trace.Write(string.Format("m_nType {0} ", m_nType));
			System.Diagnostics.Trace.Write(string.Format("m_nsTool {0} ", m_nsTool));
			System.Diagnostics.Trace.WriteLine("");
		}//	This is the CPlotMove3D::Trace method

		public void __dtor()
		{
			GC.SuppressFinalize(this);
		}
	} //	This is the end of partial class CPlotMoveTo3D
}
