/*
 * Horizontal carousel of person heads, linked one to one with a button grid. Start builds six
 * heads and six buttons and cross-links them. The first LateUpdate that measures a non-zero
 * spacing adds a UICenterOnChild and springs the scroll view to zero. While dragging, heads within
 * one spacing of world x 0 are scaled, turned and greyed by distance, and a head within half a
 * spacing becomes current, which activates the matching button and restacks depths. When centring
 * ends, every other head gets the minimum look.
 */
using UnityEngine;

public class PersonHeadContainer : UIGridContainer
{
    public UIGridContainer btnContainer;

    private UIScrollView scrollView;
    private UIGrid grid;
    private float deltaWidth = 0;

    private UICenterOnChild centerOnChild;

    private int current;
    private float angleY;
    private float radio;
    private float scaleX;
    private float grey;

    public float maxScale = 1.5f;
    public float minScale = 1f;
    public float maxAngle = 30;
    public float minGrey = 0.4f;
    void Awake()
    {
        scrollView = NGUITools.FindInParents<UIScrollView>(this.transform);
        grid = this.GetComponent<UIGrid>();
        scrollView.onDragging += OnDragging;
    }

    // 拖拽的时候调整Unit的状态（主要是缩放）
    void OnDragging()
    {
        if (listGridUnits == null || listGridUnits.Count == 0)
            return;
        for (int i = 0; i < listGridUnits.Count; i++)
        {
            if (Mathf.Abs(listGridUnits[i].transform.position.x) < deltaWidth)
            {
                // radio is 1 at the centre and 0 one spacing away; with the defaults, a head
                // halfway out gives radio 0.5, scale 1.25 and grey 0.7.
                radio = (deltaWidth - Mathf.Abs(listGridUnits[i].transform.position.x)) / deltaWidth;
                scaleX = radio * (maxScale - minScale) + minScale;
                grey = radio * (1 - minGrey) + minGrey;
                // Heads on the right turn toward +maxAngle and heads on the left toward -maxAngle,
                // reaching 0 at the centre; halfway out gives 15 or -15 degrees.
                if(listGridUnits[i].transform.position.x > 0)
                {
                    angleY = maxAngle - radio * maxAngle;
                }
                else
                {
                    angleY = radio * maxAngle - maxAngle;
                }
                listGridUnits[i].transform.localScale = new Vector3(scaleX, scaleX, scaleX);
                listGridUnits[i].transform.localEulerAngles = new Vector3(0 , angleY , 0);
                foreach (UIWidget widget in listGridUnits[i].GetComponentsInChildren<UIWidget>())
                {
                    // Labels fade by alpha, while every other widget is tinted grey.
                    if(widget.GetType() != typeof(UILabel))
                        widget.color = new Color(grey, grey, grey);
                    else
                        widget.alpha = grey;
                }

                if(Mathf.Abs(listGridUnits[i].transform.position.x) < deltaWidth / 2)
                    OnCenterChange(i);
            }
        }
    }
    // 中间的换成
    void OnCenterChange(int i)
    {
        // Marks index i as current in both containers, then restacks every head's depth around it.
        btnContainer.Active(i);
        current = i;
        Active(i);
        for (int j = 0; j < listGridUnits.Count; j++)
        {
            (listGridUnits[j] as PersonHeadUnit).SetDepth(i);
        }
    }

    /// <summary>
    /// 动画结束时调用回调
    /// </summary>
    /// <param name="obj"></param>
    void OnCenterEnd(GameObject obj)
    {
        for (int i = 0; i < listGridUnits.Count; i++)
        {
            // The current head keeps the scale and angle that dragging gave it.
            if (i == current)
                continue;
            listGridUnits[i].transform.localScale = new Vector3(minScale, minScale, minScale);
            if (listGridUnits[i].transform.position.x > 0)
            {
                listGridUnits[i].transform.localEulerAngles = new Vector3(0, maxAngle, 0);
            }
            else
            {
                listGridUnits[i].transform.localEulerAngles = new Vector3(0, -maxAngle, 0);
            }
            foreach (UIWidget widget in listGridUnits[i].GetComponentsInChildren<UIWidget>())
            {
                if(widget.GetType() != typeof(UILabel))
                    widget.color = new Color(minGrey, minGrey, minGrey);
                else
                    widget.alpha = minGrey;
            }
        }
    }

    // Use this for initialization
    void Start()
    {
        // The count is fixed at six, matching the six names; the head and the button at each index
        // point to each other.
        for (int i = 0; i < 6; i++)
        {
            AddUnit("PersonHead").InitUnit();
            btnContainer.AddUnit("PersonBtn").InitUnit();
            (btnContainer.GetUnit(i) as PersonBtnUnit).headUnit = listGridUnits[i] as PersonHeadUnit;
            (listGridUnits[i] as PersonHeadUnit).btnUnit = btnContainer.GetUnit(i) as PersonBtnUnit;
        }
    }

    void LateUpdate()
    {
        // Runs until a non-zero spacing is measured, which needs two heads already placed by the
        // grid, and then never again.
        if (deltaWidth != 0)
            return;

        //获取物体间的距离，使其落在中间时为0
        deltaWidth = (listGridUnits[1].transform.position.x - listGridUnits[0].transform.position.x);
        if (deltaWidth != 0)
        {
            // The centring component is added only after layout, and its onCenter restores the
            // non-current heads.
            centerOnChild = this.gameObject.AddComponent<UICenterOnChild>();
            if (centerOnChild != null)
                centerOnChild.onCenter += OnCenterEnd;
            // Strength 1000 snaps the panel to the origin, then the resting look is applied around
            // the current head.
            SpringPanel.Begin(scrollView.gameObject, Vector3.zero, 1000).onFinished += () => { OnCenterEnd(listGridUnits[0].gameObject); };
        }
    }

    public void Spring(int index, SpringPanel.OnFinished onFinished = null)
    {
        // Moving the panel by the negated local position of the head brings that head to the
        // centre; strength 10 makes a visible slide, and assigning onFinished replaces any earlier
        // handler.
        SpringPanel.Begin(scrollView.gameObject, -listGridUnits[index].transform.localPosition, 10).onFinished = onFinished;
    } 
}
