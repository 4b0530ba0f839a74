namespace FenneVan.Properties
{
  /// <summary>
  /// Resources.resx を読み出すクラス
  /// </summary>
  internal static class Resources
  {
    private static System.Resources.ResourceManager resourceMan;

    internal static System.Resources.ResourceManager ResourceManager
    {
      get
      {
        if (resourceMan == null)
        {
          resourceMan = new System.Resources.ResourceManager("FenneVan.Properties.Resources", typeof(Resources).Assembly);
        }
        return resourceMan;
      }
    }

    internal static System.Drawing.Icon QzPoz
    {
      get { return (System.Drawing.Icon)ResourceManager.GetObject("QzPoz"); }
    }
  }
}
