/*
 * Checks the Config round trip in the isolated store: clear to defaults, change both settings,
 * save, read back, and clear again.
 */
using DouBanSearch;
using Xunit;

public class ConfigTests
{
    [Fact]
    public void SavedConfigIsReadBackAndClearedToDefaults()
    {
        Config config = Config.GetAppConfig();
        // Clearing first keeps a file left by an earlier run from changing the defaults read next.
        config.ClearAppConfig();
        config = Config.GetAppConfig();
        Assert.Equal(20, config.MaxSearchResultsCount);
        Assert.Equal(10, config.MaxReviewsCount);

        // The setting page shows the numbers through PropertyChanged.
        Assert.PropertyChanged(config, "MaxSearchResultsCount", () => config.MaxSearchResultsCount = 5);
        config.MaxReviewsCount = 3;
        config.Save();
        Config read = Config.GetAppConfig();
        Assert.Equal(5, read.MaxSearchResultsCount);
        Assert.Equal(3, read.MaxReviewsCount);

        read.ClearAppConfig();
        Assert.Equal(20, Config.GetAppConfig().MaxSearchResultsCount);
        Assert.Equal(10, Config.GetAppConfig().MaxReviewsCount);
    }
}
