/*
 * Health bar made of 25 blocks laid 40 units apart. InitBlood must run before UpdateBlood, which
 * spawns a floating damage number through the child HpMpControl and tweens the shown value from
 * the last hp to the new one. Each tweened value is mapped to a block index and a partial alpha,
 * and Check blanks the blocks above that index.
 */
using UnityEngine;
using System.Collections.Generic;

public class BloodCtrl : MonoBehaviour
{
    public GameObject action;
    public UISprite spHead;
    public Transform tranBloodContainer;
    public UILabel lbHp;
    public GameObject goTotalLoseHp;

    List<BloodUnit> listBloods = new List<BloodUnit>();

    HpMpControl hpCtrl;
    private readonly int BLOOD_NUM = 25;

    private int totalHp;
    private float hpPerBlood;
    private int lastHp;
    private string mTweenName;
    private int checkIndex;

    void Awake()
    {
        hpCtrl = this.GetComponentInChildren<HpMpControl>();
    }

    public string tweenName
    {
        get { return mTweenName; }
        set
        {
            mTweenName = value;
            // Assigning a name deletes any running tween under that new name, since the getter
            // already returns the assigned value.
            TweenUtil.Delete(tweenName);
        }
    }

    public void Active(bool isActive)
    {
        action.SetActive(isActive);
    }

    public void SetHead(string name)
    {
        spHead.spriteName = name;
    }

    public void ClearBlood()
    {
        tranBloodContainer.DestroyAllChildren();
        listBloods.Clear();
    }

    public void InitBlood(int hp)
    {
        ClearBlood();
        for (int i = 0; i < BLOOD_NUM; i++)
        {
            var go = Instance.InitByLP("Blood", "Blood_" + i, tranBloodContainer, new Vector3(i*40,0,0));
            var blood = go.GetComponent<BloodUnit>();
            listBloods.Add(blood);
        }
        lbHp.text = hp.ToString();
        totalHp = hp;
        // Starting one below the total keeps the first tween's start value under totalHp, so its
        // block index stays at most 24 instead of reaching 25.
        lastHp = totalHp-1;
        // 1000 hp gives 40 per block; a total that is no multiple of 25 (or below it) gives a
        // fractional share, so every value below the total falls in blocks 0 to 24.
        hpPerBlood = (float)hp / BLOOD_NUM;
        // Check walks downward from this index, so it starts at the top block.
        checkIndex = listBloods.Count - 1;
    }

    public void UpdateBlood(int hp, int loseHp)
    {
        hpCtrl.SpawnHp(-loseHp);

        // Negative hp is clamped to 0 so the tween ends at block 0.
        hp = hp > 0 ? hp : 0;

        spHead.GetComponent<UITweener>().ResetToBeginning();
        spHead.GetComponent<UITweener>().PlayForward();

        TweenUtil.TweenSmoothContinue(tweenName, gameObject, true, lastHp, hp, 0.5f, (obj) =>
        {
            // The remainder gives the fill of the current block, so 980 with 40 per block is
            // block 24 at alpha 0.5.
            float alpha = (obj % hpPerBlood) / hpPerBlood;
            int index = (int)(obj / hpPerBlood);
            // Check runs before the alpha is set, so blocks above index go transparent even when
            // one tween step skips several blocks.
            Check(index);
            listBloods[index].alpha = alpha;
            lbHp.text = ((int)obj).ToString();
        }, () =>
        {
            // lastHp is stored only when the tween completes, and the next update starts from it.
            lbHp.text = hp.ToString();
            lastHp = hp;
        }); 
    }

    public void ShowTotalLoseHp(int loseHp)
    {
        goTotalLoseHp.SetActive(true);
        goTotalLoseHp.GetComponent<UILabel>().text = "-" + loseHp.ToString();
        goTotalLoseHp.ResetAllTween();
        goTotalLoseHp.PlayForwardAllTween();
    }

    /// <summary>
    /// 检查index之后的不透明血块
    /// </summary>
    /// <param name="index"></param>
    void Check(int index)
    {
        // If index is above checkIndex nothing is cleared and checkIndex just moves up; otherwise
        // every block from the old checkIndex down to index + 1 is blanked.
        for (int i = checkIndex; i > index; i--)
        {
            listBloods[i].alpha = 0;
        }
        checkIndex = index;
    }
}
