// The start: builds the scene, loads it and runs the commands typed on standard input until it ends.
using System;

var scene = GameScene.Load();
string line;
while ((line = Console.ReadLine()) != null)
{
    scene.Run(line);
}
