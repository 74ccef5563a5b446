/// <summary>
/// Регуляция сериализации внутренних элементов
/// </summary>
public interface IControlSerialization
{
	/// <summary>
	/// Lets each element decide at save time whether it is written.
	/// </summary>
	bool ShouldSave();
}
