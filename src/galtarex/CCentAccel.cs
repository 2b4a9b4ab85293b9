/*
 * Holds centripetal acceleration settings (radius and feed-rate limits, an apply flag, linear
 * acceleration and a feed rate), starting from built-in defaults that are then overridden from the
 * registry when the object is constructed. Every persisted value goes through the CAXYZReg wrapper
 * as text under a fixed value name. On reading, the value currently held is formatted and passed
 * as the fallback, so a missing entry leaves the default in place. WriteCentAccelToRegistry stores
 * the same six entries in the same text format, so the next read gets them back.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using pritatra_registry;

namespace galtarex {
    public class CCentAccel {
        /// <summary>
        /// Each instance creates its own registry wrapper, and every read and write in this class
        /// goes through it by value name.
        /// </summary>
        private CAXYZReg m_Registry;
        private double m_dMaxRadius;
        private double m_dMaxFeedRate;
        private double m_dMinRadius;
        private double m_dMinFeedRate;
        private bool m_bApplyFlag;
        private double m_dFeedRate;
        private double m_dLinearAcceleration;
       
        public CCentAccel() {
            m_Registry = new CAXYZReg();
            // These defaults must be assigned before ReadCentAccelFromRegistry runs, because each
            // one becomes the fallback text for its registry entry.
            m_dMaxRadius = 0.000f;
            m_dMaxFeedRate = 400.000f;
            m_dMinRadius = 0.000f;
            m_dMinFeedRate = 20.000f;
            m_dLinearAcceleration = 10.000f;
            m_dFeedRate = 50.000f; 
            m_bApplyFlag = false;
            // A stored entry that does not parse makes Convert throw FormatException, and that
            // exception escapes from this constructor.
            ReadCentAccelFromRegistry();
        }
        //! CCentAccel::ReadCentAccelFromRegistry()
        //! Read centripetal acceleration parameters from registry
        public void ReadCentAccelFromRegistry() {
            string strDefault;
            string strValueName;
            string strRegValue;

            strValueName = "CCentAccelMaxRadius";
            strDefault = string.Format("{0:0.000}", MaxRadius);
            strRegValue = m_Registry.ReadRegistry(strValueName,strDefault);
            MaxRadius = Convert.ToDouble(strRegValue);

            strValueName = "CCentAccelMaxFeedRate";
            strDefault = string.Format("{0:0.000}",MaxFeedRate);
            strRegValue = m_Registry.ReadRegistry(strValueName, strDefault);
            MaxFeedRate = Convert.ToDouble(strRegValue);

            strValueName = "CCentAccelMinRadius";
            strDefault = string.Format("{0:0.000}", MinRadius);
            strRegValue = m_Registry.ReadRegistry(strValueName, strDefault);
            MinRadius = Convert.ToDouble(strRegValue);

            strValueName = "CCentAccelMinFeedRate";
            strDefault = string.Format("{0:0.000}",MinFeedRate);
            strRegValue = m_Registry.ReadRegistry(strValueName, strDefault);
            MinFeedRate = Convert.ToDouble(strRegValue);
            
            strValueName = "CCentAccelApplyFlag";
            // A bool formats as "True" or "False", both of which Convert.ToBoolean accepts when
            // the fallback is returned.
            strDefault = string.Format("{0}", ApplyFlag);
            strRegValue = m_Registry.ReadRegistry(strValueName, strDefault);
            // A stored string other than a true/false word, such as "1", makes this throw.
            ApplyFlag = Convert.ToBoolean(strRegValue);

            strValueName = "CCentAccelLinearAcceleration";
            strDefault = string.Format("{0:0.000}", LinearAcceleration);
            strRegValue = m_Registry.ReadRegistry(strValueName, strDefault);
            LinearAcceleration = Convert.ToDouble(strRegValue);
            
        }//! CCentAccel::ReadCentAccelFromRegistry()

        //! CCentAccel::WriteCentAccelToRegistry()
        //! Write centripetal acceleration parameters to registry
        public void WriteCentAccelToRegistry( ) {
            string strValueName;
            double dValue;
            string strValue;

            // Each value is written with three decimals, so any finer precision set through a
            // property is rounded before it is stored.
            dValue = MaxRadius;
            strValue = string.Format("{0:0.000}", dValue);
            strValueName = "CCentAccelMaxRadius";
            m_Registry.WriteRegistry(strValueName, strValue);

            dValue = MinFeedRate;
            strValue = string.Format("{0:0.000}", dValue);
            strValueName = "CCentAccelMinFeedRate";
            m_Registry.WriteRegistry(strValueName, strValue);

            dValue = MinRadius;
            strValue = string.Format("{0:0.000}", dValue);
            strValueName = "CCentAccelMinRadius";
            m_Registry.WriteRegistry(strValueName, strValue);

            dValue = MaxFeedRate;
            strValue = string.Format("{0:0.000}", dValue);
            strValueName = "CCentAccelMaxFeedRate";
            m_Registry.WriteRegistry(strValueName, strValue);

            // The flag is written as "True" or "False", which is the form
            // ReadCentAccelFromRegistry parses back.
            bool bValue = ApplyFlag;
            strValue = string.Format("{0}", bValue);
            strValueName = "CCentAccelApplyFlag";
            m_Registry.WriteRegistry(strValueName, strValue);

            dValue = LinearAcceleration;
            strValue = string.Format("{0:0.000}", dValue);
            strValueName = "CCentAccelLinearAcceleration";
            m_Registry.WriteRegistry(strValueName, strValue);
        }//! CCentAccel::WriteCentAccelToRegistry()

        

        public double MaxRadius {
            get { return m_dMaxRadius; }
            set { m_dMaxRadius = value; }
        }

        public double MaxFeedRate {
            get { return m_dMaxFeedRate; }
            set { m_dMaxFeedRate = value; }
        }

        public double MinRadius {
            get { return m_dMinRadius; }
            set { m_dMinRadius = value; }
        }

        public double MinFeedRate {
            get { return m_dMinFeedRate; }
            set { m_dMinFeedRate = value; }
        }

        /// <summary>
        /// The MarshalAs attributes pass the flag as a single byte when it crosses into unmanaged
        /// code.
        /// </summary>
        public bool ApplyFlag {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return m_bApplyFlag; }
            [param: MarshalAs(UnmanagedType.U1)]
            set { m_bApplyFlag = value; }
        }

        public double LinearAcceleration {
            get { return m_dLinearAcceleration; }
            set { m_dLinearAcceleration = value; }
        }

        /// <summary>
        /// FeedRate is never read from or written to the registry, so it keeps the constructor's 50
        /// unless a caller sets it.
        /// </summary>
        public double FeedRate {
            get { return m_dFeedRate; }
            set { m_dFeedRate = value; }
        }



    } // end of class
} // end of namespace
