using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    // This interface is required to allow communication with the Google Mobile
    // Ads SDK.
    public interface ICustomNativeTemplateClient
    {
        string GetTemplateId();

        /// <summary>
        /// Image and text lookups take keys of the kind listed by GetAvailableAssetNames.
        /// </summary>
        byte[] GetImageByteArray(string key);

        List<string> GetAvailableAssetNames();

        string GetText(string key);

        void PerformClick(string assetName);

        void RecordImpression();
    }
}
