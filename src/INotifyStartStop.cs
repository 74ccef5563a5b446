/// <summary>
/// Contract with parameterless Stop and Start methods, neither returning a value.
/// </summary>
public interface INotifyStartStop
{
  void Stop();

  void Start();
}
