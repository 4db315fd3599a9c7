/*
 * Tests the ModelInfo table read from the Lua database. It checks loading on first use through the
 * start's model command, and that Get and CacheAll leave the Lua stack top where they found it. It
 * checks sorted keys with and without a comparison, and how ClearCache, Reload and Unload drop
 * cached records until the table is read or loaded again.
 */
using Database;
using UniLuax;
using Xunit;

public class ModelInfoTests : HostTest
{
    /// <summary>
    /// Height of the shared Lua stack, read before and after each call to show that the call left
    /// it balanced.
    /// </summary>
    private static int Top { get { return LuaDatabase.sharedInstance.GetLuaTop(); } }

    [Fact]
    public void LoadsOnFirstUseAndGetsARecordThroughTheStart()
    {
        var output = new System.IO.StringWriter();
        // A StringWriter captures the command's printed line. The table loads on this first use
        // and is recorded as auto-loaded under its name.
        Program.Run("model 1001", output);

        Assert.Equal("1001 material=Hero_Body", output.ToString().Trim());
        Assert.True(ModelInfo.IsLoaded());
        Assert.Equal(typeof(ModelInfo), DBLoadedItems.autoLoaded[ModelInfo.DbName]);
    }

    [Fact]
    public void GetLeavesTheStackBalancedForKnownAndUnknownIds()
    {
        ModelInfo.ClearCache();
        int top = Top;

        // An unknown id gives null without leaving anything on the stack.
        Assert.Null(ModelInfo.Get("9999"));
        Assert.Equal(top, Top);
        Assert.Equal("Monster_Skin", ModelInfo.Get("2001").material);
        Assert.Equal(top, Top);
        // Get keeps the record it read in the cache, so GetCached returns that same object.
        Assert.Same(ModelInfo.Get("2001"), ModelInfo.GetCached("2001"));
    }

    [Fact]
    public void CacheAllWalksEveryRecordAndRestoresTheStack()
    {
        int top = Top;

        // The table holds four records, and CacheAll returns that count after caching each one.
        Assert.Equal(4, ModelInfo.CacheAll());
        Assert.Equal(top, Top);
        Assert.Equal("Crystal_Glow", ModelInfo.GetCached("3001").material);
        Assert.Equal(4, ModelInfo.idCacheData.Count);
    }

    [Fact]
    public void GetKeysSortsWithAndWithoutAComparison()
    {
        ModelInfo.ClearCache();

        Assert.Equal(new[] { "1001", "1002", "2001", "3001" }, ModelInfo.GetKeys(true));
        // Without a comparison, the keys come in ordinal order. The reversed comparison turns that
        // order around.
        Assert.Equal(new[] { "3001", "2001", "1002", "1001" }, ModelInfo.GetKeys(true, (a, b) => string.CompareOrdinal(b, a)));
    }

    [Fact]
    public void ClearCacheAndReloadDropCachedRecords()
    {
        ModelInfo.CacheAll();
        ModelInfo.ClearCache();
        Assert.Null(ModelInfo.GetCached("1001"));

        ModelInfo.CacheAll();
        // Reload also empties the cache, yet Get still reads the record from the reloaded table.
        Assert.True(ModelInfo.Reload());
        Assert.Null(ModelInfo.GetCached("1001"));
        Assert.Equal("Hero_Body", ModelInfo.Get("1001").material);
    }

    [Fact]
    public void UnloadedTableGivesNoRecordsUntilLoadedAgain()
    {
        ModelInfo.ClearCache();
        // After Unload, Get gives null rather than loading again. EnsureLoaded brings the table
        // back.
        Assert.True(ModelInfo.Unload());

        Assert.False(ModelInfo.IsLoaded());
        Assert.Null(ModelInfo.Get("1001"));
        Assert.True(ModelInfo.EnsureLoaded());
        Assert.Equal("Hero_Body", ModelInfo.Get("1001").material);
    }
}
