/// <summary>
/// Holds compile-time version constants; FullVersion and DesignFullName extend Version with the
/// culture and public key token used in strong assembly names.
/// </summary>
internal class _XceedVersionInfo {
   public const string BaseVersion = "3.1";
   public const string Version = "3.1.108.0";
   public const string FullVersion = "3.1.108.0, Culture=neutral, PublicKeyToken=ba83ff368b7563c6";
   public const string DesignFullName = "Xceed.SmartUI.Design, Version=3.1.108.0, Culture=neutral, PublicKeyToken=ba83ff368b7563c6";
}
