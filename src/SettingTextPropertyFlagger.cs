/*
 * Sets the setting-text flag on a WPFCollectionParameterAccess when constructed and clears it on
 * Dispose, so a using block scopes the flag.
 */
using System;
using System.Runtime.InteropServices;

namespace UIFrameworkServices
{
    internal class SettingTextPropertyFlagger : IDisposable
    {
		private WPFCollectionParameterAccess m_pAccess;
		public SettingTextPropertyFlagger(WPFCollectionParameterAccess pAccess)
		{
			m_pAccess = pAccess;
			m_pAccess.setSettingTextFlag(true);
		}

		private void ClearSettingTextFlag()
		{
			m_pAccess.setSettingTextFlag(false);
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// The flag is cleared only when disposing is true; a call with false leaves it set.
			if (disposing)
			{
				m_pAccess.setSettingTextFlag(false);
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
    }
}
