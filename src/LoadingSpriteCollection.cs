/*
 * Preloads eight tk2d animation libraries from Resources one after another and keeps them for
 * later lookup by chess type. Each library is set on the local animator and a clip is played, with
 * a 0.2 s pause between loads, for about 1.4 s in all. Completion is signalled by isLoadCompeleted
 * and by incrementing Config.loadingCount. Until then, getters can return null for libraries not
 * yet loaded.
 */
using UnityEngine;
using System.Collections;

public class LoadingSpriteCollection : MonoBehaviour
{
    public bool isLoadCompeleted = false;

    private static LoadingSpriteCollection _instance;
    public static LoadingSpriteCollection Instance
    {
        get
        {
            return _instance;
        }
    }

    //chessAnim
    private tk2dSpriteAnimation spAnimRed;
    private tk2dSpriteAnimation spAnimGreen;
    private tk2dSpriteAnimation spAnimBlue;
    private tk2dSpriteAnimation spAnimYellow;
    private tk2dSpriteAnimation spAnimCyan;
    private tk2dSpriteAnimation spAnimPurple;
    private tk2dSpriteAnimation spAnimEffect;
    private tk2dSpriteAnimation spAnimOther;
    private tk2dSpriteAnimator spAnimScript;

    void Awake()
    {
        // Instance is only set once Awake runs, and the object needs a tk2dSpriteAnimator on it.
        _instance = this;
        spAnimScript = GetComponent<tk2dSpriteAnimator>();
        StartCoroutine(Loading());
    }

    IEnumerator Loading()
    {
        // Each prefab must exist under Resources and carry a tk2dSpriteAnimation, and the named
        // clip must be in that library.
        spAnimScript.Library = spAnimEffect = (Resources.Load("GameAnimation_effect") as GameObject).GetComponent<tk2dSpriteAnimation>();
        spAnimScript.Play("light");
        yield return new WaitForSeconds(0.2f);
        spAnimScript.Library = spAnimOther = (Resources.Load("GameAnimation_other") as GameObject).GetComponent<tk2dSpriteAnimation>();
        spAnimScript.Play("big_boss_jump");
        yield return new WaitForSeconds(0.2f);
        spAnimScript.Library = spAnimRed = (Resources.Load("GameAnimation_red") as GameObject).GetComponent<tk2dSpriteAnimation>();
        spAnimScript.Play("fly");
        yield return new WaitForSeconds(0.2f);
        spAnimScript.Library = spAnimGreen = (Resources.Load("GameAnimation_green") as GameObject).GetComponent<tk2dSpriteAnimation>();
        spAnimScript.Play("fly");
        yield return new WaitForSeconds(0.2f);
        spAnimScript.Library = spAnimBlue = (Resources.Load("GameAnimation_blue") as GameObject).GetComponent<tk2dSpriteAnimation>();
        spAnimScript.Play("fly");
        yield return new WaitForSeconds(0.2f);
        spAnimScript.Library = spAnimYellow = (Resources.Load("GameAnimation_yellow") as GameObject).GetComponent<tk2dSpriteAnimation>();
        spAnimScript.Play("fly");
        yield return new WaitForSeconds(0.2f);
        spAnimScript.Library = spAnimCyan = (Resources.Load("GameAnimation_cyan") as GameObject).GetComponent<tk2dSpriteAnimation>();
        spAnimScript.Play("fly");
        yield return new WaitForSeconds(0.2f);
        spAnimScript.Library = spAnimPurple = (Resources.Load("GameAnimation_purple") as GameObject).GetComponent<tk2dSpriteAnimation>();
        spAnimScript.Play("fly");
        // Purple is the last load, so the flag and counter change only after all eight are
        // assigned.
        isLoadCompeleted = true;
        ++Config.loadingCount;
    }

    public tk2dSpriteAnimation GetSpriteAnimation(ChessType type)
    {
        // The six colours map to their own libraries, and all three boss types share the "other"
        // library.
        switch (type)
        {
            case ChessType.RED:
                return spAnimRed;

            case ChessType.GREEN:
                return spAnimGreen;

            case ChessType.BLUE:
                return spAnimBlue;

            case ChessType.YELLOW:
                return spAnimYellow;

            case ChessType.CYAN:
                return spAnimCyan;

            case ChessType.PURPLE:
                return spAnimPurple;

            case ChessType.SMALL_BOSS:
            case ChessType.MIDDLE_BOSS:
            case ChessType.BIG_BOSS:
                return spAnimOther;
        }

        // Any type outside the cases above falls back to the effect library.
        return spAnimEffect;
    }

    public tk2dSpriteAnimation GetEffectAnimation()
    {
        return spAnimEffect;
    }

    public tk2dSpriteAnimation GetOtherAnimation()
    {
        return spAnimOther;
    }
}
