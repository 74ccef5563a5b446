/*
 * Localisation pages Default, General, Credits and Characters, implicitly numbered 0 to 3.
 */
namespace OBTARO.TowerBoxing.Localisation
{
	public enum LocalisationPages
	{
		Default,
		General,
		Credits,
		Characters
	}
}
