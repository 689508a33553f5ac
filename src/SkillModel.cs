/*
 * Holds skill definitions by id, each with its per-level upgrade conditions.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillModel
{
	public Dictionary<int, StaticSkillVO> skillDatas = new Dictionary<int, StaticSkillVO>();
}
