/*
 * Loads an application-level (ConfigurationUserLevel.None) and a per-user roaming .NET
 * configuration for one executable, and gives string, typed and whole-section access to them
 * through two static instances. Initialize builds both instances. Each one opens its files under a
 * named mutex and works on temporary copies, so edits stay in memory until Save or Cleanup writes
 * the user instance back. The roaming instance is tied to a file whose path is rebuilt from the
 * executable's file name and file version, and saving copies the temporary user file onto that
 * path. Cleanup, called last, can save first, then deletes the temporary files and clears both
 * instances.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;

namespace Agilent.MassSpectrometry.DataAnalysis.Quantitative
{
  /// <summary>
  /// AppConfiguration class
  /// This is utility class that encapsulates all calls related to user's
  /// configuration file.
  /// </summary>
  /// 
  public sealed class AppConfiguration
  {
    #region Local Definition
    #region Local Constant and Statics

    private const string CatBase = "AppConfiguration";
    private const string CatError = "[ERROR] AppConfiguration";
    /// <summary>
    /// Name of the mutex held by Open and _Save; because it is a named mutex, it also serializes
    /// these file operations between separate processes that use the same name.
    /// </summary>
    private const string MutexName = "AppConfiguration";

    #endregion

    #region Singlteon
    /// <summary>
    /// Application-level instance; null before Initialize and after Cleanup, so
    /// GetLocalConfiguration returns null at those times.
    /// </summary>
    private static AppConfiguration s_local = null;
    /// <summary>
    /// Roaming per-user instance; null before Initialize and after Cleanup, which makes Save a
    /// no-op then.
    /// </summary>
    private static AppConfiguration s_user = null;
    #endregion

    #region Local Member Variables
    string m_exePath = null;
    Configuration m_config = null;
    private ConfigurationUserLevel m_userLevel;
    /// <summary>
    /// Path the settings belong to: the exe configuration file for the local instance, or the
    /// rebuilt per-user file for the roaming instance; _Save copies onto it and Location is derived
    /// from it.
    /// </summary>
    private string m_originalPath = null;
    /// <summary>
    /// Temporary copy of the exe configuration written by Open; the roaming instance maps it as its
    /// exe-level file, and Dispose deletes it.
    /// </summary>
    private string m_localTemp = null;
    /// <summary>
    /// Temporary user file that the roaming instance edits; it stays null for the local instance.
    /// </summary>
    private string m_userTemp = null;
    #endregion
    #endregion

    #region Public
    #region Constructor

    /// <summary>
    /// Opening happens in the constructor, so creating an instance touches the disk and may block
    /// on the mutex.
    /// </summary>
    private AppConfiguration( string exePath, ConfigurationUserLevel level )
    {
      m_exePath = exePath;
      m_userLevel = level;
      Open();
    }
    #endregion

    #region Initialize
    /// <summary>
    /// Must run before any other static member, because the other static members read s_local and
    /// s_user.
    /// </summary>
    public static void Initialize( string exePath )
    {
      s_local = new AppConfiguration( exePath, ConfigurationUserLevel.None );
      s_user = new AppConfiguration( exePath, ConfigurationUserLevel.PerUserRoaming );
    }
    #endregion

    #region Cleanup
    /// <summary>
    /// Precondition: Initialize has run, since both instances are dereferenced without a check. The
    /// finally block deletes the temporary files and nulls the statics even when saving throws, and
    /// that exception still propagates.
    /// </summary>
    public static void Cleanup( bool update )
    {
      try
      {
        if ( update )
          s_user._Save();
      }
      finally
      {
        s_user.Dispose();
        s_local.Dispose();
        s_user = null;
        s_local = null;
      }
    }
    #endregion

    #region Save
    /// <summary>
    /// Persists only the user instance; no static path saves the local one.
    /// </summary>
    public static void Save()
    {
      if ( s_user != null )
        s_user._Save();
    }
    #endregion

    #region GetLocalConfiguration
    public static AppConfiguration GetLocalConfiguration()
    {
      return s_local;
    }
    #endregion

    #region GetUserConfiguration
    public static AppConfiguration GetUserConfiguration()
    {
      return s_user;
    }
    #endregion

    #region UserLevel
    public ConfigurationUserLevel UserLevel
    {
      get { return m_userLevel; }
    }
    #endregion

    #region Location
    /// <summary>
    /// For the roaming instance this is the per-version folder built in Open.
    /// </summary>
    public string Location
    {
      get { return System.IO.Path.GetDirectoryName( m_originalPath ); }
    }
    #endregion

    #region GetString
    /// <summary>
    /// Looks the setting up inside a named section group; a missing group, a missing or
    /// non-appSettings section, or a missing key each yields null rather than an exception.
    /// </summary>
    public string GetString( string groupName, string sectionName, string settingName )
    {
      ConfigurationSectionGroup group = GetGroup( groupName );
      if ( group == null )
        return null;

      AppSettingsSection section = group.Sections.Get( sectionName ) as AppSettingsSection;
      if ( section == null )
        return null;

      KeyValueConfigurationElement element = section.Settings[ settingName ];
      if ( element == null )
        return null;

      return element.Value;
    }
    /// <summary>
    /// Same lookup in a top-level section outside any group.
    /// </summary>
    public string GetString( string sectionName, string settingName )
    {
      AppSettingsSection section = m_config.Sections.Get( sectionName ) as AppSettingsSection;
      if ( section == null )
        return null;

      KeyValueConfigurationElement element = section.Settings[ settingName ];
      if ( element == null )
        return null;

      return element.Value;
    }
    #endregion

    #region SetString
    /// <summary>
    /// Creates the group and section on demand, so the first write of a setting builds the whole
    /// path; changes live only in m_config until _Save runs.
    /// </summary>
    public void SetString( string groupName, string sectionName, string settingName, string value )
    {
      if ( TraceSwitches.TraceVerbose )
        Trace.WriteLine( "SetString - UserLevel:" + m_userLevel + ", Group:" + groupName + ", Section:" + sectionName + ", Setting:" + settingName + ", Value:" + value );

      ConfigurationSectionGroup group = GetGroup( groupName );
      if ( group == null )
      {
        group = new ConfigurationSectionGroup();
        m_config.SectionGroups.Add( groupName, group );
      }

      AppSettingsSection section = group.Sections.Get( sectionName ) as AppSettingsSection;
      if ( section == null )
      {
        section = new AppSettingsSection();
        // MachineToLocalUser allows this section to be defined in user-level files, so the roaming
        // instance can store it there.
        section.SectionInformation.AllowExeDefinition = ConfigurationAllowExeDefinition.MachineToLocalUser;
        group.Sections.Add( sectionName, section );
        section.Settings.Add( settingName, value );
      }
      else
      {
        if ( section.Settings[ settingName ] == null )
          section.Settings.Add( settingName, value );
        else
        {
          // Remove then Add makes the new value replace the existing entry.
          section.Settings.Remove( settingName );
          section.Settings.Add( settingName, value );
        }
      }
    }
    /// <summary>
    /// Top-level counterpart of the grouped SetString, with the same create-on-demand and replace
    /// rules.
    /// </summary>
    public void SetString( string sectionName, string settingName, string value )
    {
      if ( TraceSwitches.TraceVerbose )
        Trace.WriteLine( "SetString - UserLevel:" + m_userLevel + ", Section:" + sectionName + ", Setting:" + settingName + ", Value:" + value );

      AppSettingsSection section = m_config.Sections.Get( sectionName ) as AppSettingsSection;
      if ( section == null )
      {
        section = new AppSettingsSection();
        section.SectionInformation.AllowExeDefinition = ConfigurationAllowExeDefinition.MachineToLocalUser;
        m_config.Sections.Add( sectionName, section );
        section.Settings.Add( settingName, value );
      }
      else
      {
        if ( section.Settings[ settingName ] == null )
          section.Settings.Add( settingName, value );
        else
        {
          section.Settings.Remove( settingName );
          section.Settings.Add( settingName, value );
        }
      }
    }
    #endregion

    #region RemoveString
    /// <summary>
    /// A missing group or section makes this a silent no-op.
    /// </summary>
    public void RemoveString( string groupName, string sectionName, string settingName )
    {
      ConfigurationSectionGroup group = GetGroup( groupName );
      if ( groupName == null )
        throw new ArgumentException();
      if ( group == null )
        return;

      AppSettingsSection section = group.Sections.Get( sectionName ) as AppSettingsSection;
      if ( section == null )
        return;
      section.Settings.Remove( settingName );
    }
    public void RemoveString( string sectionName, string settingName )
    {
      AppSettingsSection section = m_config.Sections.Get( sectionName ) as AppSettingsSection;
      if ( section == null )
        return;
      section.Settings.Remove( settingName );
    }
    #endregion

    #region GetSection
    /// <summary>
    /// Returns null when the group is absent; the section may be of any type, unlike GetString,
    /// which needs an AppSettingsSection.
    /// </summary>
    public ConfigurationSection GetSection( string groupName, string sectionName )
    {
      ConfigurationSectionGroup group = GetGroup( groupName );
      if ( group == null )
        return null;

      return group.Sections.Get( sectionName );
    }
    public ConfigurationSection GetSection( string sectionName )
    {
      return m_config.Sections.Get( sectionName );
    }
    #endregion

    #region SetSection
    /// <summary>
    /// Any section already stored under the name is removed first, so the supplied object replaces
    /// it; the group is created if it is absent.
    /// </summary>
    public void SetSection( string groupName, string sectionName, ConfigurationSection section )
    {
      ConfigurationSectionGroup group = GetGroup( groupName );
      if ( group == null )
      {
        group = new ConfigurationSectionGroup();
        m_config.SectionGroups.Add( groupName, group );
      }

      if ( group.Sections.Get( sectionName ) != null )
        group.Sections.Remove( sectionName );

      group.Sections.Add( sectionName, section );
    }
    public void SetSection( string sectionName, ConfigurationSection section )
    {
      if ( m_config.Sections.Get( sectionName ) != null )
        m_config.Sections.Remove( sectionName );

      m_config.Sections.Add( sectionName, section );
    }
    #endregion
    #endregion

    #region Private
    private ConfigurationSectionGroup GetGroup( string name )
    {
      return m_config.GetSectionGroup( name );
    }


    /// <summary>
    /// The typed readers share one pattern: a missing setting returns defaultValue, and text that
    /// fails to parse is traced and also returns defaultValue. Numbers are parsed with the
    /// invariant culture, whatever the user's locale. Example: "70000" overflows short, throws
    /// OverflowException, and the caller gets defaultValue.
    /// </summary>
    public short GetValue( string group, string section, string setting, short defaultValue )
    {
      short result = defaultValue;
      string settingStr = GetString( group, section, setting );
      if ( settingStr != null )
      {
        try
        {
          result = short.Parse( settingStr, CultureInfo.InvariantCulture );
        }
        catch ( Exception ex )
        {
          WriteTraceErrorMessage( group, section, setting, ex );
          result = defaultValue;
        }
      }
      return result;
    }

    public long GetValue( string group, string section, string setting, long defaultValue )
    {
      long result = defaultValue;
      string settingStr = GetString( group, section, setting );
      if ( settingStr != null )
      {
        try
        {
          result = long.Parse( settingStr, CultureInfo.InvariantCulture );
        }
        catch ( Exception ex )
        {
          WriteTraceErrorMessage( group, section, setting, ex );
          result = defaultValue;
        }
      }
      return result;
    }
    public double GetValue( string group, string section, string setting, double defaultValue )
    {
      double result = defaultValue;
      string settingStr = GetString( group, section, setting );
      if ( settingStr != null )
      {
        try
        {
          result = double.Parse( settingStr, CultureInfo.InvariantCulture );
        }
        catch ( Exception ex )
        {
          WriteTraceErrorMessage( group, section, setting, ex );
          result = defaultValue;
        }
      }
      return result;
    }

    /// <summary>
    /// bool.Parse accepts only true or false in any letter case, so a stored "1" or "yes" falls
    /// back to defaultValue.
    /// </summary>
    public bool GetValue( string group, string section, string setting, bool defaultValue )
    {
      bool result = defaultValue;
      string settingStr = GetString( group, section, setting );
      if ( settingStr != null )
      {
        try
        {
          result = bool.Parse( settingStr );
        }
        catch ( Exception ex )
        {
          WriteTraceErrorMessage( group, section, setting, ex );
          result = defaultValue;
        }
      }
      return result;
    }

    /// <summary>
    /// An empty stored string is returned as is; only an absent setting gives defaultValue.
    /// </summary>
    public string GetValue( string group, string section, string setting, string defaultValue )
    {
      string settingStr = GetString( group, section, setting );
      if ( settingStr == null )
      {
        return defaultValue;
      }
      return settingStr;
    }

    private void WriteTraceErrorMessage( string group, string section, string setting, Exception e )
    {
      Trace.WriteLineIf( TraceSwitches.TraceError, string.Format( CultureInfo.InvariantCulture, "Exception while GetValue - Group:{0}, Section:{1}, Setting:{2}\r\n{3}", group, section, setting, e.ToString() ), CatError );
    }

    /// <summary>
    /// Builds m_config and the temporary files while holding the mutex; the finally block releases
    /// it even if an open or save throws.
    /// </summary>
    private void Open()
    {
      Mutex mutex = new Mutex( false, MutexName );
      try
      {
        mutex.WaitOne();

        // The exe configuration is loaded first in every case: it sets m_originalPath for the
        // local instance and is copied in Full mode to a temporary file, which becomes the
        // exe-level layer of the roaming mapping below.
        m_config = ConfigurationManager.OpenExeConfiguration( this.m_exePath );
        this.m_originalPath = m_config.FilePath;
        m_config.SaveAs( Path.GetTempFileName(), ConfigurationSaveMode.Full );
        this.m_localTemp = m_config.FilePath;

        if ( ConfigurationUserLevel.PerUserRoaming == m_userLevel )
        {
          m_config = ConfigurationManager.OpenExeConfiguration( ConfigurationUserLevel.PerUserRoaming );
          string configFilePath = ( m_config.FilePath + "/../../../" );
          FileVersionInfo ver = FileVersionInfo.GetVersionInfo( m_exePath );
          configFilePath = Path.GetFullPath( configFilePath );
          configFilePath = Path.Combine( configFilePath, Path.GetFileName( ver.FileName ) );
          configFilePath = Path.Combine( configFilePath, ver.FileVersion );
          configFilePath = Path.Combine( configFilePath, Path.GetFileName( m_config.FilePath ) );

          this.m_originalPath = configFilePath;

          // The mapping pairs the temporary exe copy with the rebuilt user path. It then saves a
          // Minimal copy to a new temporary file and remaps to that copy, so edits go to the
          // temporary copy and the real user file changes only in _Save.
          ExeConfigurationFileMap fileMap = new ExeConfigurationFileMap();
          fileMap.ExeConfigFilename = this.m_localTemp;
          fileMap.RoamingUserConfigFilename = this.m_originalPath;
          m_config = ConfigurationManager.OpenMappedExeConfiguration( fileMap, ConfigurationUserLevel.PerUserRoaming );
          m_config.SaveAs( Path.GetTempFileName(), ConfigurationSaveMode.Minimal );


          fileMap.RoamingUserConfigFilename = m_config.FilePath;
          m_config = ConfigurationManager.OpenMappedExeConfiguration( fileMap, ConfigurationUserLevel.PerUserRoaming );
          this.m_userTemp = m_config.FilePath;
        }
      }
      finally
      {
        mutex.ReleaseMutex();
        mutex.Close();
      }
    }
    /// <summary>
    /// For the roaming instance, saving writes the temporary user file and copies it over
    /// m_originalPath, creating the directory first because the per-version folder may not exist
    /// yet. Other instances save m_config directly. Both branches run under the same mutex as Open.
    /// </summary>
    private void _Save()
    {
      Mutex mutex = new Mutex( false, MutexName );
      try
      {
        mutex.WaitOne();
        if ( ConfigurationUserLevel.PerUserRoaming == m_userLevel )
        {
          m_config.Save( ConfigurationSaveMode.Minimal );
          if ( !System.IO.Directory.Exists( System.IO.Path.GetDirectoryName( m_originalPath ) ) )
            System.IO.Directory.CreateDirectory( System.IO.Path.GetDirectoryName( m_originalPath ) );
          System.IO.File.Copy( m_config.FilePath, m_originalPath, true );
        }
        else
          m_config.Save();
      }
      finally
      {
        mutex.ReleaseMutex();
        mutex.Close();
      }
    }

    /// <summary>
    /// Failed deletes are ignored, so the rest of Cleanup still runs; the paths are set to null so
    /// that a second call does nothing.
    /// </summary>
    private void Dispose()
    {
      if ( this.m_userTemp != null )
      {
        try { File.Delete ( m_userTemp ); }
        catch { }
      }
      if ( this.m_localTemp != null )
      {
        try { File.Delete( m_localTemp ); }
        catch { }
      }
      m_userTemp = null;
      m_localTemp = null;
    }

    /// <summary>
    /// Static form of the path rebuild in Open, for any user level and without creating an
    /// instance; it follows the same derivation as the roaming example there.
    /// </summary>
    public static string GetConfigFilePath( string exePath, ConfigurationUserLevel level )
    {
      Configuration config = ConfigurationManager.OpenExeConfiguration( level );
      string configFilePath = ( config.FilePath + "/../../../" );
      FileVersionInfo ver = FileVersionInfo.GetVersionInfo( exePath );
      configFilePath = Path.GetFullPath( configFilePath );
      configFilePath = Path.Combine( configFilePath, Path.GetFileName( ver.FileName ) );
      configFilePath = Path.Combine( configFilePath, ver.FileVersion );
      configFilePath = Path.Combine( configFilePath, Path.GetFileName( config.FilePath ) );

      return configFilePath;
    }

    #endregion
  }
}
