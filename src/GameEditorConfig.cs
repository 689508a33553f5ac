/*
 * Holds one StaticLevelVO in a static field readable from anywhere.
 */
using UnityEngine;

public class GameEditorConfig {
	public static StaticLevelVO levelVO;
}
