// GuideView's scene parts beyond its guides and steps (Boot): the buttons a step holds.
using System;
using UnityEngine;

public static partial class Scenes
{
    static void GuideViews(Func<Type, UIBaseView> get)
    {
        var gv = (GuideView)get(typeof(GuideView));
        // Step 1 of each skill guide points at the skill button; its tap goes on (NextStep opens SkillView).
        foreach (EGuideID id in new[] { EGuideID.SKILL_LEVELUP, EGuideID.SKILL_LEARN })
            Button(gv.guides[(int)id].transform.Find("1").gameObject, "skillBtn", gv, "NextStep");
        // The level-up guide's last step: the book and its effect (SkillLevelupGuideCloseUnit) and the button that ends the guide.
        GameObject last = gv.guides[(int)EGuideID.SKILL_LEVELUP].transform.Find("6").gameObject;
        var unit = last.AddComponent<SkillLevelupGuideCloseUnit>();
        unit.goSkillLevelupBook = Child(last, "book"); unit.goEffect = Child(last, "effect");
        Button(last, "closeBtn", gv, "HideGuide");
    }
}
