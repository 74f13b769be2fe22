// PLACEHOLDER
using System;

namespace Elsazo.CF.MatrixMobileAdHocConsol
{
    public static class Utilities
    {
        public static string GetDeviceId() { return Environment.MachineName; }
        public static string GetAssemblyVersion() { return ""; }
        public static DateTime GetAssemblyDate() { return DateTime.Now; }
        public static void PlaySound(string file) { }
        public static string ProcessBarCode(string barcode, bool usesCheckDigit, bool ignoreCheckDigit) { return barcode; }
        public static void ShowDiagnostics() { }
    }
}
