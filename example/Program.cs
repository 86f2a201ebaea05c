using System;
using UnityEngine.SceneManagement;

// Plays the game from standard input, one command a line (GameScene.usage), and prints the
// screen after each. The end of input quits, as the quit command does.
public static class Program
{
    public static void Main()
    {
        GameScene scene = new GameScene();
        Console.WriteLine(scene.Start());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine(scene.Command(line));
            if (line.Trim() == "quit")
            {
                return;
            }
            if (SceneManager.sceneToLoad != null)
            {
                Console.WriteLine("the game asks for the " + SceneManager.sceneToLoad + " scene, which is not part of these sources");
                return;
            }
        }
        Console.WriteLine(scene.Command("quit"));
    }
}
