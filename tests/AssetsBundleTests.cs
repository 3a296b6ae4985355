/*
 * Tests the asset bundle loader on bundles written as JSON text to temporary files. A readable
 * bundle hands its callback only the assets of the requested type. A missing or unreadable one
 * never calls back. Each test deletes its file in a finally block.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class AssetsBundleTests
{
    [Fact]
    public void LoadsTheBundleFromALocalPathAndGivesTheAssets()
    {
        var path = Path.GetTempFileName();
        // Of the two entries only the first is a ProductSoFlower, so the single result shows the
        // Sprite entry is filtered out; its ID comes from the fields object.
        File.WriteAllText(path, "[{\"name\":\"Flower\",\"type\":\"ProductSoFlower\",\"fields\":{\"ID\":5}},{\"name\":\"Icon\",\"type\":\"UnityEngine.Sprite\"}]");
        try
        {
            ProductSoFlower[] got = null;
            AssetsBundleHelper.LoadAssetBundle<ProductSoFlower>(path, a => got = a).GetAwaiter().GetResult();
            var flower = Assert.Single(got);
            Assert.Equal(("Flower", 5), (flower.name, flower.ID));
            Assert.True(flower != null);
        }
        finally
        {
            File.Delete(path);
        }
    }

    [Fact]
    public void FailedLoadNeverCallsBack()
    {
        var path = Path.GetTempFileName();
        File.WriteAllText(path, "not a bundle");
        try
        {
            int calls = 0;
            // The first path names no file and the second names a file whose text is not a bundle,
            // so the count of zero covers both failures.
            AssetsBundleHelper.LoadAssetBundle<ProductSoFlower>(path + ".missing", a => calls++).GetAwaiter().GetResult();
            AssetsBundleHelper.LoadAssetBundle<ProductSoFlower>(path, a => calls++).GetAwaiter().GetResult();
            Assert.Equal(0, calls);
        }
        finally
        {
            File.Delete(path);
        }
    }
}
