// The host's part: the game's two scenes, which Unity loads from its scene files, built in code here.
// No recordings ship: every clip is a placeholder sine tone, each on its own spectrum bin.
using System.Reflection;
using UnityEngine;

public static class Scenes
{
    const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    public static AudioSource Music;
    public static Transform Camera;
    public static MusicVisulizer Visualizer;

    // Build index 0.
    public static void Intro()
    {
        Visualizer = null;
        var voice = new GameObject("intro");
        voice.AddComponent<AudioSource>();
        var intro = voice.AddComponent<PresentationScripts>();
        intro.first = Tone("voice", 28);
        intro.second = Tone("rules", 29);
        MusicAndCamera(voice.transform);
    }

    // Build index 1.
    public static void Quiz()
    {
        var quiz = new GameObject("quiz");
        quiz.AddComponent<AudioSource>();
        Visualizer = quiz.AddComponent<MusicVisulizer>();
        Visualizer._rules = Tone("rules", 1);
        Visualizer.fanfares = Tone("fanfare", 23);
        Set("audioClips", Enumerable.Range(0, 21).Select(i => Tone("question " + i, 2 + i)).ToArray());
        Set("totalResultAudio", Enumerable.Range(0, 4).Select(i => Tone("verdict " + i, 24 + i)).ToArray());
        Set("barSample", new GameObject("bar").AddComponent<MeshRenderer>());
        Set("high", new Color { r = 1, a = 1 });
        Set("middle", new Color { r = 1, g = 1, a = 1 });
        Set("low", new Color { g = 1, a = 1 });
        Set("controlScale", Enum.Parse(typeof(MusicVisulizer).GetNestedType("ControlAxis", BindingFlags.NonPublic), "y"));
        MusicAndCamera(quiz.transform);
    }

    // The bars that the visualizer made, in bar order; null before its Start.
    public static MeshRenderer[] Bars() => (MeshRenderer[])typeof(MusicVisulizer).GetField("bars", Fields).GetValue(Visualizer);

    static void MusicAndCamera(Transform target)
    {
        var music = new GameObject("background music");
        Music = music.AddComponent<AudioSource>();
        music.AddComponent<BG_Music>().clip = Tone("music", 30);
        var camera = new GameObject("camera").AddComponent<CamRotate>();
        camera.target = target;
        camera.speedRot = 20;
        Camera = camera.transform;
        Camera.position = new Vector3(0, 5, -10);
    }

    // A private [SerializeField] field of the visualizer, set by name as Unity's scene loading does.
    static void Set(string field, object value) => typeof(MusicVisulizer).GetField(field, Fields).SetValue(Visualizer, value);

    static AudioClip Tone(string name, int bin)
    {
        var length = 3 * 44100;
        var clip = AudioClip.Create(name, length, 1, 44100, false);
        clip.SetData(Enumerable.Range(0, length).Select(i => 0.5f * MathF.Sin(2 * MathF.PI * bin * i / 2048)).ToArray(), 0);
        return clip;
    }
}
