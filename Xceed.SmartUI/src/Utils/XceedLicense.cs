// Xceed.Utils.Licensing.XceedLicense: the sample key SmartControl assigns at design time when no key
// is set. It is a placeholder: Licenser holds no licence for any key.
namespace Xceed.Utils.Licensing
{
   internal static class XceedLicense
   {
      public const string SampleApplicationKey = "<SAMPLE-APPLICATION-KEY>";
   }
}
