// Stand-in for the ad SDK, which is not rebuilt: the scripts in src/ name its namespaces and call none of its members.
namespace GoogleMobileAds { }
namespace GoogleMobileAds.Api { }
