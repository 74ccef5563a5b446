/// <summary>
/// Contract with one parameterless Deserialized method and no arguments or result.
/// </summary>
public interface IDeserialized
{
	void Deserialized();
}
