/*
 * Round-trips progress through a save and a fresh ProgressManager load, and checks how advancing
 * the active level opens and selects the next one; each test mutates the shared Progress inherited
 * from GameTest.
 */
using Xunit;

public class ProgressTests : GameTest
{
    [Fact]
    public void WhatOneManagerSavesTheNextLoads()
    {
        Progress.game.currency = 42;
        Progress.game.boughtCars[3] = true;
        Progress.cars[1].engineActLev = 2;
        Progress.levels.active_level = 4;
        Progress.levels.Pack(2).Level(4).isMissionWin = true;
        Progress.settings.isLeftHanded = true;
        ProgressManager.SaveAll();
        // Currency changes to 7 after SaveAll, but only the Levels section is saved again, so the
        // loaded 42 shows that a Levels save leaves the stored game section as it was.
        Progress.game.currency = 7;
        Progress.Save(ProgressManager.SaveType.Levels);

        var loaded = new ProgressManager();

        Assert.Equal(42, loaded.game.currency);
        // Index 0 is expected bought although the test only sets index 3.
        Assert.Equal(new[] { true, false, false, true, false }, loaded.game.boughtCars);
        Assert.Equal(2, loaded.cars[1].engineActLev);
        Assert.Equal(4, loaded.levels.active_level);
        Assert.True(loaded.levels.Pack(2).Level(4).isMissionWin);
        Assert.True(loaded.settings.isLeftHanded);
    }

    [Theory]
    [InlineData(1, 3, 1, 4)]
    [InlineData(1, 12, 2, 0)]
    [InlineData(5, 12, 5, 12)]
    public void OpenNextLevelAndSetNextLevelAsCurrent(int pack, int level, int nextPack, int nextLevel)
    {
        Progress.levels.active_pack = pack;
        Progress.levels.active_level = level;

        Progress.OpenNextLevel();
        Progress.SetNextLevelAsCurrent();

        Assert.True(Progress.levels.Pack(nextPack).isOpen && Progress.levels.Pack(nextPack).Level(nextLevel).isOpen);
        Assert.Equal((nextPack, nextLevel), (Progress.levels.active_pack, Progress.levels.active_level));
    }
}
