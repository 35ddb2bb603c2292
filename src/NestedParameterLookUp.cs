/*
 * Caches parameter accessors by parameter id for one provider key, building an accessor the first
 * time an id is indexed and returning that same object afterwards. Disposing severs the
 * connections of every cached accessor and then empties the cache, while the finalize path does
 * nothing. FakeNestedParameterLookUp uses an empty provider key, fills the same cache with
 * FakeWPFParameterAccess objects whose values are fixed, and chains its own cleanup to the base
 * class.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
namespace UIFrameworkServices
{
  public class NestedParameterLookUp : System.IDisposable
  {
    protected string m_providerKey;
    protected Dictionary<string, WPFParameterAccess> m_paramAccessors;

    /// <summary>
    /// Normal constructor
    /// </summary>
    /// <param name="providerKey">The ID of the provider that owns this parameter.</param>
    public NestedParameterLookUp(string providerKey)
    {
      m_providerKey = providerKey;
      m_paramAccessors = new Dictionary<string, WPFParameterAccess>();
    }

    /// <summary>
    /// Called with true from Dispose(); the false path only runs the empty finalize step, so no
    /// managed objects are touched then.
    /// </summary>
    [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      if (disposing)
      {
        NestedParameterLookUp_Dispose();
      }
      else
      {
        NestedParameterLookUp_Finalize();
      }
    }

    public void Dispose()
    {
      Dispose(true);
      // Cleanup has already run, so the runtime is told not to finalize this object.
      GC.SuppressFinalize(this);
    }

    unsafe void NestedParameterLookUp_Dispose()
    {
      // Severing must come first because it walks the cached accessors; clearing first would leave
      // them connected but unreachable.
      severConnections();
      m_paramAccessors.Clear();
    }

    unsafe void NestedParameterLookUp_Finalize()
    {
    }

    public void clearAccessors()
    {
      m_paramAccessors.Clear();
    }

    /// <summary>
    /// Sever the ammo connections.
    /// </summary>
    public void severConnections()
    {
      foreach (WPFParameterAccess access in m_paramAccessors.Values)
      {
        access.severConnections();
      }
    }

    /// <summary>
    /// Indexed interface you use to access the parameter accessors by parameter id.
    /// </summary>
    public virtual WPFParameterAccess this[string paramIdStr]
    {
      get
      {
        WPFParameterAccess result = null;
        // Example: indexing "Width" twice creates one accessor on the first call and returns that
        // same instance on the second; a null id makes the dictionary throw.
        if (!m_paramAccessors.TryGetValue(paramIdStr, out result))
        {
          result = new WPFParameterAccess(m_providerKey, paramIdStr);
          m_paramAccessors.Add(paramIdStr, result);
        }
        return result;
      }
    }
  }

  /// <summary>
  /// Handle used to provide indexed access to all of the WPF parameters.
  /// </summary>
  public class FakeNestedParameterLookUp : NestedParameterLookUp
  {
    public FakeNestedParameterLookUp()
      : base("")
    {
    }

    [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      if (disposing)
      {
        try
        {
          // The finally block runs base cleanup even if this step throws; since the cache is
          // cleared here, the base pass has nothing left to sever.
          FakeNestedParameterLookUp_Dispose();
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
          FakeNestedParameterLookUp_Finalize();
        }
        finally
        {
          base.Dispose(false);
        }
      }
    }

    unsafe void FakeNestedParameterLookUp_Dispose()
    {
      severConnections();
      clearAccessors();
    }

    unsafe void FakeNestedParameterLookUp_Finalize()
    {
    }

    /// <summary>
    /// Indexer which returns an empty FakeWPFParameterAccess for the given parameter id.
    /// </summary>
    public override WPFParameterAccess this[string paramIdStr]
    {
      get
      {
        WPFParameterAccess result = null;

        if (!m_paramAccessors.TryGetValue(paramIdStr, out result))
        {
          // Fakes are cached too, so repeated lookups of an id share one object.
          result = new FakeWPFParameterAccess();
          m_paramAccessors.Add(paramIdStr, result);
        }
        return result;
      }
    }
  }
}
