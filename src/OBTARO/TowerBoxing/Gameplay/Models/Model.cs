/*
 * Base class for the models. Each instance gets an ID from a static counter starting at 1, and
 * Reset does not change it.
 */
namespace OBTARO.TowerBoxing.Gameplay.Models
{
	public class Model
	{
		private static int idCounter = 0;

		private int _id;

		public Model()
		{
			_id = ++idCounter;
		}

		public virtual void Destroy()
		{

		}

		public virtual void Reset()
		{

		}

		public int ID
		{
			get { return _id; }
		}
	}
}
