using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;

namespace RoR2NewItems.Properties
{
  /// <summary>
  ///   A strongly-typed resource class, for looking up localized strings, etc.
  /// </summary>
  [GeneratedCode("PublicResXFileCodeGenerator", "16.0.0.0")]
  [DebuggerNonUserCode]
  [CompilerGenerated]
  internal class Resources
  {
    private static ResourceManager resourceMan;
    private static CultureInfo resourceCulture;

    /// <summary>
    ///   Returns the cached ResourceManager instance used by this class.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    internal static ResourceManager ResourceManager
    {
      get
      {
        if (RoR2NewItems.Properties.Resources.resourceMan == null)
          RoR2NewItems.Properties.Resources.resourceMan = new ResourceManager("RoR2NewItems.Properties.Resources", typeof (RoR2NewItems.Properties.Resources).Assembly);
        return RoR2NewItems.Properties.Resources.resourceMan;
      }
    }

    /// <summary>
    ///   Overrides the current thread's CurrentUICulture property for all
    ///   resource lookups using this strongly typed resource class.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    internal static CultureInfo Culture
    {
      get => RoR2NewItems.Properties.Resources.resourceCulture;
      set => RoR2NewItems.Properties.Resources.resourceCulture = value;
    }

    /// <summary>
    ///   Looks up a localized resource of type System.Byte[].
    /// </summary>
    internal static byte[] rorunitybunble => (byte[]) RoR2NewItems.Properties.Resources.ResourceManager.GetObject(nameof (rorunitybunble), RoR2NewItems.Properties.Resources.resourceCulture);
  }
}
