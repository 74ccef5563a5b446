/*
 * Build channels; UIMoreGamesScreen has no Generic case, so Generic takes its default branch.
 */
namespace OBTARO.TowerBoxing.Settings
{
	public enum BuildType
	{
		iOSAppStore,
		GooglePlay,
		Generic
	}
}
