/// <summary>
/// Named render queue numbers for materials; Mask is the only entry.
/// </summary>
public enum RenderQueue
{
	Mask = 2500,
}
