/*
 * Holds a machine's parameter block twice: as raw integer codes in the sub-objects that Value
 * fills, and as derived doubles that UpdateMachineParameters computes from those codes. Setting
 * Value with an accepted reply cuts it into fixed-width pieces, hands each piece to its sub-object
 * and then recomputes the doubles. GetStrMachineParam works the other way, re-encoding the doubles
 * as hex words, mostly by inverting each conversion and clamping to fixed ranges.
 * TheOSVersionNumber has to be set before either direction runs, because the acceleration
 * encodings switch at version 9.9.
 */
using System;
using System.Diagnostics;

namespace quadetix
{
	/// <summary>
	/// Summary description for MachineInfo.
	/// </summary>
	public class MachineInfo
	{
		#region declaration
		public double m_dOSVersionNumber;
		public int DataLength
		{
			get {return nDataLength;}
		}
		public string Value
		{
			get {return	m_strValue;}
			// The 'p' reply: the parts follow one another from [3], with no spaces, in the order
			// GetStrMachineParam writes them.
			set
			{
				m_strValue = value;
				// A reply is parsed only when its second character is 'A'; otherwise the raw
				// string is kept and every code and derived value stays as it was. An accepted
				// reply needs at least 323 characters, or Substring throws.
				if((value != null) && (value.Length > 1) && (value[1] == 'A'))
				{
					calibration.Value = value.Substring(3, 24);
					tablesize.Value = value.Substring(27, 24);
					accelfactor.Value = value.Substring(51, 16);
					pause.Value = value.Substring(67, 16);
					speed.Value = value.Substring(83, 16);
					unitsandresolution.Value = value.Substring(99, 40);
					origin.Value = value.Substring(139, 24);
					machinename.Value = value.Substring(163, 8);
					positionsettings.Value = value.Substring(171, 128);
					travelrate.Value = value.Substring(299, 8);
					accelfactorextra.Value = value.Substring(307, 16);
					nDataLength = 320;
					// The doubles are recomputed only here and in the constructor, so codes
					// changed directly on a sub-object leave them stale until this is called
					// again.
					UpdateMachineParameters();
				}
			}
		}
		public MachineInfo()
		{
			accelfactor = new AccelFactor();
			calibration = new Calibration();
			origin = new Origin();
			pause = new Pause();
			speed = new Speed();
			tablesize = new TableSize();
			unitsandresolution = new UnitsAndResolution();
			machinename = new MachineName();
			positionsettings = new PositionSettings();
			positionsettings.Value = new string('0', 128);
			travelrate = new TravelRate();
			accelfactorextra = new AccelFactorExtra();
			// Step clock of the table's controller in Hz (see README).
			dIrqConstant = 1000000.0;
			// Runs after dIrqConstant is assigned because GetSpeed divides by it; with the version
			// still 0.0, the accelerations use the pre-9.9 formula.
			UpdateMachineParameters();
		}
		public AccelFactor accelfactor;
		public Calibration calibration;
		public Origin origin;
		public Pause pause;
		public Speed speed;
		public TableSize tablesize;
		public UnitsAndResolution unitsandresolution;
		public MachineName machinename;
		public PositionSettings positionsettings;
		public TravelRate travelrate;
		public AccelFactorExtra accelfactorextra;
		public string m_strValue;
		public double dIrqConstant;
		public double dUnits;
		public double dXCalib;
		public double dYCalib;
		public double dZCalib;
		public double dXSize;
		public double dYSize;
		public double dZSize;
		public double dXOrigin;
		public double dYOrigin;
		public double dZOrigin;
		public double dLinearAccel;
		public double dCentripetalAccel;
		public double dArcError;
		public double dMinLength;
		public double dCornerPause;
		public double dStartPause;
		public double dFeedRate;
		public double dTravelRate;
		public double dVSpeed;
		public double dSeekSensorAccel;
		public double dPlungeAccel;
		public int nDataLength;
		#endregion
		public double TheOSVersionNumber
		{
			get {return m_dOSVersionNumber;}
			set{m_dOSVersionNumber = value;}
		}

		
		/// <summary>
		/// Order matters: dUnits feeds every calibration, the calibrations feed all later values,
		/// and dFeedRate must exist before dVSpeed. Sizes and origins use their own axis
		/// calibration; every other length-type value uses X.
		/// </summary>
		public void UpdateMachineParameters()
		{
			dUnits = GetUnits();
			Trace.WriteLine(String.Format("dUnits = [{0}]" , dUnits ) );
		    
			dXCalib = GetCalib(calibration.nx, 65536);
			dYCalib = GetCalib(calibration.ny, 65536);
			// Z divides by 16384 where X and Y divide by 65536, and GetStrMachineParam multiplies
			// back by the same numbers.
			dZCalib = GetCalib(calibration.nz, 16384);
			
			Trace.WriteLine(String.Format("dXCalib = [{0}]" , dXCalib ) );
			dXSize = GetSize(tablesize.nx, dXCalib);
			dYSize = GetSize(tablesize.ny, dYCalib);
			dZSize = GetSize(tablesize.nz, dZCalib);
			dXOrigin = GetSize(origin.nx, dXCalib);
			dYOrigin = GetSize(origin.ny, dYCalib);
			dZOrigin = GetSize(origin.nz, dZCalib);
			dLinearAccel = GetLinearAccel(accelfactor.nLinear, dXCalib);
			dCentripetalAccel = GetCentripetalAccel(accelfactor.nCentripetal, dXCalib);
			dMinLength = GetMinLineLength(unitsandresolution.nMinLength, dXCalib);
			dArcError = GetArcError(unitsandresolution.nArcError, dXCalib);
			// Pauses are divided by 34 here and multiplied by 34 in GetStrMachineParam, so the
			// round trip returns the code except where truncation or that method's minimums apply.
			dCornerPause = GetCornerPause(pause.nCorner, 34.0);
			dStartPause = GetStartPause(pause.nStart, 34.0);
			dFeedRate = GetSpeed(speed.nIntRate, dXCalib);
			dTravelRate = GetSpeed(travelrate.nTravelRate, dXCalib);
			dVSpeed = GetPlungeRate(speed.nVSpeed, dXCalib, dZCalib, dFeedRate);
			dSeekSensorAccel = GetLinearAccel(accelfactorextra.nSeekSensorAccel, dXCalib);
			dPlungeAccel = GetLinearAccel(accelfactorextra.nPlungeAccel, dXCalib);
		}
		/// <summary>
		/// Code 1 gives 25.4, code 2 gives 2.54, and any other value, including 0 or a negative
		/// one, gives 1.0.
		/// </summary>
		public double GetUnits()
		{
			int nUnits = unitsandresolution.nUnits;
			switch(nUnits)
			{
				case 1:
				{
					return 25.4;
				}

				case 2:
				{
					return 2.54;
				}

				default:
				{
					return 1.0;
				}
			}
		}
		/// <summary>
		/// Example: with dUnits 25.4 and an X code of 65536, 25.4 * 65536 / 65536 = 25.4; a code of
		/// 131072 gives 50.8. A zero code gives 0, and the double divisions that use it later then
		/// produce infinity or NaN.
		/// </summary>
		public double GetCalib (int Calib , int Factor)
		{
			return dUnits * Calib / Factor;
		}
		public double ConvertToUnitsMeasure (int Value, double dCalib)
		{
			return (Value / System.Math.Abs(dCalib));
		}
		public  double GetSize (int Value , double dCalib)
		{
			return ConvertToUnitsMeasure(Value, dCalib);
		}
		public  double GetOrigin (int Value , double dCalib)
		{
			return ConvertToUnitsMeasure(Value, dCalib);
		}
		/// <summary>
		/// Below version 9.9 the code acts as an exponent, 2 to the power (code - 3) over |dCalib|,
		/// so code 7 with calibration 25.4 gives 16 / 25.4 ≈ 0.63. From 9.9 on it is linear, code /
		/// (8 |dCalib|), so the same 7 gives 7 / 203.2 ≈ 0.034.
		/// </summary>
		public double GetLinearAccel (int LinearAccel, double dCalib)
		{
			double dOSversion =  TheOSVersionNumber;
			Trace.WriteLine(String.Format("===========  dOSversion = [{0:0.000}]", dOSversion));

			{
				if(TheOSVersionNumber  < 9.9)
				{
					return((1 << (LinearAccel-3)) / System.Math.Abs(dCalib));
				}
				else
				{
					return((1.0 * LinearAccel)/ (8.0 *System.Math.Abs(dCalib)));
				}
			}
		 
		}
		public  double GetCentripetalAccel (int CentripetalAccel , double dCalib)
		{
			// The code sits in the denominator, so a larger code gives a smaller acceleration and
			// code 0 gives infinity.
			return (256000.0/(System.Math.Abs(dCalib) *CentripetalAccel));
		}
		public double GetMinLineLength(int Value, double dCalib)
		{
			return ConvertToUnitsMeasure(Value, dCalib);
		}
		public double GetArcError(int Value, double dCalib)
		{
			return ConvertToUnitsMeasure(Value, dCalib);
		}
		public double GetCornerPause (int Value , double dFactor)
		{
			return (Value  / dFactor );
		}
		public double GetStartPause (int Value , double dFactor)
		{
			return (Value / dFactor);
		}
		/// <summary>
		/// Speed is inversely proportional to the code: with dIrqConstant 1000000, code 34 and
		/// calibration 25.4, the rate is 1000000 / 863.6 ≈ 1157.9. Unlike the other conversions,
		/// this one uses the signed calibration.
		/// </summary>
		public double GetSpeed (int Value , double dCalib)
		{
			return (dIrqConstant / (Value * dCalib));
		}
		 
		/// <summary>
		/// With equal X and Z calibrations and code 500, the result is half of dMaxSpeed.
		/// </summary>
		public  double GetPlungeRate(int Value, double dxcalib, double dzcalib, double dMaxSpeed)
		{
			return ((System.Math.Abs(dxcalib / dzcalib) * dMaxSpeed) * (Value * 0.001));
		}
		public string GetStrDWordHex(System.UInt32 uInt32Val)
		{
			return String.Format("{0:X8} ", uInt32Val );
		}
		/// <summary>
		/// Passing dUnits as dUnitScale makes the three calibration words match the original codes;
		/// all other fields are multiplied back by the unscaled calibrations. The words are written
		/// in this order: calibrations, sizes, linear and centripetal accel, corner and start
		/// pause, feed rate, plunge rate, units, arc error, minimum length, driver type, origins,
		/// then the name and position strings, travel rate, seek-sensor accel and plunge accel.
		/// </summary>
		public string GetStrMachineParam( double dUnitScale )
		{

			double dFactor = 1.0 / dUnitScale;
			//
			string strParam;
			// In an unchecked context, going through long keeps the low 32 bits, so a negative
			// calibration is written as its two's-complement word. Example: dXCalib 25.4 with
			// dUnitScale 25.4 gives 65536.5, which is written as 00010000.
			strParam = GetStrDWordHex((UInt32)(long)(dXCalib * dFactor * 65536.0 + 0.5 ) );
			strParam = strParam + 	GetStrDWordHex((UInt32)(long)(dYCalib * dFactor * 65536.0 + 0.5 ) );
			//all calibrations using 16k form for now
			strParam = strParam + 	GetStrDWordHex((UInt32)(long)(dZCalib * dFactor * 16384.0 + 0.5 ) );
			strParam = strParam + 	GetStrDWordHex((UInt32)(Math.Abs(dXCalib) * dXSize) );
			strParam = strParam + 	GetStrDWordHex((UInt32)(Math.Abs(dYCalib) * dYSize) );
			strParam = strParam + 	GetStrDWordHex((UInt32)(Math.Abs(dZCalib) * dZSize) );

			int nIndex;
			nIndex = 4;
			double dOSversion = TheOSVersionNumber;
			Trace.WriteLine(String.Format("+++++++++  dOSversion = [{0:0.000}]", dOSversion));

			if(TheOSVersionNumber  < 9.9)
			{
				// `1<<nIndex - 3` shifts by nIndex - 3 because subtraction binds tighter than a
				// shift. The search keeps the smallest exponent from 4 to 15 whose power reaches
				// the truncated product; a product of 16 stops at 7 (1 << 4 = 16), and if no
				// exponent is large enough the loop leaves nIndex at 16.
				if (1<<nIndex - 3 < (Int32)(System.Math.Abs(dXCalib) * dLinearAccel))
				{
					for(nIndex = 4 +1; nIndex < 16 ; ++nIndex)
					{
						if(1<<nIndex - 3 >= (Int32)(System.Math.Abs(dXCalib) * dLinearAccel))
							break;
					}
				}
			}
			else
			{
				// From 9.9 on, the product times 8 inverts GetLinearAccel; it is truncated and
				// capped at 65535.
				if( ((1.0 * 65535)) < System.Math.Abs(dXCalib) * dLinearAccel* 8.0)
				{
					nIndex = 65535;
				}
				else
				{
					nIndex = (int)(System.Math.Abs(dXCalib) * dLinearAccel* 8.0);
				}
			}
			strParam = strParam + GetStrDWordHex((UInt32)(nIndex));
			strParam = strParam + String.Format("{0:X8} ",(UInt32)(256000.0 / (System.Math.Abs(dCentripetalAccel) *System.Math.Abs(dXCalib))));
			// The corner pause word is never below 1 and the start pause word never below 3.
			if(1.0 < dCornerPause * 34.0 )
			{
				strParam = strParam + String.Format("{0:X8} ",(UInt32)(dCornerPause * 34.0));
			}
			else
			{
				strParam = strParam + String.Format("{0:X8} ",(UInt32)1.0 );
			}
			if(3.0 < (dStartPause * 34.0))
			{
				strParam = strParam + String.Format("{0:X8} ",(UInt32)(dStartPause * 34.0));
			}
			else
			{
				strParam = strParam + String.Format("{0:X8} ",(UInt32)3.0 );
			}
			// This inverts GetSpeed to recover the feed-rate code and clamps the result to 7..280,
			// so a computed 300 is written as 280.
			if(7.0  > dIrqConstant / (System.Math.Abs(dXCalib) * dFeedRate))
			{
				strParam = strParam + String.Format("{0:X8} ",(UInt32)(7.0));
			}
			else if(280.0  <  dIrqConstant / (System.Math.Abs(dXCalib) * dFeedRate))
			{
				strParam = strParam + String.Format("{0:X8} ",(UInt32)(280.0));
			}
			else
			{
				strParam = strParam + String.Format("{0:X8} ",(UInt32)(dIrqConstant / (System.Math.Abs(dXCalib) * dFeedRate)));
			}
			// The plunge code is recovered only when dVSpeed and dFeedRate still hold the values
			// derived from the same reply.
			strParam = strParam + String.Format("{0:X8} ",(UInt32)(System.Math.Abs(dZCalib) * dVSpeed *  1000.0  / (System.Math.Abs(dXCalib) * dFeedRate)));
			strParam = strParam + String.Format("{0:X8} ",(UInt32)unitsandresolution.nUnits);
			// Arc error and minimum length below 0.001 units are raised to 0.001, then converted
			// back to counts with rounding.
			if(0.001  > dArcError)
			{
				strParam = strParam + String.Format("{0:X8} ",(UInt32)(System.Math.Abs(dXCalib) *  0.001   + 0.5));
			}
			else
			{
				strParam = strParam + String.Format("{0:X8} ",(UInt32)(System.Math.Abs(dXCalib) * dArcError + 0.5));
			}
			if(0.001   > dMinLength)
			{
				strParam = strParam + String.Format("{0:X8} ",(UInt32)(System.Math.Abs(dXCalib) * 0.001  +0.5));
			}
			else
			{
				strParam = strParam + String.Format("{0:X8} ",(UInt32)(System.Math.Abs(dXCalib) * dMinLength + 0.5));
			}
			// Driver type is clamped to 1..5: zero or a negative value becomes 1, and anything
			// above 5 becomes 5.
			if(1  <= unitsandresolution.nDriverType )
			{
				if(5  < unitsandresolution.nDriverType)
				{
					strParam = strParam + String.Format("{0:X8} ",(UInt32)(5));
				}
				else
				{
					strParam = strParam + String.Format("{0:X8} ",(UInt32)(unitsandresolution.nDriverType));
				}
			}
			else
			{
				strParam = strParam + String.Format("{0:X8} ",(UInt32)(1));
			}
			strParam = strParam + String.Format("{0:X8} ",(UInt32)(System.Math.Abs(dXCalib) * dXOrigin));
			strParam = strParam + String.Format("{0:X8} ",(UInt32)(System.Math.Abs(dYCalib) * dYOrigin));
			// The Z word is the smaller of Z size and Z origin, converted back to counts.
			if(dZSize < dZOrigin)
			{
				strParam = strParam + String.Format("{0:X8} ",(UInt32)(System.Math.Abs(dZCalib) * dZSize));
			}
			else
			{
				strParam = strParam + String.Format("{0:X8} ",(UInt32)(System.Math.Abs(dZCalib) * dZOrigin));
			}
			strParam = strParam + machinename.Value;
			strParam = strParam + positionsettings.Value;

			if(7.0  > dIrqConstant / (System.Math.Abs(dXCalib) * dTravelRate))
			{
				strParam = strParam + String.Format("{0:X8} ",(UInt32)(7.0));
			}
			else if(280.0  <  dIrqConstant / (System.Math.Abs(dXCalib) * dTravelRate))
			{
				strParam = strParam + String.Format("{0:X8} ",(UInt32)(280.0));
			}
			else
			{
				strParam = strParam + String.Format("{0:X8} ",(UInt32)(dIrqConstant / (System.Math.Abs(dXCalib) *  dTravelRate)));
			}
			// Seek-sensor and plunge accelerations reuse the linear-accel encoding, so nIndex goes
			// back to its floor of 4 before each one.
			nIndex = 4;

			if(TheOSVersionNumber  < 9.9)
			{
				if (1<<nIndex - 3 < (Int32)(System.Math.Abs(dXCalib) *dSeekSensorAccel))
				{
					for(nIndex = 4 +1; nIndex < 16 ; ++nIndex)
					{
						if(1<<nIndex - 3 >= (Int32)(System.Math.Abs(dXCalib) * dSeekSensorAccel))
							break;
					}			
				}
			}
			else
			{
				if( ((1.0 * 65535)) < System.Math.Abs(dXCalib) * dSeekSensorAccel* 8.0)
				{
					nIndex = 65535;
				}
				else
				{
					nIndex = (int)(System.Math.Abs(dXCalib) *dSeekSensorAccel* 8.0);
				}
			}

			strParam = strParam + GetStrDWordHex((UInt32)(nIndex));
			nIndex = 4  ;
			if(TheOSVersionNumber  < 9.9)
			{
				if (1<<nIndex - 3 < (Int32)(System.Math.Abs(dXCalib) * dPlungeAccel))
				{
					for(nIndex = 4 +1; nIndex < 16 ; ++nIndex)
					{
						if(1<<nIndex - 3 >= (Int32)(System.Math.Abs(dXCalib) * dPlungeAccel))
							break;
					}			
				}
			}
			else
			{
				if( ((1.0 * 65535)) < System.Math.Abs(dXCalib) *dPlungeAccel * 8.0)
				{
					nIndex = 65535;
				}
				else
				{
					nIndex = (int)(System.Math.Abs(dXCalib) * dPlungeAccel * 8.0);
				}
			}
			strParam = strParam + GetStrDWordHex((UInt32)(nIndex));
			return strParam ;
 
		}

	}
}
