// A stand-in for the Chartboost ad service: it fetches and shows no ad.
namespace Chartboost {
    public static class CBBinding {
        public static void cacheInterstitial(string location) { }
    }
}
