using UnityEngine;
using Xunit;

public class BuildTests : TestBase
{
    [Fact]
    public void GameAssemblyLoads()
    {
        Assert.NotNull(typeof(LevelInitiator).Assembly);
    }
}
