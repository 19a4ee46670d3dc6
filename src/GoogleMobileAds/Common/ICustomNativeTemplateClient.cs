using System.Collections.Generic;

// we want all our interfaces to start with I according to .net guideline
namespace GoogleMobileAds.Common
{
    using System.Collections.Generic;

    /// <summary>
    /// Every read and action is looked up by a string key or asset name, so the interface itself
    /// does not check that a key exists.
    /// </summary>
    public interface ICustomNativeTemplateClient
    {
        string GetTemplateId();

        byte[] GetImageByteArray(string key);

        List<string> GetAvailableAssetNames();

        string GetText(string key);

        void PerformClick(string assetName);

        void RecordImpression();
    }
}
