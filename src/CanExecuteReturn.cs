namespace UIFrameworkServices
{
  ///
  ///<summary>
  /// Structure to hold the return values from calling CanExecuteCommand
  ///</summary>

  public struct CanExecuteReturn
  {
    ///
    ///<summary>
    /// Whether the command can be executed
    ///</summary>

    public bool Enabled { get; set; }

    ///
    ///<summary>
    /// Whether the command is available
    ///</summary>

    public bool Visible { get; set; }
  };
}
