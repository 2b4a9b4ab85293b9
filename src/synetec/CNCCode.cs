using System;

namespace synetec {
    /// <summary>
    /// Base class of all NC Code seen in NCCodeTranslate module
    /// </summary>
    public class CNCCode {
        /// <summary>
        /// One letter and its unparsed text, plus where it sits in the source expression.
        /// </summary>
        public char   m_cCode;              //! NC code letter
        public string m_strCodeVal;         //! NC code value
        public uint  m_nStartChar;          //! Starting character on overall expression
        public uint  m_nEndChar;            //! Ending character on overall expression

        /// <summary>
        /// Initializes the member variables of the class
        /// </summary>
        public CNCCode() {
            m_cCode = '\0';
            m_strCodeVal = "";
            m_nStartChar = 0;
            m_nEndChar = 0;
        }
        //! --------------------------------------------------------------------------
        //!
        //! CNCCode:ThrowErrorMsg - throw an error message
        //!
        //! Inputs:
        //!     int         nLineNumber         - 0 based line number of the error
        //!     string      strErrorMessage     - name of the invalid value
        //! 
        //! Outputs:
        //!     void
        //!
        //! --------------------------------------------------------------------------
        public void ThrowErrorMsg(int nLineNumber, string strErrorMessage) {
            // Always throws. Callers that catch conversion failures rely on this to never return a
            // default value.
            nLineNumber = nLineNumber+1;  // We use 0 based but prefer 1 based when giving users feedback
            throw new Exception( 
                string.Format("Error Found at Line Number {0}.\r\nInvalid " + "{1}" + 
                    " Value\r\n\r\nPlease correct error before sending to machine!!!",
                    nLineNumber,
                    strErrorMessage
                    ));
            
        }//! end of CNCCode::ThrowErrorMsg(int,string)

        //! --------------------------------------------------------------------------
        //!
        //! CNCCode:ToDouble - convert string into scaled double
        //!
        //! Inputs:
        //!
        //! Outputs:
        //!     double      Double value of internal string
        //!
        //! Control Flow:
        //! 
        //!     We convert the internal string to a double and return it.  If it throws
        //! an error we output an error message.
        //! 
        //! --------------------------------------------------------------------------
        public double ToDouble(int nLineNumber, double dScale, string strNCCode) {
            double ret = 0;
            try {
                ret = System.Convert.ToDouble(m_strCodeVal);
                // The scale is applied only after a good parse, so "2.5" with scale 1000 returns
                // 2500.
                ret *=   dScale;
            }
            catch( Exception ) {
                ThrowErrorMsg( nLineNumber, strNCCode );
            }

            // Reached only when the parse succeeded, since the catch always throws.
            return ret;
            
        } //! end of CNCCode::ToDouble(int,double,string)

        //! --------------------------------------------------------------------------
        //!
        //! CNCCode:ToDouble - convert string into double
        //!
        //! Inputs:
        //!
        //! Outputs:
        //!     double      Double value of internal string
        //!
        //! Control Flow:
        //! 
        //!     We convert the internal string to a double and return it.  If it throws
        //! an error we output an error message.
        //! 
        //! --------------------------------------------------------------------------
        public double ToDouble(int nLineNumber, string strNCCode) {

            double ret = 0;
            try {
                ret = System.Convert.ToDouble(m_strCodeVal);
            }
            catch( Exception ) {
                ThrowErrorMsg( nLineNumber, strNCCode );
            }

            return ret;
            
       } //! end of CNCCode::ToDouble(int,string)

        //! --------------------------------------------------------------------------
        //!
        //! CNCCode:ToInt32 - convert string into long
        //!
        //! Inputs:
        //!
        //! Outputs:
        //!     long        Long value of internal string
        //!
        //! Control Flow:
        //! 
        //!     We convert the internal string to a long and return it.  If it throws
        //! an error we output an error message.
        //! 
        //! --------------------------------------------------------------------------
        public int ToInt32(int nLineNumber, string strNCCode) {

            int ret = 0;
            try {
                // Text with a fraction, such as "2.5", does not parse and is reported as invalid.
                ret = System.Convert.ToInt32(m_strCodeVal);
            }
            catch( Exception ) {
                ThrowErrorMsg( nLineNumber, strNCCode );
            }

            return ret;

        } //! end of CNCCode::ToInt32(int,string)

        //! --------------------------------------------------------------------------
        //!
        //! CNCCode:ToUInt32 - convert string into dword
        //!
        //! Inputs:
        //!
        //! Outputs:
        //!     dword       dword value of internal string
        //!
        //! Control Flow:
        //! 
        //!     We convert the internal string to a dword and return it.  If it throws
        //! an error we output an error message.
        //! 
        //! --------------------------------------------------------------------------
        public uint ToUInt32(int nLineNumber, string strNCCode) {

            uint ret = 0;
            try {
                // Negative text is out of range for uint and is reported as invalid.
                ret = System.Convert.ToUInt32(m_strCodeVal);
            }
            catch( Exception ) {
                ThrowErrorMsg( nLineNumber, strNCCode );
            }

            return ret;
            
        } //! end of CNCCode::ToUInt32(int,string)

        /// <summary>
        /// Turns a tool number into a one-bit mask. Tools 1 to 16 map to bit tool-1, so tool 3
        /// gives 4. Tools 101 to 116 give 0.
        /// </summary>
        public int ToPRITATRATool(int nLineNumber) {

            int nTool;
            int nToolMask = 0;

            try {
                nTool = System.Convert.ToInt32(m_strCodeVal);
                if(nTool>0 && nTool<=16) {
                    nToolMask = (1 << (nTool-1));
                }
                else if(nTool>100 && nTool <=116) {
                    nTool = -100;
                    nToolMask = 0;
                }
                else {
                    // Thrown inside the try, so the catch below receives it and reports it again
                    // with the "Tool" message.
                    ThrowErrorMsg( nLineNumber, "Tool( Value Out of Range)" );
                }
            }
            catch(Exception ) {
                ThrowErrorMsg( nLineNumber, "Tool" );
            }
            
            return nToolMask;
        }

        /// <summary>
        /// Classifies the same ranges as ToPRITATRATool. 1 to 16 is type 1 and 101 to 116 is type
        /// 2, which FinalizeShapeHdr treats as never parking.
        /// </summary>
        public int ToPRITATRAToolType(int nLineNumber) {
            int nTool;
            int nToolType = 0;

            try {
                nTool = System.Convert.ToInt32(m_strCodeVal);
                if(nTool>0 && nTool<=16) {
                    nToolType = 1;
                }
                else if(nTool>100 && nTool <=116) {
                    nToolType = 2;
                }
                else {
                    // As in ToPRITATRATool, this is caught below and reported again as "Tool
                    // Type".
                    ThrowErrorMsg( nLineNumber, "Tool Type(Value Out of Range)" );
                }
            }
            catch(Exception ) {
                ThrowErrorMsg( nLineNumber, "Tool Type" );
            }

            return nToolType;
        }

        /// <summary>
        /// Clear the NC code string value
        /// </summary>
        public void ClearNCCodeValue() {
            m_strCodeVal = "";
        }
    }
}
