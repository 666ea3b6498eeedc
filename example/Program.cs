// Plays the game from standard input, one line a span of frames: "FRAMES WORD...", # starts a comment.
using UnityEngine;

Game.Start("Title");
string line;
while (!Engine.quit && (line = System.Console.ReadLine()) != null) Game.Play(line);
