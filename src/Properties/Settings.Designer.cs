#pragma warning disable 1591

namespace Agilent.MassSpectrometry.DataAnalysis.Quantitative.Properties {
    
    
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings m_Value;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static Settings Value {
            get {
                if (m_Value==null) {
                    System.Threading.Monitor.Enter(m_SyncObject);
                    try {
                        if (m_Value==null) {
                            m_Value = new Settings();
                        }
                    }
                    finally {
                        System.Threading.Monitor.Exit(m_SyncObject);
                    }
                }
                return m_Value;
            }
        }
		private static object m_SyncObject = new object();
    }
}

#pragma warning restore 1591
