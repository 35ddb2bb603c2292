using System;

namespace UIFrameworkServices
{
  /// <summary>
  /// ApplicationException - Deriving class of System.Exception, they are used for throwing exception objects when a Revit system-level error has occurred (for example, when we cannot find something in the Revit database, Revit has run out of transaction records, and so on.). They may be thrown by Revit API functions; however, they should always be caught and dealt with (for example, by ensuring that the UI and database are restored to a coherent state, displaying information to the user, and so on), rather than allowing Revit to crash.
  /// </summary>
  public partial class RevitApplicationException : Exception
  {
    #region Public Interface

    /// <summary>Constructor</summary>
    /// <param name="parent">The parent. </param>
    public RevitApplicationException(RevitApplicationException parent)
                : base(parent.Message)
    {
      // Only the message is carried over; the inner exception and stack of the argument are not
      // kept.
    }

    /// <summary>Constructor</summary>
    /// <param name="e">The native exception whose message this one carries. </param>
    public unsafe RevitApplicationException(ApplicationException * e)
                : base(new string(WString_c_str(ApplicationException_getMessage(e))))
    {
    }

    #endregion // Public Interface
  }

  #region Internal Use Only

  #region C++ Class Wrappers

  public partial class ExceptionService
  {
    #region Managed Code

    #region Public Interface

    /// <summary>If we catch an ApplicationException type exception we rethrow a managed peer that will do the same thing.</summary>
    public static unsafe void displayExceptionErrorAndRethrowAsManaged(ApplicationException * e)
    {
      // Shows the error before throwing, so the user sees it even when a caller catches the
      // managed exception.
      displayExceptionError(DesktopApplication.desktopGetADocument());
      // Always throws, so control never returns to the caller.
      throw new RevitApplicationException(e);
    }

    #endregion // Public Interface

    #endregion Managed Code
  }

  #endregion C++ Class Wrappers

  #endregion Internal Use Only
}
