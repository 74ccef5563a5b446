namespace Tortavel.ToolKit.Data
{
	/// <summary>
	/// What a DataReader needs from a storage: write an object under a name, and read it back
	/// (null when there is nothing usable under that name).
	/// </summary>
	public interface IDataAdapter
	{
		bool Write(object data, string name);

		T Read<T>(string name) where T : class;
	}

	/// <summary>
	/// Saves and loads one kind of data object through the storage TAdapter.
	/// </summary>
	public class DataReader<T, TAdapter> where T : class where TAdapter : IDataAdapter, new()
	{
		private readonly TAdapter _adapter = new TAdapter();

		public bool Save(T data, string name)
		{
			return _adapter.Write(data, name);
		}

		public T Load(string name)
		{
			return _adapter.Read<T>(name);
		}
	}
}
