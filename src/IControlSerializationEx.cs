/// <summary>
/// Регуляция сериализации внутренних элементов
/// </summary>
public interface IControlSerializationEx : IControlSerialization 
{
	/// <summary>
	/// Adds a whole-object choice on top of the per-element ShouldSave check.
	/// </summary>
	bool ShouldSaveWholeObject();
}
