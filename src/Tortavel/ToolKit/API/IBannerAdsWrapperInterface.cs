/*
 * Banner ad contract to create, show and hide a banner and report its height.
 */
namespace Tortavel.ToolKit.API
{

	public interface IBannerAdsWrapperInterface
	{
		void CreateBanner();

		void ShowBanner();

		void HideBanner();

		float GetBannerHeight();
	}
}
