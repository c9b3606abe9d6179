// Runs the game in-process as play does, on a fresh temporary data folder, and drives it with
// play's own commands.
using System;
using System.IO;
using Play;
using TimeManagerEngine;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Each instance owns a new data folder and an output buffer. Dispose removes the folder and
    /// fails the test if the engine logged errors. Tests share static engine state, which is why
    /// parallel runs are disabled above.
    /// </summary>
    public sealed class TestGame : IDisposable
    {
        public readonly string DataPath;
        public readonly StringWriter Output = new StringWriter();
        public readonly Driver Driver;

        public TestGame()
        {
            // A GUID in N format is 32 hex digits without hyphens, so each game gets its own
            // folder.
            DataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
            // The path is set before Player.I.Load so the profile is read from the new, empty
            // folder.
            Engine.PersistentDataPath = DataPath;
            AudioManager.PrevScene = AudioManager.SceneForMusicEnum.GameComics;
            AudioManager.CurrentScene = AudioManager.SceneForMusicEnum.GameComics;
            RateTheGame.IsShowed = false;
            Player.I.Load();
            Driver = new Driver(Output);
        }

        public TestGame Start(string scene)
        {
            Driver.Start(scene);
            return this;
        }

        public string Do(params string[] commands)
        {
            // Output only grows, so its length before the commands marks where their text begins.
            // With 120 characters already there, the substring from 120 is just this call's
            // output.
            int from = Output.GetStringBuilder().Length;
            foreach (string c in commands) Driver.Execute(c);
            return Output.ToString().Substring(from);
        }

        // Runs frames until the condition holds or maxSeconds of game time pass; whether it holds.
        public static bool RunUntil(Func<bool> condition, float maxSeconds)
        {
            for (float t = 0; t < maxSeconds; t += Time.deltaTime)
            {
                if (condition()) return true;
                Engine.Step();
            }
            // One last check counts a condition that is met on the final frame.
            return condition();
        }

        public string Show()
        {
            return Driver.Show();
        }

        public void Dispose()
        {
            // Errors are read before Engine.Reset, and the assert comes last so the reset and
            // folder cleanup run even when it fails.
            string errors = string.Join("\n", Engine.Errors);
            Engine.Reset();
            if (Directory.Exists(DataPath)) Directory.Delete(DataPath, true);
            Assert.True(errors.Length == 0, errors);
        }
    }
}
