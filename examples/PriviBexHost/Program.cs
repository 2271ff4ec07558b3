// Does the host's (ZenreriaNet's) part for 011: loads the plug-in in-process, sends it a Test
// request through InteropManager.ProcessRemoteMessage and prints the response XML.
// Usage: PriviBexHost.exe
using System;
using PriviBex.Public_Access;

namespace PriviBexHostExample
{
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            InteropManager interopManager = new InteropManager();
            Console.WriteLine(interopManager.ProcessRemoteMessage("<Requests><Request><Command>Test</Command></Request></Requests>"));
        }
    }
}
