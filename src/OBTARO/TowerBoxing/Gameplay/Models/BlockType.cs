/*
 * Block kinds with explicit values 0 to 13; Generic is 0, though it is written as 00.
 */
namespace OBTARO.TowerBoxing.Gameplay.Models
{
	public enum BlockType
	{
		Generic = 00,
		Appricot = 1,
		Cabin = 2,
		Castle = 3,
		Gingerbread = 4,
		Pagoda = 5,
		Restaurant01  = 6,
		Restaurant02 = 7,
		Russiandoll = 8,
		Penthouse = 9,
		Flappywings = 10,
		Goggle = 11,
		Armored = 12,
		Empire = 13
	}
}
