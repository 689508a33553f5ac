/// <summary>
/// Server-to-client message codes; the values from 209 to 213 are consecutive.
/// </summary>
public enum SC_ProtoType
{

	ServerStatus		=162,

	LoginInResult		=209,
	Rankings			=210,
	NewRecord			=211,
	NewRanking			=212,

	LevelPass_Res		=213,
}
