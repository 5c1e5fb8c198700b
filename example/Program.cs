using System;

// The start: PlayerPrefs come from the file named first (balloon.prefs by default) and go back to it on quit.
var game = new Game(args.Length > 0 ? args[0] : "balloon.prefs");
Console.WriteLine(game.Screen());
string line;
while ((line = Console.ReadLine()) != null)
    if (!game.Execute(line)) return;
game.Execute("quit");
