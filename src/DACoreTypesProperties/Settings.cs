/*
 * Lazily creates one shared Settings instance on the first read of Value, under a lock on
 * m_SyncObject, so threads that read it at the same time get the same object.
 */
#pragma warning disable 1591

namespace Agilent.MassSpectrometry.DataAnalysis.DACoreTypesProperties
{
	internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
	{
		private static Settings m_Value;

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public static Settings Value
		{
			get
			{
				if ((Settings.m_Value == null))
				{
					System.Threading.Monitor.Enter(Settings.m_SyncObject);
					try
					{
						// Checked again inside the lock because another thread may have created
						// the instance after the first check but before this thread got the lock.
						if ((Settings.m_Value == null))
						{
							Settings.m_Value = new Settings();
						}
					}
					finally
					{
						System.Threading.Monitor.Exit(Settings.m_SyncObject);
					}
				}
				return Settings.m_Value;
			}
		}

		public Settings()
		{
		}

		private static object m_SyncObject = new object();
	}
}
