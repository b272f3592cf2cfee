// The start: does the host's part. Registers the game's scenes, loads screen_splash (or the scene named as the
// first argument) and runs frames on the commands read from standard input until it ends or the game quits.
using System;
using UnityEngine;

Scenes.Register();
Engine.Load(args.Length > 0 ? args[0] : "screen_splash");
for (string line; !Engine.quit && (line = Console.ReadLine()) != null;)
{
    try { Commands.Run(line); }
    catch (Exception e) when (e is ArgumentException or FormatException or IndexOutOfRangeException) { Console.WriteLine(e.Message); }
}
