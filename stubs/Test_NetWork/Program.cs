// Stands in for the game that the launcher installs into Game/ and starts as Game\Test_NetWork.exe.
using System;
using System.IO;
using System.Threading;

namespace Test_NetWork
{
    class Program
    {
        static void Main(string[] args)
        {
            Console.WriteLine("Test_NetWork " + File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Version.txt")));
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
