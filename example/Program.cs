// Starts the island on the engine and Photon stand-ins and plays it from typed commands on standard
// input, one a line, until the input ends. An argument names the folder the game saves in.
using UnityEngine;

if (args.Length > 0) Application.persistentDataPath = args[0];
Host.Start();
for (string line; (line = System.Console.ReadLine()) != null;)
{
    try { Host.Run(line); }
    catch (System.ArgumentException e) { System.Console.WriteLine(e.Message); }
}
