using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads a scene as the player does, from a fresh start, and reads what it showed.</summary>
static class Game
{
    static Game()
    {
        Host.Echo = false;
        Scenes.Register();
    }

    public static void Load(string scene)
    {
        Host.Reset();
        Host.Load(scene);
        Host.Frame();
    }

    public static bool Drew(string name) => Host.Drawn.Any(d => d.name == name);
    public static int Printed(string line) => Host.Log.Count(l => l == line);
    public static GameObject Find(string name) => GameObject.Find(name);
}
