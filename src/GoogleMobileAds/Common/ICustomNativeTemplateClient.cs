/*
 * Defines what a platform client must provide for a loaded custom native template ad: its template
 * id, its asset names, text and image values by asset name, and click and impression reporting.
 * The names from GetAvailableAssetNames are the keys that GetText, GetImageByteArray and
 * PerformClick take.
 */
using System.Collections.Generic;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Internal, so only code in the same assembly can implement or use it.
    /// </summary>
    internal interface ICustomNativeTemplateClient
    {
        /// <summary><para>
        /// Returns a string which uniquely identifies that custom
        /// native ad template being loaded, by its asset.
        /// </para></summary>
        string GetTemplateId();

        /// <summary><para>
        /// Returns the image value of an asset given its unique name.
        /// </para></summary>
        byte[] GetImageByteArray(string key);

        /// <summary><para>
        /// Returns an array of asset name strings for the assets
        /// that are present for a native ad.
        /// </para></summary>
        List<string> GetAvailableAssetNames();

        /// <summary><para>
        /// Returns the text value of the asset given its unique name.
        /// </para></summary>
        string GetText(string key);

        /// <summary><para>
        /// Performs the click action on the native ad,
        /// given the asset that was clicked.
        /// </para></summary>
        void PerformClick(string assetName);

        /// <summary><para>
        /// Records an impression on the native ad, indicating
        /// that it's in view.
        /// </para></summary>
        void RecordImpression();
    }
}
