/*
 * Each test gets a fresh player: the constructor points the persistent data path at a new
 * temporary folder before resetting, and Dispose resets again; tests run one at a time because
 * they share this process-wide state.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Program.Tests
{
    /// <summary>Each test starts a fresh player with its own data folder.</summary>
    public abstract class PlayerTest : IDisposable
    {
        protected PlayerTest()
        {
            var dir = Path.Combine(Path.GetTempPath(), "program-tests", Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", dir);
            UnityPlayer.Reset();
        }

        public virtual void Dispose() => UnityPlayer.Reset();
    }
}
