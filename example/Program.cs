//Starts the game on main_scene and passes the typed commands in until they end or the game quits.
using UnityEngine;

Host.Start("main_scene");
string line;
while (!Engine.quit && (line = System.Console.ReadLine()) != null)
{
    Host.Command(line);
}
