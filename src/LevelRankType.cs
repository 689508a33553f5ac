/*
 * Chooses which ranking to show: friends only or the whole server.
 */
using UnityEngine;

public enum LevelRankType
{
	Friend,
	Server,
}
