// The scenes that the scripts load, built in code as a scene file would hold them: the scripts on
// their objects, the objects they find by name, the prefabs and the Inspector's numbers; the
// stand-in's Inspector helper (Engine.Wire) gives every other public field a plain object.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    public static void Register()
    {
        Engine.RegisterScene("Splash", () => { Add<Splash>("Splash"); Engine.Wire(); });
        Engine.RegisterScene("MainMenu", MainMenu);
        Engine.RegisterScene("GamePlay", GamePlay);
        Engine.RegisterScene("GamePlayChallenge", GamePlayChallenge);
        Engine.RegisterScene("GamePlayOnline", GamePlayOnline);
    }

    static T Add<T>(string name) where T : Component { return new GameObject(name).AddComponent<T>(); }

    static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

    /// A collider covering a screen rectangle (in pixels, through the camera's mapping).
    static Collider2D Area(string tag, float x, float y, float width, float height, bool trigger = false)
    {
        Collider2D c = Add<BoxCollider2D>(tag);
        c.tag = tag;
        c.isTrigger = trigger;
        c.area = new Rect((x - UnityEngine.Screen.width / 2f) / 100f, (y - UnityEngine.Screen.height / 2f) / 100f, width / 100f, height / 100f);
        return c;
    }

    /// What every playing scene has: the camera, the court's colliders, the aiming zone (the lower
    /// two thirds of the screen) and the hint area above it, the sounds and the path dots.
    static void Court()
    {
        Add<Camera>("Main Camera").tag = "MainCamera";
        Area("InMahdode", 0, 0, 1280, 480);
        Area("Mahdode", 0, 480, 1280, 240);
        Area("Rim", 1100, 560, 20, 10);
        Area("Board", 1180, 560, 20, 150);
        Area("Ground", 0, -100, 1280, 100);
        Area("Net1", 1100, 540, 60, 10, true);
        Area("Net2", 1100, 500, 60, 10, true);
        foreach (string name in new[] { "BackBoardAudio", "RimAudio", "GroundAudio", "NetAudio", "AmazingChance", "BallShotAudio" })
            Add<AudioSource>(name);
        Add<Animator>("TorGol");
        GameObject dots = new GameObject("Dots");
        for (int i = 0; i < 25; i++) Add<SpriteRenderer>("Dot" + i).transform.SetParent(dots.transform);
    }

    /// A ball prefab with its two parts and a shadow prefab.
    static GameObject Ball<TShot, TSpec>(string name) where TShot : Component where TSpec : Component
    {
        GameObject ball = new GameObject(name);
        Add<Rigidbody2D>(ball);
        Add<SpriteRenderer>(ball);
        Add<CircleCollider2D>(ball);
        Add<TShot>(ball);
        Add<TSpec>(ball);
        Component shot = Shot(ball);
        shot.GetType().GetField("shadow").SetValue(shot, Engine.Prefab(Add<SpriteRenderer>("Shadow").gameObject));
        shot.GetType().GetField("life2").SetValue(shot, 1f);
        shot.GetType().GetField("lifeHitGround").SetValue(shot, 0.5f);
        return Engine.Prefab(ball);
    }

    static Component Shot(GameObject ball) { return ball.GetComponents<MonoBehaviour>()[0]; }

    static int[] Fill(int count, int value) { return Enumerable.Repeat(value, count).ToArray(); }
    static float[] Floats(params float[] values) { return values; }
}
