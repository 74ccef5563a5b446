/// <summary>
/// Lets an object be handed an IChanged parent together with an untyped index.
/// </summary>
public interface INeedParent
{
	void SetParent(IChanged parent, object index);
}
