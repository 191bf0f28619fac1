using System;
using TMSSync.Services;

namespace TMSSyncExample
{
    /// <summary>
    /// Starts the main program (AppPath under HKCU\Software\TMS Explorer\Settings) with "mydata", or
    /// brings it forward when it runs already.
    /// </summary>
    static class Program
    {
        static void Main()
        {
            Console.WriteLine("CLME20 running: " + WinAPIService.IsCLMERunning());
            WinAPIService.LaunchCLME();
            System.Threading.Thread.Sleep(1000);
            Console.WriteLine("CLME20 running: " + WinAPIService.IsCLMERunning());
        }
    }
}
