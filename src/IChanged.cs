/// <summary>
/// Receives a change notification that carries an untyped index object.
/// </summary>
public interface IChanged
{
	void Changed(object index);
}
