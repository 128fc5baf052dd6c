using UnityEngine;
using Xunit;

// Each job through the example's scenes and the engine stand-in's loop, on simulated frames.
public class GameTests
{
    readonly StringWriter log = new();

    public GameTests()
    {
        Console.SetOut(log);
        Engine.Start(Scenes.Intro, Scenes.Quiz);
        Engine.Frame(0); // the intro's first frame: Start runs at time 0
    }

    string[] Lines => log.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);

    static void Run(float seconds, float dt = 0.5f)
    {
        for (var t = 0f; t < seconds; t += dt)
            Engine.Frame(dt);
    }

    // Two frames of no time: the key is down in the first and up in the second.
    static void Press(KeyCode key)
    {
        Engine.Press(key);
        Engine.Frame(0);
        Engine.Frame(0);
    }

    [Fact]
    public void BackgroundMusicLoops()
    {
        Assert.Contains("background music: music", Lines);
        Run(10);
        Assert.True(Scenes.Music.isPlaying);
        Assert.True(Scenes.Music.loop);
    }

    [Fact]
    public void CameraOrbitsItsTarget()
    {
        Run(1, 0.25f);
        // It started at (0, 5, -10) about the intro at the origin, and turns 20° a second.
        var position = Scenes.Camera.position;
        Assert.Equal(-10 * MathF.Sin(MathF.PI / 9), position.x, 3);
        Assert.Equal(5, position.y, 3);
        Assert.Equal(-10 * MathF.Cos(MathF.PI / 9), position.z, 3);
    }

    [Fact]
    public void IntroSpeaksOnTimeAndAnswersItsKeys()
    {
        Run(3);
        Assert.DoesNotContain("intro: voice", Lines);
        Run(0.5f);
        Assert.Equal("intro: voice", Lines[^1]);
        Run(32);
        Assert.Equal("intro: voice", Lines[^1]);
        Run(0.5f);
        Assert.Equal("intro: rules", Lines[^1]);
        Press(KeyCode.RightArrow);
        Assert.Equal("intro: voice", Lines[^1]);
        Press(KeyCode.Escape);
        Assert.False(Engine.Running);
    }

    [Theory]
    // ← on griffindor's questions (every fourth, the last among them), → on the rest: griffindor 5,
    // puffenduy -3, the others -5.
    [InlineData(true, "quiz: verdict 0")]
    // → on all: puffenduy leads with -3 only because question 5 is scored the other way round.
    [InlineData(false, "quiz: verdict 1")]
    public void QuizAsksEachQuestionAndAnnouncesTheLeader(bool yesOnGriffindor, string verdict)
    {
        Press(KeyCode.LeftArrow);
        Run(1.5f);
        Assert.DoesNotContain("quiz: rules", Lines);
        Run(0.5f);
        Assert.Equal("quiz: rules", Lines[^1]);
        Run(9.5f);
        Assert.Equal("quiz: rules", Lines[^1]);
        Run(0.5f);
        Assert.Equal("quiz: question 0", Lines[^1]);
        for (var i = 0; i < 21; i++)
        {
            Press(yesOnGriffindor && i % 4 == 0 ? KeyCode.LeftArrow : KeyCode.RightArrow);
            Assert.Equal(i < 20 ? $"quiz: question {i + 1}" : "quiz: fanfare", Lines[^1]);
        }
        Run(2.5f);
        Press(KeyCode.LeftArrow);
        Assert.Equal("quiz: fanfare", Lines[^1]);
        Run(0.5f);
        Assert.Equal(verdict, Lines[^1]);
        Press(KeyCode.Space);
        Assert.Null(Scenes.Visualizer);
    }

    [Fact]
    public void BarsRingTheVisualizerAndRiseToTheToneThatPlays()
    {
        Press(KeyCode.LeftArrow);
        var bars = Scenes.Bars();
        Assert.Equal(32, bars.Length);
        foreach (var bar in bars)
        {
            var position = bar.transform.position;
            Assert.Equal(32 / (2 * MathF.PI), MathF.Sqrt(position.x * position.x + position.z * position.z), 3);
            Assert.Equal(0, position.y);
        }
        Run(3, 0.02f); // the rules, a tone on bin 1, play from 2 s to 5 s
        for (var i = 0; i < bars.Length; i++)
        {
            Assert.Equal(i == 1 ? 10 : 0.01f, bars[i].transform.localScale.y, 2);
            Assert.Equal(i == 1 ? 1 : 0, bars[i].material.color.r, 2); // high is red, low is green
            Assert.Equal(i == 1 ? 0 : 1, bars[i].material.color.g, 2);
        }
        Press(KeyCode.Escape);
        Assert.False(Engine.Running);
    }
}
