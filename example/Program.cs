// The start: plays a scene's main script as the engine would, reading the player's commands from
// standard input, one a line, and printing what changed after each (see README.md).
using System;

if (args.Length == 0 || args.Length > 2 || (args.Length == 2 && !int.TryParse(args[1], out _)))
{
    Console.WriteLine("usage: dotnet run --project example -- SCRIPT [BUILD_INDEX]");
    return 1;
}
ScenePlayer player;
try
{
    player = new ScenePlayer(args[0], args.Length == 2 ? int.Parse(args[1]) : 0);
}
catch (ArgumentException e)
{
    Console.WriteLine(e.Message);
    return 1;
}
string line;
while ((line = Console.ReadLine()) != null)
{
    string changes = player.Run(line);
    if (changes.Length > 0)
    {
        Console.WriteLine(changes);
    }
}
return 0;
