namespace UIFrameworkServices
{
  ///
  ///<summary>
  /// Service that gets the state of the design options.
  ///</summary>

  public partial class DesignOptionService
  {
    ///
    ///<summary>
    /// Whether design options are enabled.
    ///</summary>

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool isDesignOptionsEnabled()
    {
      // Reads the flag from the current options object fetched on each call, so it is never
      // cached.
      return DesignOptionService_isDesignOptionsEnabled(getOptions());
    }
  }
}
