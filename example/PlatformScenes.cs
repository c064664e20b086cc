/*
 * Builds each platform scene as one root object carrying its scene script, for the paths Program
 * registers.
 */
using UnityEngine;

public static partial class Scenes
{
    public static void Agree()
    {
        new GameObject("AgreeScene").AddComponent<AgreeScene>();
    }

    public static void Gdpr()
    {
        new GameObject("GdprScene").AddComponent<GdprScene>();
    }

    public static void More()
    {
        new GameObject("MoreScene").AddComponent<MoreScene>();
    }
}
