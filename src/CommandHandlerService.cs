namespace UIFrameworkServices
{
  /// <summary>
  /// Service to handle commands
  /// </summary>
  public class CommandHandlerService
  {
  }
}
