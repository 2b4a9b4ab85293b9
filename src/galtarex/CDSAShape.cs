using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Collections;
using System.Runtime.InteropServices;
using quadetix;
using garnobex;
using synetec;

namespace galtarex {
    /// <summary>
    /// Class to handle the dsa shape structure and  blocks, splitting, max of vertices
    /// </summary>
    public class CDSAShape {
        /// <summary>
        /// The header copied into every split piece, so command fields packed into it (M code,
        /// register data) travel with each piece.
        /// </summary>
        public CDSAShapeHdr dsaShapeHdr;
        public ArrayList arVertices;
        public ArrayList arBlocks;
        public Rs232_AMC m_CommPort;

        public int m_nPrevX;
        public int m_nPrevY;
        public int m_nPrevZ;

        public bool m_bHeaderComplete;
        public bool m_bTwoandHalfDFlag;

        /// <summary>
        /// Builds one piece of a split shape from vertices nStart up to but not including nEnd of
        /// Shape. nEnd must not be below nStart.
        /// </summary>
        public CDSAShape(CDSAShape Shape, int nStart, int nEnd) {
            dsaShapeHdr = new CDSAShapeHdr(Shape.dsaShapeHdr);
            dsaShapeHdr.nVtxCnt = nEnd-nStart;
            HeaderComplete = true;

            // Vertices are relative steps, so this piece's start is the source start plus every
            // step before nStart. With steps of 10, 20 and 5 in X and nStart 2, nXStart grows by
            // 30.
            for(int i=0;i<nStart;i++ ) {
                CDSAVertex OldVertex = Shape.arVertices[i] as CDSAVertex;
                dsaShapeHdr.nXStart += OldVertex.nX;
                dsaShapeHdr.nYStart += OldVertex.nY;
                dsaShapeHdr.nZStart += OldVertex.nZ;
            }
            
            arVertices = new ArrayList();
            // GetRange takes a count, so nVtxCnt must already hold nEnd-nStart here.
            arVertices.AddRange(Shape.arVertices.GetRange(nStart,nVtxCnt));

            HeaderComplete = false;
        } // end of constructor CDSAShape(CDSAShape Shape, int nStart, int nEnd)

        public CDSAShape() {
            dsaShapeHdr = new CDSAShapeHdr();
            arVertices = new ArrayList();
            arBlocks = new ArrayList();

            HeaderComplete = false;
            IsTwoAndHalfD = false;
        }

        // property: Method used to communicate to controller
        public Rs232_AMC CommPort {
            set { m_CommPort = value; }
        }


        /// <summary>
        /// Property: Check or set the dsa shape header complete
        /// </summary>
        public bool HeaderComplete {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return m_bHeaderComplete; }
            [param: MarshalAs(UnmanagedType.U1)]
            set { m_bHeaderComplete = value; }
        }

        /// <summary>
        /// Property: Set the shape header value field
        /// </summary>
        public string HdrValue {
            set { dsaShapeHdr.Value = value; }
        }
        /// <summary>
        /// Property: Set the shape header value2 field
        /// </summary>
        public string HdrValue2 {
            set { dsaShapeHdr.Value2 = value; }
        }


        /// <summary>
        /// Propety: Get or Set the shape header x-start value
        /// </summary>        
        public int nXStart {
            get { return dsaShapeHdr.nXStart; }
            set { dsaShapeHdr.nXStart = value; }
        }
        /// <summary>
        /// Propety: Get or Set the shape header y-start value
        /// </summary>        
        public int nYStart {
            get { return dsaShapeHdr.nYStart; }
            set { dsaShapeHdr.nYStart = value; }
        }

        /// <summary>
        /// Propety: Get or Set the shape header vertex count
        /// </summary>        
        public int nVtxCnt {
            get { return dsaShapeHdr.nVtxCnt; }
            set { dsaShapeHdr.nVtxCnt = value; }
        }

        /// <summary>
        /// Propety: Get or Set the shape header shape flag that specify the parking
        /// value
        /// 0 - No parking
        /// 1 - Vtx Cnt > 1 with start and end under the same x-y position
        /// </summary>        
        public short nsShapeFlag {
            get { return dsaShapeHdr.nsShapeFlag; }
            set { dsaShapeHdr.nsShapeFlag = value; }
        }

        /// <summary>
        /// Propety: Get or Set the shape header tool number of the plot line 
        /// </summary>        
        public short nsToolNum {
            get { return dsaShapeHdr.nsToolNum; }
            set { dsaShapeHdr.nsToolNum = value; }
        }

        /// <summary>
        /// Propety: Get or Set the shape header feed rate in %
        /// </summary>        
        public short nsFeedRate {
            get { return dsaShapeHdr.nsFeedRate; }
            set { dsaShapeHdr.nsFeedRate = value; }
        }


        /// <summary>
        /// Propety: Get or Set the start Z position of the plot line
        /// </summary>        
        public int nZStart {
            get { return dsaShapeHdr.nZStart; }
            set { dsaShapeHdr.nZStart = value; }
        }


        /// <summary>
        /// Property: Get or Set the Split/MCode value
        /// </summary>
        public int nSplit {
            get { return dsaShapeHdr.nSplit; }
            set { dsaShapeHdr.nSplit = value; }
        }

        /// <summary>
        /// Property: Get or Set the nsVSpeed value in DSA header
        /// </summary>
        public short nsVSpeed {
            get { return dsaShapeHdr.nsVSpeed; }
            set { dsaShapeHdr.nsVSpeed = value; }
        }

        /// <summary>
        /// Property: Get or Set the nsRPM value in DSA header
        /// </summary>
        public short nsRPM {
            get { return dsaShapeHdr.nsRPM; }
            set { dsaShapeHdr.nsRPM = value; }
        }

        /// <summary>
        /// Property: The flag that determines if this dsa shape is 2.5D plotting or not
        /// </summary>
        public bool IsTwoAndHalfD {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return m_bTwoandHalfDFlag; }
            [param: MarshalAs(UnmanagedType.U1)]
            set { m_bTwoandHalfDFlag = value; }
        }

        /// <summary>
        /// Property: Get or Set the M Code value
        /// </summary>
        public short MCode {
            // The M code is kept in the shape flag offset by 5000, so M code 800 is stored as 5800
            // and reads back as 800.
            get { return (short)(dsaShapeHdr.nsShapeFlag - 5000); }
            set { dsaShapeHdr.nsShapeFlag = (short)(value + 5000); }
        }

        /// <summary>
        /// Property: Get or Set the Device Address value
        /// </summary>
        public int DeviceAddress {
            // Reuses the header feed rate field, so a command shape carries no feed rate of its
            // own. Values beyond the short range are truncated by the cast.
            get { return dsaShapeHdr.nsFeedRate; }
            set { dsaShapeHdr.nsFeedRate = (short)value; }
        }

        /// <summary>
        /// Property: Get or Set the Register Address value
        /// </summary>
        public short RegisterAddress {
            // Reuses the header Z start field, so only short-sized addresses survive the round
            // trip.
            get { return (short)(dsaShapeHdr.nZStart); }
            set { dsaShapeHdr.nZStart = value; }
        }

        /// <summary>
        /// Property: Get or Set the Register Value
        /// </summary>
        public int RegisterValue {
            // Reuses the header split field.
            get { return dsaShapeHdr.nSplit; }
            set {
                // For M code 800 a nonzero value is stored doubled plus one, so 5 is stored as 11.
                // Zero stays 0. MCode must be set before this setter runs, or the value is stored
                // unencoded.
                if (MCode == 800 && value != 0) {
                    value = value * 2 + 1;
                }
                dsaShapeHdr.nSplit = value;
            }
        }

        /// <summary>
        /// Method: Initialize the dsa shape structure's header
        /// </summary>
        /// <param name="Line"></param>
        /// <param name="AMC"></param>
        public void InitializeShapeHdr(CPlotLineTo3D Line, Rs232_AMC AMC) {
            // Positions are converted to machine counts by the per-axis calibration and truncated
            // toward zero. These become the running position that later relative steps are
            // measured from.
            m_nPrevX = (int)(AMC.dXCalib * Line.m_lfX);
            m_nPrevY = (int)(AMC.dYCalib * Line.m_lfY);
            m_nPrevZ = (int)(AMC.dZCalib * Line.m_lfZ);

            nXStart = m_nPrevX;
            nYStart = m_nPrevY;
            nZStart = m_nPrevZ;
            
            nVtxCnt = 0;
            nsShapeFlag = 0;
            nsToolNum = Line.m_nsTool;

            // set the feedrate in dsa      
            SetFeedRate(Line, AMC);

            nSplit = 0;
        } // end of InitializeShapeHdr( CPlotLineTo3D, Rs232_AMC )

        /// <summary>
        /// Method to initialize the dsa header for the new controller MachineParameters
        /// </summary>
        /// <param name="Line"></param>
        /// <param name="mchParameters"></param>
        public void InitializeShapeHdr(CPlotLineTo3D Line, MachineParameters mchParameters) {
        }

        /// <summary>
        /// Method: Initialize the dsa shape structure's V-Speed and RPM
        /// </summary>
        /// <param name="Line"></param>
        /// <param name="AMC"></param>
        public void InitializeShapeHdr2(CPlotLineTo3D Line, Rs232_AMC AMC) {
            // The plunge speed is capped at the machine maximum, then stored in thousandths of it.
            // A line at half the maximum gives 500, and any line at or above the maximum gives
            // 1000.
            double dPlungeRate = Line.m_lfVSpeed;
            if (dPlungeRate > AMC.dPlungeRate) 
                dPlungeRate = AMC.dPlungeRate;

            nsVSpeed = (short)(int)( dPlungeRate*1000/AMC.dPlungeRate);
            // RPM is stored in hundredths, so 12000 becomes 120.
            nsRPM = (short)(int)( Line.m_nsRPM*0.01);
            Trace.Write(string.Format("< Speed PR{0:0.000} lfVS{1:0.000} {2} >\r\n",
                AMC.dPlungeRate, Line.m_lfVSpeed, nsVSpeed));
        }

        /// <summary>
        /// Method: Set the feed rate for the dsa header
        /// </summary>
        /// <param name="Line"></param>
        /// <param name="AMC"></param>
        public void SetFeedRate(CPlotLineTo3D Line, Rs232_AMC AMC) {
            // Same scaling as the plunge speed: the rate is capped at the machine maximum and
            // expressed as thousandths of it. A rate of 30 with a maximum of 60 gives 500.
            double dFeedRate = Line.m_lfSpeed;
            if (dFeedRate > AMC.dFeedRate)
                dFeedRate = AMC.dFeedRate;
            nsFeedRate = (short)(int)((dFeedRate*1000)/AMC.dFeedRate);
        } // end of SetFeedRate( CPlotLineTo3D, Rs232_AMC )

        /// <summary>
        /// Method: Add dummy vertex to make the z change first
        /// </summary>
        /// <param name="currentLine"></param>
        /// <param name="previousLine"></param>
        /// <param name="AMC"></param>
        public void AddDummyVertex(CPlotLineTo3D currentLine, CPlotLineTo3D previousLine, Rs232_AMC AMC) {
            // A Z-only step of one thousandth of the Z calibration, truncated toward zero, so the
            // Z move is made before any X-Y motion. If the calibration is under 1000 the step
            // truncates to 0.
            double dZ = AMC.dZCalib*0.001;
            
            // This speed uses the line's vertical speed but scales it by the X-Y feed maximum, not
            // the plunge maximum, and it is not capped.
            short nsSpeed = (short)(int)( (currentLine.m_lfVSpeed*1000)/AMC.dFeedRate);
            CDSAVertex dsaVertex = new CDSAVertex();
            dsaVertex.nX = 0;
            dsaVertex.nY = 0;
            dsaVertex.nZ = (short)(int)dZ;
            dsaVertex.nsFeedRate = nsSpeed;
            arVertices.Add(dsaVertex);

            // Only Z moves, but all three are updated to keep the running position in step with
            // the stored vertices.
            m_nPrevX += dsaVertex.nX;
            m_nPrevY += dsaVertex.nY;
            m_nPrevZ += dsaVertex.nZ;
        } // end of AddDummyVertex( CPlotLineTo3D, CPlotLineTo3D, Rs232_AMC)

        /// <summary>
        /// Method to check the start z
        /// </summary>
        /// <param name="currentLine"></param>
        /// <param name="AMC"></param>
        public void InitializeStartZ(CPlotLineTo3D currentLine, Rs232_AMC AMC) {
            nZStart = (int) ( AMC.dZCalib*currentLine.m_lfZ);
            m_nPrevZ = nZStart;
        } // end of InitializeStartZ( CPlotLineTo3D, Rs232_AMC )

        /// <summary>
        /// Method: Add plot vertices to dsa shape class
        /// </summary>
        /// <param name="currentLine"></param>
        /// <param name="previousLine"></param>
        /// <param name="AMC"></param>
        public void AddVertex(CPlotLineTo3D currentLine, CPlotLineTo3D previousLine, Rs232_AMC AMC) {
            // The delta is taken from the running position of the vertices already stored, not
            // from the previous line. Any truncation lost in earlier steps is therefore made up
            // here.
            double dX = AMC.dXCalib*currentLine.m_lfX - m_nPrevX;
            double dY = AMC.dYCalib*currentLine.m_lfY - m_nPrevY;
            double dZ;
            // In 2.5D mode Z steps are always zero. Z is fixed once, by the line that adds the
            // first vertex.
            if(IsTwoAndHalfD) {
                dZ = 0;
                if(arVertices.Count == 0) {
                    nZStart = (int)(AMC.dZCalib*currentLine.m_lfZ);
                }
            }
            else {
                dZ = AMC.dZCalib*currentLine.m_lfZ - m_nPrevZ;
            }

            // Feed speed in thousandths of the machine maximum. Unlike SetFeedRate this is not
            // capped, so a line above the maximum gives more than 1000.
            short nsSpeed = (short)(int)((currentLine.m_lfSpeed*1000)/AMC.dFeedRate);

            // A move under one count on every axis adds no vertex. It is carried into the next
            // line's delta through the unchanged running position.
            if( (int)dX!=0 || (int)dY!=0 ||  (int)dZ!=0) {
                // The longest axis decides how many equal steps to use. 1 divided by the factor is
                // about 32512, so each step stays within the short range. A delta of 70000 gives 3
                // steps of 23333.
                int nNumVert = (int) (System.Math.Max(System.Math.Abs(dZ),
                                System.Math.Max(System.Math.Abs(dX), System.Math.Abs(dY)))*0.0000307578740157480+1);
                // The +1 above makes nNumVert at least 1, so this division and the check below
                // always hold for a nonzero move.
                double fDiv = 1.0/nNumVert;
                dX = dX*fDiv;
                dY = dY*fDiv;
                dZ = dZ*fDiv;

                if(nNumVert>0) {
                    // Each step is truncated, so the total can fall short by up to nNumVert-1
                    // counts per axis. The running position records what was actually stored.
                    short nsStepX = (short)(int)dX;
                    short nsStepY = (short)(int)dY;
                    short nsStepZ = (short)(int)dZ;
                    for(int i=0;i<nNumVert;i++) {
                        CDSAVertex dsaVertex = new CDSAVertex();
                        dsaVertex.nX = nsStepX;
                        dsaVertex.nY = nsStepY;
                        dsaVertex.nZ = nsStepZ;
                        dsaVertex.nsFeedRate = nsSpeed;
                        arVertices.Add(dsaVertex);
                        m_nPrevX += dsaVertex.nX;
                        m_nPrevY += dsaVertex.nY;
                        m_nPrevZ += dsaVertex.nZ;

                    } // end of for(int i=0;i<nNumVert;i++)
                } // end of if(nNumVert>0)

            } // end of if (int)dX!=0 || (int)dY!=0 ||  (int)dZ!=0)

        } // end of AddVertex( CPlotLineTo3D, CPlotLineTo3D, Rs232_AMC )

        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsMoreBlock(int nBlockIndex) {
            // Vertices go out in blocks of 80. With 160 vertices, indices 0 and 1 return true and
            // 2 returns false.
            return (nBlockIndex*80 < arVertices.Count ? true : false);
        }
       
        /// <summary>
        /// Block n: the bytes of vertices n*80 up to 80 more, each in its 3D NC form (8 bytes).
        /// </summary>
        public byte[] GetBlock(int nBlockIndex) {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            int nEnd = System.Math.Min((nBlockIndex+1)*80, arVertices.Count);
            for(int i=nBlockIndex*80;i<nEnd;i++) {
                sb.Append((arVertices[i] as CDSAVertex).Value3DNC);
            }
            return CDSAFileHdr.GetBytes(sb.ToString());
        }

        public int GetVertexCount() {
            return arVertices.Count;
        }
        
        /// <summary>
        /// Method: Apply the modification and base on the last line to finalize the DSA shape hdr
        /// </summary>
        /// <param name="lastLine"></param>
        /// <param name="previousLine"></param>
        /// <param name="AMC"></param>
        public void FinalizeShapeHdr(CPlotLineTo3D lastLine, CPlotLineTo3D previousLine, Rs232_AMC AMC) {
            // The count is taken from the list here, so any vertices added after this call are not
            // reflected in the header.
            nVtxCnt = arVertices.Count;

            // A shape with no vertices is a command shape only when the line type is -2. Otherwise
            // its header stays as initialized.
            if(nVtxCnt == 0) {
                Trace.WriteLine(string.Format("lastLine->m_nMCodeType={0}", lastLine.m_nMCodeType));
                if(lastLine.m_nType == -2) {
                    MCode = (short)lastLine.m_nMCodeType;
                    switch(MCode) {
                        case 999:           // M0 - Pause
                            Trace.WriteLine("M00000000000 - pause");
                            // A pause is marked by shape flag 4, which replaces the M code just
                            // stored in the same field.
                            nsShapeFlag = 4;
                            break;
                        case 800:           // Write to Auxiliary Control
                            // MCode is set above, before RegisterValue, so the 800 encoding in
                            // that setter applies.
                            DeviceAddress = lastLine.m_byteDeviceAddress;
                            RegisterValue = lastLine.m_uRegisterValue;
                            RegisterAddress = (short)lastLine.m_uRegisterAddress;
                            break;
                        default:            // Others - Invalid m-code
                            break;
                    } // end of switch( MCode )
                } // end of if(lastLine.m_nType == -2)
            } // end of if( nVtxCnt == 0  )
            else {
                Trace.WriteLine("-------->Line.... ");
                int lastLineX = (int)(AMC.dXCalib*lastLine.m_lfX);
                int lastLineY = (int)(AMC.dYCalib*lastLine.m_lfY);
                int lastLineZ = (int)(AMC.dZCalib*lastLine.m_lfZ);
                // Tool type 2 never gets the parking flag.
                if(lastLine.m_nsToolType == 2) {
                    nsShapeFlag = 0;
                }
                else if(nXStart==lastLineX && nYStart==lastLineY && nZStart==lastLineZ) {
                    if(nVtxCnt>1) {
                        nsShapeFlag = 1;
                    }
                    else {
                        nsShapeFlag = 0;
                    }
                }
                else {
                    nsShapeFlag = 0;
                }
            }
        } // end of FinalizeShapeHdr( CPlotLineTo3D, CPlotLineTo3D, Rs232_AMC )


        /// <summary>
        /// Method: Check the vertex count and split the dsa shape into another dsa shape
        /// Add split shape into list
        /// </summary>
        /// <param name="arShapesTemp"></param>
        public void SplitVertexCountOverMax(ArrayList arShapesTemp) {
            // The vertex count must fit a short header count, so shapes of 32767 vertices or more
            // are split into pieces of up to 32767.
            if( arVertices.Count < 32767) {
                arShapesTemp.Add(this);
            }
            else {
                int nArVerticesCnt = arVertices.Count;
                // 70000 vertices give 3 pieces: 0 to 32767, 32767 to 65534 and 65534 to 70000. An
                // exact multiple such as 65534 gives 2 full pieces.
                int nSplitDsaShapeCnt = ((nArVerticesCnt-1)/32767)+1;

                for(int nSplitDsaShapeIndex=0;nSplitDsaShapeIndex<nSplitDsaShapeCnt;nSplitDsaShapeIndex++) {
                    int nStart = nSplitDsaShapeIndex*32767;
                    int nEnd;
                    // Only the last piece takes the remainder.
                    if(nSplitDsaShapeIndex+1 < nSplitDsaShapeCnt) {
                        nEnd = ((nSplitDsaShapeIndex*32767)+32767);
                    }
                    else {
                       nEnd = arVertices.Count;
                    }
                    Trace.WriteLine(string.Format("Count={2}, Start={0}, End={1}", nStart, nEnd, arVertices.Count));
                    CDSAShape dsaShapeCopy = new CDSAShape(this, nStart, nEnd);
                    arShapesTemp.Add(dsaShapeCopy);
                }
            }

            

        } // end of SplitVertextCountOverMax(ArrayList)

    } // end of class CDSAShape

} // end of namespace galtarex
