// The start: does the host's (Unity's) part for the adventure scene and plays chapter 1 on the
// game's own code through the frame loop, as the player would.
using UnityEngine;

public static class Program
{
    public static int Main()
    {
        Engine.Reset();
        var scene = AdventureScene.Build();
        var adventure = scene.Controller;
        adventure.SetChapter(0);
        adventure.StartAdventureMode();
        int levelReached = 1;
        float lowestHp = scene.Player.PlayerHp;
        while (!scene.CompletePopup.activeSelf && scene.Player.IsLive && Time.time < 600)
        {
            scene.Play(0.5f);
            levelReached = Mathf.Max(levelReached, adventure.CurrentLevel + 1);
            lowestHp = System.Math.Min(lowestHp, scene.Player.PlayerHp);
        }
        bool complete = scene.CompletePopup.activeSelf && scene.Player.IsLive;
        System.Console.WriteLine("Chapter {0} {1}: level reached {2}, score {3}, player HP {4}/{5} (lowest {6}), {7:0} s",
            adventure.CurrentChapter + 1, complete ? "complete" : "not complete", levelReached,
            GameController.Score, scene.Player.PlayerHp, scene.Player.PlayerMaxHp, lowestHp, Time.time);
        return complete ? 0 : 1;
    }
}
