// Stand-in for the mobile ads SDK's banner positions.
namespace GoogleMobileAds.Api {

	public enum AdPosition { Bottom, BottomLeft, BottomRight, TopLeft }
}
