using Player;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class SmokeTest
    {
        [Fact]
        public void GameSceneLoadsWithTheSelectionScreen()
        {
            EngineHost.PrefsPath = System.IO.Path.GetTempFileName();
            System.IO.File.Delete(EngineHost.PrefsPath);
            Commands.Load("game");
            Assert.Contains("SelectionScreen", Commands.Show());
            EngineHost.Quit();
        }
    }
}
