/*
 * Loads scene 0 with one frame, then runs typed commands until input ends or quit.
 */
using System;
using UnityEngine.SceneManagement;

Scenes.Register();
SceneManager.LoadScene(0);
Commands.Frame();
Console.WriteLine("Menu. Commands: show, click PATH, down PATH, up PATH, stick X Y, axis X Y, key NAME, pick PATH N, call PATH Type.Method [N], wait SECONDS, quit");
string line;
while ((line = Console.ReadLine()) != null && Commands.Run(line))
{
}
