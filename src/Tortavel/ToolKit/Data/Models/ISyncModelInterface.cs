/*
 * Model with a string UUID that can merge in data of type T.
 */
namespace Tortavel.ToolKit.Data.Models
{
	public interface ISyncModelInterface<T>
	{
		string UUID { get; }

		void Merge(T data);
	}
}
