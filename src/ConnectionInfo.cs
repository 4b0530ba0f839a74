using System;

namespace FenneVan
{
  /// <summary>
  /// 近くにある通信候補
  /// </summary>
  public class ConnectionInfo
  {
    /// <summary>
    /// Filled from the serial port list; for TCP connections Open uses Description instead.
    /// </summary>
    public string Name; //Serial COM port
    public string Description;
    public ConnectionTypes Type;
  }
}
