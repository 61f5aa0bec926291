// The start program: does Unity's part. It starts the game from its loading scene, then reads the
// player's actions from standard input, one a line, and prints what the player sees after each.
using System;
using System.IO;

// The engine stand-in echoes Debug.Log to the console; the log is printed here with each screen instead.
TextWriter output = Console.Out;
Console.SetOut(TextWriter.Null);

string saveFolder = Environment.GetEnvironmentVariable("SAVE_FOLDER");
if (string.IsNullOrEmpty(saveFolder))
	saveFolder = Path.Combine(Path.GetTempPath(), "game-example-saves");
Directory.CreateDirectory(saveFolder);

Player player = Player.Start(saveFolder);
foreach (string screen in player.Loading)
	output.WriteLine(screen);
output.WriteLine(player.Describe());
string line;
while ((line = Console.ReadLine()) != null)
{
	if (line.Trim().Length == 0)
		continue;
	output.WriteLine("> " + line);
	player.Do(line);
	output.WriteLine(player.Describe());
}
