using System.Collections.Generic;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Image, text and click calls are keyed by asset names, which GetAvailableAssetNames lists.
    /// </summary>
    public interface ICustomNativeTemplateClient
    {

        // Gets the identifier of this native template.
        string GetTemplateId();

        // Gets images by key.
        byte[] GetImageByteArray(string key);

        // Gets available assets by name.
        List<string> GetAvailableAssetNames();

        // Gets texts by key.
        string GetText(string key);

        // Performs clicks by key.
        void PerformClick(string assetName);

        // Record impressions.
        void RecordImpression();

    }
}
