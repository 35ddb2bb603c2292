/*
 * Wraps a provider parameter and may own a nested look-up. Severing connections cuts its own base
 * connections first, then those of each nested accessor, and empties the nested cache. Disposal
 * goes through severConnections before the base class cleans up.
 */
using System;
using System.Runtime.InteropServices;

using System.Windows;
using System.Windows.Controls;

namespace UIFrameworkServices
{
#region Manual Code

  public class WPFParameterAccess : WPFParameterAccessBase
  {
    protected NestedParameterLookUp m_nestedParams;
    
    /// <summary>
    /// Vanilla constructor.
    /// </summary>
    protected WPFParameterAccess()
    {
    }

    /// <summary>
    /// Normal Constructor.
    /// </summary>
    /// <param name="key">Provider ID.</param>
    /// <param name="paramIdStr">Id of the parameter being edited.</param>
    public WPFParameterAccess(string key, string paramIdStr)
      : base(key, paramIdStr)
    {
    }

    /// <summary>
    /// Sever the ammo connections.
    /// </summary>
    public override void severConnections()
    {
      base.severConnections();

      // The field is read once into a local so the check and both calls use the same reference;
      // null means no nested parameters, and only the base connections are severed.
      NestedParameterLookUp nested = m_nestedParams;
      if (null != nested)
      {
        nested.severConnections();
        // Clear out the accessors.
        nested.clearAccessors();
      }
    }

    #region Properties

    /// <summary>
    /// Gets the nested parameter look-up.
    /// </summary>
    public NestedParameterLookUp NestedParameters
    {
      get { return m_nestedParams; }
    }

    #endregion Properties

    [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      if (disposing)
      {
        try
        {
          // The finally block runs base disposal even if severing throws.
          WPFParameterAccess_Dispose();
        }
        finally
        {
          base.Dispose(true);
        }
      }
      else
      {
        try
        {
          // Nothing is released on the finalize path.
          WPFParameterAccess_Finalize();
        }
        finally
        {
          base.Dispose(false);
        }
      }
    }

    unsafe void WPFParameterAccess_Dispose()
    {
      severConnections();
    }

    unsafe void WPFParameterAccess_Finalize()
    {
    }
  }

#endregion Manual Code

}
