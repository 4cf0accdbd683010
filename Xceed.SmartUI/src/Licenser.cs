// Licenser: the licence check that SmartControl, SmartItem and SmartLayout call before they build
// anything. Written from those callers; no key validates, so no key makes a licence held.
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo( "Calmelix.Tests" )]

namespace Xceed.SmartUI
{
   public static class Licenser
   {
      private static string m_licenseKey = string.Empty;

      /// <summary>
      /// The key the application sets. It is only stored: nothing reads it to grant a licence.
      /// </summary>
      public static string LicenseKey
      {
         get
         {
            return m_licenseKey;
         }
         set
         {
            m_licenseKey = value;
         }
      }

      /// <summary>
      /// Only the test assembly sets this (InternalsVisibleTo), with its own call.
      /// </summary>
      internal static bool LicenseHeld;

      public static void CheckLicense( object instance, Type type )
      {
         if( !LicenseHeld )
         {
            throw new LicenseException( type, instance, "No valid licence is held for " + type.FullName + "." );
         }
      }
   }
}
