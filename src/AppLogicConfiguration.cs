using System.IO;

namespace Agilent.MassSpectrometry.DataAnalysis.Quantitative
{
  /// <summary>
  /// Reads the AppLogic settings for the *Config classes: from the local configuration
  /// of AppConfiguration, or the default while AppConfiguration is not initialized.
  /// </summary>
  public sealed class AppLogicConfiguration
  {
    /// <summary>
    /// Static access only.
    /// </summary>
    private AppLogicConfiguration()
    {
    }

    /// <summary>
    /// Gets a string setting of the local configuration, or the default.
    /// </summary>
    public static string GetLocalValue( string group, string section, string setting, string defaultValue )
    {
      // This is null before Initialize and after Cleanup, so callers get the default instead of an
      // exception at those times.
      AppConfiguration config = AppConfiguration.GetLocalConfiguration();
      return ( config == null ) ? defaultValue : config.GetValue( group, section, setting, defaultValue );
    }

    /// <summary>
    /// Gets a bool setting of the local configuration, or the default.
    /// </summary>
    public static bool GetLocalValue( string group, string section, string setting, bool defaultValue )
    {
      AppConfiguration config = AppConfiguration.GetLocalConfiguration();
      return ( config == null ) ? defaultValue : config.GetValue( group, section, setting, defaultValue );
    }

    /// <summary>
    /// Gets a double setting of the local configuration, or the default.
    /// </summary>
    public static double GetLocalValue( string group, string section, string setting, double defaultValue )
    {
      AppConfiguration config = AppConfiguration.GetLocalConfiguration();
      return ( config == null ) ? defaultValue : config.GetValue( group, section, setting, defaultValue );
    }

    /// <summary>
    /// Gets a long setting of the local configuration, or the default.
    /// </summary>
    public static long GetLocalValue( string group, string section, string setting, long defaultValue )
    {
      AppConfiguration config = AppConfiguration.GetLocalConfiguration();
      return ( config == null ) ? defaultValue : config.GetValue( group, section, setting, defaultValue );
    }

    /// <summary>
    /// Gets a short setting of the local configuration, or the default.
    /// </summary>
    public static short GetLocalValue( string group, string section, string setting, short defaultValue )
    {
      AppConfiguration config = AppConfiguration.GetLocalConfiguration();
      return ( config == null ) ? defaultValue : config.GetValue( group, section, setting, defaultValue );
    }

    /// <summary>
    /// Gets the whole text of a file, or the default when the file does not exist.
    /// </summary>
    public static string GetUserStringFromFile( string filePath, string defaultValue )
    {
      // Read failures such as a locked or unreadable file still throw; only a missing file gives
      // the default.
      return File.Exists( filePath ) ? File.ReadAllText( filePath ) : defaultValue;
    }
  }
}
