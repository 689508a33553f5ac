/// <summary>
/// Pairs a chess type with its float probability.
/// </summary>
public class ProbalityInfo
{
	public ChessType  type;
	public float probality;

	public ProbalityInfo(ChessType type,float probality){
		this.type=type;
		this.probality=probality;
	}
}
