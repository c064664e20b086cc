using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// The level as placeholders: GameController.RefreshObject rebuilds each child of the groups
    /// from its group's prefab of that name, so the player's car is PlayerCar inside Player.
    /// </summary>
    public static void Game()
    {
        GameObject root = new GameObject("GameRoot");
        foreach (string group in new[] { "Plane", "Object", "Player", "MissionObject" })
            new GameObject(group).transform.parent = root.transform;
        new GameObject("PlayerCar").transform.parent = root.transform.Find("Player");
        GameObject area = new GameObject("ParkingArea");
        area.transform.parent = root.transform.Find("MissionObject");
        area.transform.localPosition = new Vector3(0, 0, 15);
        root.AddComponent<GameController>();
        root.AddComponent<GameScene>();
    }
}
