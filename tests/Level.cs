using System;
using System.Linq;
using UnityEngine;

/// <summary>Level1 as the player loads it, with the moves a player makes.</summary>
static class Level
{
    public static GameObject Player => Game.Find("player 1");
    public static Transform Camera => UnityEngine.Camera.main.transform;
    public static enemysets Sets => Game.Find("enemysets").GetComponent<enemysets>();

    public static void Load()
    {
        Game.Load("Level1");
        Host.Run(0.3f);
    }

    /// <summary>Rides on until the player stops at the waypoint.</summary>
    public static void RideTo(int point)
    {
        for (int i = 0; i < 60 * 60 && (customehomove.currentPoint != point || customehomove.playerstartmove); i++) Host.Frame();
    }

    /// <summary>Turns the view level towards a point, as the mouse would.</summary>
    public static void Aim(Vector3 at)
    {
        Vector3 d = at - Camera.position;
        Camera.localEulerAngles = new Vector3(0, MathF.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0);
    }

    /// <summary>Fires once with LeftControl, after the 0.3 s between shots, aimed at the target if one is named.</summary>
    public static void Fire(GameObject target = null)
    {
        Host.Run(0.3f);
        if (target) Aim(target.transform.position);
        Host.Key(KeyCode.LeftControl);
    }

    /// <summary>Kills every enemy of the wave, as bullets and the melee do, until the wave is cleared.</summary>
    public static void ClearWave(int wave)
    {
        GameObject set = Sets.enemyCollection[wave];
        for (int i = 0; i < 10 && set; i++)
        {
            foreach (BoxCollider enemy in set.GetComponentsInChildren<BoxCollider>()) enemy.gameObject.SendMessage("death");
            Host.Run(3f);
        }
    }

    public static int Clones(string name) => Host.Active().Count(o => o.name == name + "(Clone)");
}
