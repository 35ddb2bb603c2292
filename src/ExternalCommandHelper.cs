using System;
namespace UIFrameworkServices
{
  
  ///
  ///<summary>
  /// This class is used to help with executing external commands from the UI 
  ///</summary>

  public class ExternalCommandHelper
  {
    ///
    ///<summary>
    /// Command journal string to be saved
    ///</summary>
    
    public static string ExecuteExternalCommandJournalString = null;

    ///
    ///<summary>
    /// Gets the command component of the journal string
    ///</summary>
    ///<returns>
    /// Command ID given a command journal string.
    ///</returns>
    public static string getCommandId(string journalStr)
    {
      // Takes the text between the first and last colon; with "A:B:C" the start is 2, the end 2
      // and the length 1, giving "B".
      int nStart = journalStr.IndexOf(':') + 1;
      int nEnd = journalStr.LastIndexOf(':') - 1;
      // With one colon or none the length comes out at or below zero, so Substring throws or
      // returns an empty string.
      int nLength = nEnd - nStart + 1;
      return journalStr.Substring(nStart, nLength);
    }
  }
}
