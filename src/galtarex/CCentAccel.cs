using System;
using System.Linq;
using System.Runtime.InteropServices;
using pritatra_registry;

namespace galtarex {
    /// <summary>
    /// Cornering speed limits and a linear acceleration kept in the registry under fixed value
    /// names.
    /// </summary>
    public class CCentAccel {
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
            // Fallback values, formatted and passed with each value name when reading the
            // registry.
            m_dMaxRadius = 0.000f;
            m_dMaxFeedRate = 400.000f;
            m_dMinRadius = 0.000f;
            m_dMinFeedRate = 20.000f;
            m_dLinearAcceleration = 10.000f;
            m_dFeedRate = 50.000f; 
            m_bApplyFlag = false;
            // Reads at once, so a new instance reflects what was last written.
            ReadCentAccelFromRegistry();
        }
        //! CCentAccel::ReadCentAccelFromRegistry()
        //! Read centripetal acceleration parameters from registry
        public void ReadCentAccelFromRegistry() {
            string strKey;
            string strValue;
            string strRegValue;

            strValue = "CCentAccelMaxRadius";
            // The current value is formatted to three decimals and passed along with the value
            // name.
            strKey = string.Format("{0:0.000}", MaxRadius);
            strRegValue = m_Registry.ReadRegistry(strValue,strKey);
            MaxRadius = Convert.ToDouble(strRegValue);

            strValue = "CCentAccelMaxFeedRate";
            strKey = string.Format("{0:0.000}",MaxFeedRate);
            strRegValue = m_Registry.ReadRegistry(strValue, strKey);
            MaxFeedRate = Convert.ToDouble(strRegValue);

            strValue = "CCentAccelMinRadius";
            strKey = string.Format("{0:0.000}", MinRadius);
            strRegValue = m_Registry.ReadRegistry(strValue, strKey);
            MinRadius = Convert.ToDouble(strRegValue);

            strValue = "CCentAccelMinFeedRate";
            strKey = string.Format("{0:0.000}",MinFeedRate);
            strRegValue = m_Registry.ReadRegistry(strValue, strKey);
            MinFeedRate = Convert.ToDouble(strRegValue);
            
            strValue = "CCentAccelApplyFlag";
            strKey = string.Format("{0}", ApplyFlag);
            strRegValue = m_Registry.ReadRegistry(strValue, strKey);
            // Convert.ToBoolean accepts only "True" or "False", ignoring case, which is what "{0}"
            // formatting of a bool produces.
            ApplyFlag = Convert.ToBoolean(strRegValue);

            strValue = "CCentAccelLinearAcceleration";
            strKey = string.Format("{0:0.000}", LinearAcceleration);
            strRegValue = m_Registry.ReadRegistry(strValue, strKey);
            LinearAcceleration = Convert.ToDouble(strRegValue);
            
        }//! CCentAccel::ReadCentAccelFromRegistry()

        //! CCentAccel::WriteCentAccelToRegistry()
        //! Write centripetal acceleration parameters to registry
        public void WriteCentAccelToRegistry( ) {
            // Same value names as the read. The order of writes does not matter.
            string strValue;
            double dKey;
            string strKey;

            // Three decimals are kept, so finer values are rounded when saved.
            dKey = MaxRadius;
            strKey = string.Format("{0:0.000}", dKey);
            strValue = "CCentAccelMaxRadius";
            m_Registry.WriteRegistry(strValue, strKey);

            dKey = MinFeedRate;
            strKey = string.Format("{0:0.000}", dKey);
            strValue = "CCentAccelMinFeedRate";
            m_Registry.WriteRegistry(strValue, strKey);

            dKey = MinRadius;
            strKey = string.Format("{0:0.000}", dKey);
            strValue = "CCentAccelMinRadius";
            m_Registry.WriteRegistry(strValue, strKey);

            dKey = MaxFeedRate;
            strKey = string.Format("{0:0.000}", dKey);
            strValue = "CCentAccelMaxFeedRate";
            m_Registry.WriteRegistry(strValue, strKey);

            bool bKey = ApplyFlag;
            strKey = string.Format("{0}", bKey);
            strValue = "CCentAccelApplyFlag";
            m_Registry.WriteRegistry(strValue, strKey);

            dKey = LinearAcceleration;
            strKey = string.Format("{0:0.000}", dKey);
            strValue = "CCentAccelLinearAcceleration";
            m_Registry.WriteRegistry(strValue, strKey);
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
        /// FeedRate is neither read nor written with the registry, so it is 50 on every new
        /// instance.
        /// </summary>
        public double FeedRate {
            get { return m_dFeedRate; }
            set { m_dFeedRate = value; }
        }



    } // end of class
} // end of namespace
