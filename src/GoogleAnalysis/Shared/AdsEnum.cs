using System.ComponentModel;

namespace GoogleAnalysis.Shared
{
    /// <summary>
    /// 广告类型
    /// </summary>
    public enum AdsEnum
    {
        /// <summary>
        /// 跳转广告
        /// </summary>
        [Description("广告点击")]
        ClickLink,

        /// <summary>
        /// 用户操作，刷新广告
        /// </summary>
        [Description("广告刷新")]
        ReFresh,

        /// <summary>
        /// 插屏广告
        /// </summary>
        [Description("插屏广告")]
        BannerAds,

        /// <summary>
        ///全屏广告
        /// </summary>
        [Description("全屏广告")]
        InterstitialAd
    }

}
