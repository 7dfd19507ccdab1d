using System;

// Starts the game and reads a player's commands from standard input (see README.md).
var game = new Game();
Console.WriteLine(game.Screen());
string line;
while (!game.quit && (line = Console.ReadLine()) != null)
{
	Console.WriteLine("> " + line);
	Console.WriteLine(game.Do(line));
}
