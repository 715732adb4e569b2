// Stand-in for the Homa Belly SDK (ad data): the ad an event is about, its kind, and the reward of a rewarded video.
namespace RenteVio.HomaBelly
{
    public enum AdType
    {
        Interstitial,
        REWARDED,
    }

    public class AdInfo
    {
        public AdInfo(string tag, AdType adType)
        {
            Tag = tag;
            AdType = adType;
        }

        /// <summary>The tag (placement) the game showed the ad under.</summary>
        public string Tag { get; }

        public AdType AdType { get; }
    }

    public class VideoAdReward
    {
        public VideoAdReward(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
