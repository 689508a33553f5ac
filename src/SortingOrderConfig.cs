/// <summary>
/// Sorting order bases spaced 3000 apart, from -3000 up to 12000 for UI.
/// </summary>
public class SortingOrderConfig
{
	public const int layer_1 = -3000;
	public const int layer_2 = 0;
	public const int layer_3 = 3000;
	public const int fxLayer_4 = 6000;
	public const int txLayer_5 = 9000;
	public const int uiLayer_6 = 12000;
}
