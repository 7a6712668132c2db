/*
 * Parses command-line arguments into an object by reflection. ParseSyntax scans the target type's
 * public members for switch and alias attributes and builds lower-cased lookup tables.
 * ParseParameter marks each argument's switch or alias as supplied and records its value, and
 * Parse then notifies only the supplied switches so they can write into the object.
 * DisplayOptionDescriptions reuses ParseSyntax to print a two-column help listing, and syntax
 * problems or unknown arguments raise CommandLineException.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Resources;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Text;
using Agilent.MassSpectrometry.DataAnalysis.Quantitative.Properties;

namespace Agilent.MassSpectrometry.DataAnalysis.Quantitative.CommandLineParse
{
  [Serializable]
  public class CommandLineException : Exception
  {
    public CommandLineException()
    {
    }

    public CommandLineException( string message )
      : base( message )
    {
    }

    public CommandLineException( string message, Exception innerException )
      : base( message, innerException )
    {
    }

    protected CommandLineException( SerializationInfo info, StreamingContext context )
      : base( info, context )
    {
    }

    /// <summary>
    /// Demands serialization formatter permission before serializing; the exception adds no fields
    /// of its own.
    /// </summary>
    [SecurityPermission( SecurityAction.Demand, SerializationFormatter = true )]
    public override void GetObjectData( SerializationInfo info, StreamingContext context )
    {
      base.GetObjectData( info, context );
    }
  }

  /// <summary>
  /// Implments command line parser.
  /// For example we support following styles.
  ///  /sw=value
  ///  -sw=value
  ///  /sw
  ///  -sw
  /// Switch and alias are case-insentive.
  /// Value does not begin with '/' or '-' is considered as extra command line parameter.
  /// </summary>
  public class CommandLineParser
  {
    /// <summary>
    /// Keys and aliases are lower-cased with the invariant culture, which makes matching
    /// case-insensitive and independent of locale. Switches and aliases share one namespace, so any
    /// clash between them throws.
    /// </summary>
    protected virtual void ParseSyntax( Type type,
                                        Dictionary<string, CommandLineSwitch> switches,
                                        Dictionary<string, CommandLineAlias> aliases )
    {
      // Retrieve a list of all the public members in the class.
      System.Reflection.MemberInfo[] members = type.GetMembers();

      // Process each member in the list
      for ( int i = 0; i < members.Length; ++i )
      {
        // Are there any custom attributes for use of this member
        CommandLineSwitch switchTemp = null;
        object[] MyAttributes = members[ i ].GetCustomAttributes( true );
        for ( int j = 0; j < MyAttributes.Length; ++j )
        {
          // Is this a switch.
          CommandLineSwitchAttribute attr = MyAttributes[ j ] as CommandLineSwitchAttribute;
          if ( attr != null )
          {
            if ( switches.ContainsKey( attr.Key.ToLower( CultureInfo.InvariantCulture ) ) )
              throw new CommandLineException( "Duplicated command switch - " + attr.Key );
            if ( aliases.ContainsKey( attr.Key.ToLower( CultureInfo.InvariantCulture ) ) )
              throw new CommandLineException( "Alias and switch confliction - " + attr.Key );

            switchTemp = new CommandLineSwitch( attr, members[ i ] );
            switches.Add( attr.Key.ToLower( CultureInfo.InvariantCulture ), switchTemp );
          }
        }
        // Aliases are handled in a second pass over the same attributes, so they attach to this
        // member's switch whatever order the attributes come in; if a member has several switch
        // attributes, switchTemp holds the last one.
        for ( int j = 0; j < MyAttributes.Length; ++j )
        {
          CommandLineSwitchAliasAttribute attr = MyAttributes[ j ] as CommandLineSwitchAliasAttribute;
          if ( attr != null )
          {
            if ( switches.ContainsKey( attr.Alias.ToLower( CultureInfo.InvariantCulture ) ) )
              throw new CommandLineException( "Alias and switch confliction - " + attr.Alias );
            if ( aliases.ContainsKey( attr.Alias.ToLower( CultureInfo.InvariantCulture ) ) )
              throw new CommandLineException( "Duplicated alias - " + attr.Alias );
            // switchTemp is reset for each member, so an alias can only bind to a switch declared
            // on the same member.
            if ( switchTemp == null )
              throw new CommandLineException( "Alias is supplied while no switch supplied - " + attr.Alias );

            aliases.Add( attr.Alias.ToLower( CultureInfo.InvariantCulture ), new CommandLineAlias( attr, switchTemp ) );
          }
        }
      }
    }

    /// <summary>
    /// Empty arguments are ignored.
    /// </summary>
    protected virtual void ParseParameter( string parameter,
                                           Dictionary<string, CommandLineSwitch> switches,
                                           Dictionary<string, CommandLineAlias> aliases )
    {
      if ( parameter.Length == 0 )
        return;

      string switchStr = null, valueStr = null;

      // See whether command line parameter begins with '-' or '/'.
      if ( '/' == parameter[ 0 ] || '-' == parameter[ 0 ] )
      {
        // Remove '-' or '/'.
        string actual = parameter.Substring( 1 );

        // See whether command line parameter has value part.
        int index_of_equal = actual.IndexOf( '=' );

        // The value is split at the first '=' and must have at least one character after it.
        // Examples: /Out=a=b gives switch out with value a=b, while /out= fails the test and
        // becomes switch 'out=' with no value.
        if ( 0 <= index_of_equal && index_of_equal + 1 < actual.Length )
        {
          // We have cmd line parameter with value part.

          // Parse out switch (lower-case).
          switchStr = actual.Substring( 0, index_of_equal ).ToLower( CultureInfo.InvariantCulture );

          // Parse out value.
          valueStr = actual.Substring( index_of_equal + 1 );
        }
        else
        {
          // We have cmd line parameter without value part.

          // Parse out switch (lower-case).
          switchStr = actual.ToLower( CultureInfo.InvariantCulture );
        }
      }
      else
      {
        // We have just normal value (e.g. just specify directory name)

        // Use empty string 
        switchStr = "";

        // Parse out value
        valueStr = parameter;
      }

      // A positional argument looks for a switch registered under the empty key; switches are
      // checked before aliases.
      if ( switches.ContainsKey( switchStr ) )
      {
        switches[ switchStr ].Supplied = true;
        if ( valueStr != null )
          switches[ switchStr ].AddValue( valueStr );
      }
      else if ( aliases.ContainsKey( switchStr ) )
      {
        aliases[ switchStr ].Supplied = true;
        if ( valueStr != null )
          aliases[ switchStr ].AddValue( valueStr );
      }
      else
      {
        // An unknown named switch gets the unknown-switch message; a positional value with no
        // empty-key switch gets the unknown-parameter message.
        if ( switchStr != null && 0 < switchStr.Length )
          throw new CommandLineException( string.Format( CultureInfo.CurrentUICulture, Resources.CmdLineErr_UnknownSwitch, switchStr ) );

        throw new CommandLineException( string.Format( CultureInfo.CurrentUICulture, Resources.CmdLineErr_UnknownCmdLineParameter, valueStr ) );
      }
    }

    /// <summary>
    /// Notification waits until every argument has been processed, so a parse error thrown by any
    /// argument leaves objCmdLine unchanged by this call.
    /// </summary>
    public void Parse( string[] parameters, object objCmdLine )
    {
      Dictionary<string, CommandLineSwitch> switches = new Dictionary<string, CommandLineSwitch>();
      Dictionary<string, CommandLineAlias> aliases = new Dictionary<string, CommandLineAlias>();

      Type typeCmdLine = objCmdLine.GetType();
      this.ParseSyntax( typeCmdLine, switches, aliases );

      for ( int i = 0; i < parameters.Length; ++i )
        ParseParameter( parameters[ i ], switches, aliases );

      foreach ( CommandLineSwitch sw in switches.Values )
      {
        if ( sw.Supplied )
          sw.Notify( objCmdLine );
      }
    }

    /// <summary>
    /// Falls back to the key itself when no manager is given or the resource is missing, so literal
    /// description text also works.
    /// </summary>
    private static string GetResource( ResourceManager rm, string key )
    {
      string result = null;
      if ( rm != null && key != null )
        result = rm.GetString( key );

      if ( result == null )
        result = key;

      return result;
    }

    private struct SwitchDescription
    {
      internal string Switch;
      internal string Description;
    }

    /// <summary>
    /// Show registered command line parameter.
    /// </summary>
    public void DisplayOptionDescriptions( Type type, ResourceManager resourceManager, TextWriter writer, int width )
    {
      Dictionary<string, CommandLineSwitch> switches = new Dictionary<string, CommandLineSwitch>();
      Dictionary<string, CommandLineAlias> aliases = new Dictionary<string, CommandLineAlias>();

      this.ParseSyntax( type, switches, aliases );

      List<SwitchDescription> list = new List<SwitchDescription>();
      foreach ( CommandLineSwitch sw in switches.Values )
      {
        // Switches with empty keys, which collect positional values, and hidden switches are left
        // out of the listing.
        if ( string.IsNullOrEmpty( sw.Attribute.Key ) || sw.Attribute.Hidden )
          continue;

        SwitchDescription description = new SwitchDescription();

        StringBuilder sbSwitch = new StringBuilder( sw.Attribute.Key );
        if ( ( CommandLineParameterType.HasParameter & sw.Attribute.ParameterType ) != 0 )
        {
          sbSwitch.Append( "=" );
          if ( ( CommandLineParameterType.Optional & sw.Attribute.ParameterType ) != 0 )
            sbSwitch.Append( '[' );
          sbSwitch.Append( '<' );
          sbSwitch.Append( sw.Attribute.ParameterName );
          sbSwitch.Append( '>' );
          if ( ( CommandLineParameterType.Optional & sw.Attribute.ParameterType ) != 0 )
            sbSwitch.Append( ']' );
        }

        description.Switch = sbSwitch.ToString();

        sbSwitch = new StringBuilder( GetResource( resourceManager, sw.Attribute.Description ) );

        bool printCloseString = false;
        // Aliases are matched to this switch by key and appended as ' (' plus the short-form
        // label, then /alias entries separated by commas, then a closing ')'.
        foreach ( CommandLineAlias alias in aliases.Values )
        {
          if ( alias.SwitchObject.Attribute.Key == sw.Attribute.Key )
          {
            if ( !printCloseString )
            {
              // start print
              sbSwitch.Append( " (" );
              sbSwitch.Append( Resources.CmdLine_ShortForm );
              printCloseString = true;
            }
            else
            {
              sbSwitch.Append( ',' );
            }
            sbSwitch.Append( '/' );
            sbSwitch.Append( alias.Attribute.Alias );
          }
        }
        if ( printCloseString )
          sbSwitch.Append( ')' );

        description.Description = sbSwitch.ToString();

        list.Add( description );
      }

      int maxSwitchLength = 0;
      foreach ( SwitchDescription element in list )
        if ( maxSwitchLength < element.Switch.Length )
          maxSwitchLength = element.Switch.Length;

      // blank between switch and description
      const int offset = 2;
      maxSwitchLength += offset;

      string format = '/' + "{0,-" + maxSwitchLength + "}";

      foreach ( SwitchDescription element in list )
      {
        writer.Write ( string.Format ( CultureInfo.CurrentUICulture, format, element.Switch ) );
        writer.Write ( element.Description );
        writer.WriteLine ();
      }
    }
  }
}
