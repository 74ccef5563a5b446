/*
 * Two screen aspect ratio choices: r4x3 has value 0 and r16x9 has value 1.
 */
namespace OBTARO.TowerBoxing
{
	public enum ScreenRatio
	{
		r4x3, r16x9
	}
}
