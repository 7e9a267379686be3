// The phone's command line: starts the app, prints its screen, then takes one command a line
// (tap, type, check, row, back, pick, notification, beacon, wait, screen, quit).
using System;
using System.IO;

var dataDir = Environment.GetEnvironmentVariable("DEVICE_DATA") ?? Path.Combine(Environment.CurrentDirectory, "device-data");
for (int i = 0; i + 1 < args.Length; i++)
    if (args[i] == "--data") dataDir = args[i + 1];

var phone = new Device.Phone(dataDir);
Console.Write(phone.Start());
string line;
while (!phone.AppEnded && (line = Console.ReadLine()) != null)
{
    if (line.Trim() == "quit") break;
    if (line.Trim() == "") continue;
    Console.WriteLine("> " + line.Trim());
    try { Console.Write(phone.Run(line)); }
    catch (Exception e) { Console.WriteLine("! " + e.Message); }
}
phone.Stop();
