namespace Serialization
{
  //специалист - интерфес для создания сериализаторов отдельных типов
  //архитектурный паттерн "адаптер"
  public interface ISpecialist
  {

    /// <summary>
    /// Per-type converter. Deserialize takes the form Serialize produces.
    /// </summary>
    object Serialize(object value);

    object Deserialize(object value);
  }
}
