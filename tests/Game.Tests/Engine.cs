using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>A fresh run of the engine stand-in: everything destroyed, an empty scene loaded, saves in a temp folder.</summary>
    public abstract class EngineTest : IDisposable
    {
        protected readonly string SaveDir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

        protected EngineTest()
        {
            Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", SaveDir);
            // the same random numbers in every run, whichever tests ran before
            UnityEngine.Random.InitState(1);
            Restart();
        }

        /// <summary>Ends the run and starts a new one in the same save folder.</summary>
        protected static void Restart()
        {
            PlayerLoop.Reset();
            SceneManager.RegisterBuilder("Test", () => { });
            SceneManager.LoadScene("Test");
        }

        public virtual void Dispose()
        {
            PlayerLoop.Reset();
            try { Directory.Delete(SaveDir, true); } catch (IOException) { }
        }

        /// <summary>Runs frames of 1/60 s for the given time.</summary>
        protected static void Run(float seconds) => PlayerLoop.Run(seconds);
        protected static void NoExceptions() => Assert.Empty(PlayerLoop.Exceptions);
    }
}
