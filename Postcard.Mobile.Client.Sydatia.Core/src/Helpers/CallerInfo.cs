using System.Runtime.CompilerServices;
using System.IO;

namespace Postcard.Mobile.Client.Sydatia.Core.Helpers
{
    /// <summary>
    /// Used to logging, for example... 
    /// Usage : logger.Debug($"{CallerInfo.Get()} - Locations to save images : {Locations}");
    /// Result : Method : Test, File : WriteTest.cs, Line : 45 - Locations to save images : [...]
    /// </summary>
    public static class CallerInfo
    {
        public static string Get([CallerMemberName] string callerName = "", [CallerFilePath] string filePath = "", [CallerLineNumber] int lineNumber = 0)
        {
            return $"Method : {callerName}, File : {Path.GetFileName(filePath)}, Line : {lineNumber}";
        }
    }
}
